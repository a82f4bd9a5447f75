/*
 * SrtProfileLun is a serializable record of the section dimensions and properties of one profile.
 * Each value sits in a private field behind a plain get/set property with no validation or
 * conversion. View attributes give each property an order number from 1 to 30 plus further
 * arguments. Units attributes put most properties in the "Cross Section" category with a unit
 * group; TangentAlpha, AstmGrp and KccFilePath have none. Four overrides expose AstmGrp and
 * KccFilePath through SrtProfileStdBase, so code that only knows the base type can read and write
 * them.
 */
using System;
using System.Windows.Forms;

namespace Srt
{
	/// <summary>
	/// The runtime's formatters serialize the fields rather than the properties, so renaming or
	/// retyping a field below changes what is stored.
	/// </summary>
	[Serializable] internal class SrtProfileLun : SrtProfileStdBase
	{
		/// <summary>
		/// Each field is reached only through its matching property below.
		/// </summary>
		private double depth;
		private double flangeWidth;
		private double webThickness;
		private double flangeThickness;
		private double rootRadius;
		private double flangeRootRadius;
		private double area;
		private double linearWeight;
		private double centroidX;
		private double centroidY;
		private double momentOfInertiaX;
		private double momentOfInertiaY;
		private double principalInertiaV;
		private double torsionalConstant;
		private double sectionModulusX;
		private double sectionModulusY;
		private double flangeSectionModulus;
		private double plasticModulusX;
		private double plasticModulusY;
		private double tensionCentroidX;
		private double tensionCentroidY;
		private double warpingConstant;
		private double eccentricityX;
		private double eccentricityY;
		private double shearAreaU;
		private double shearAreaV;
		private double tangentAlpha;
		private double perimeter;
		private short astmGroup;
		private string kccFilePath;
		/// <summary>
		/// The first View argument follows declaration order from 1 to 30. The Units group follows
		/// the quantity's kind: Dimensions for the six lengths, Properties2 for the areas,
		/// Properties4 for inertias and J, Properties3 for moduli and Properties1 for centroid,
		/// eccentricity and perimeter values.
		/// </summary>
		[View(1,182), Units("Cross Section","Dimensions")] public double Depth	{ get {return depth;} set {depth=value;}}
		[View(2,203)][Units("Cross Section","Dimensions")] public double FlangeWidth	{ get {return flangeWidth;} set {flangeWidth=value;}}
		[View(3,269), Units("Cross Section","Dimensions")] public double WebThickness	{ get {return webThickness;} set {webThickness=value;}}
		[View(4,270), Units("Cross Section","Dimensions")] public double FlangeThickness	{ get {return flangeThickness;} set {flangeThickness=value;}}
		[View(5,211)][Units("Cross Section","Dimensions")] public double RootRadius	{ get {return rootRadius;} set {rootRadius=value;}}
		/// <summary>
		/// This View has a third, string argument "r" that the other dimension properties lack;
		/// FlangeSectionModulus does the same with "Sf".
		/// </summary>
		[View(6,212,"r")][Units("Cross Section","Dimensions")] public double FlangeRootRadius	{ get {return flangeRootRadius;} set {flangeRootRadius=value;}}
		[View(7,217)][Units("Cross Section","Properties2")] public double Area	{ get {return area;} set {area=value;}}
		[View(8,200)][Units("Cross Section","LinearWt")] public double LinearWeight	{ get {return linearWeight;} set {linearWeight=value;}}
		[View(9,262), Units("Cross Section","Properties1")] public double CentroidX	{ get {return centroidX;} set {centroidX=value;}}
		[View(10,271)][Units("Cross Section","Properties1")] public double CentroidY	{ get {return centroidY;} set {centroidY=value;}}
		[View(11,218)][Units("Cross Section","Properties4")] public double MomentOfInertiaX	{ get {return momentOfInertiaX;} set {momentOfInertiaX=value;}}
		[View(12,219), Units("Cross Section","Properties4")] public double MomentOfInertiaY	{ get {return momentOfInertiaY;} set {momentOfInertiaY=value;}}
		[View(13,266), Units("Cross Section","Properties4")] public double PrincipalInertiaV	{ get {return principalInertiaV;} set {principalInertiaV=value;}}
		[View(14,256), Units("Cross Section","Properties4")] public double TorsionalConstant	{ get {return torsionalConstant;} set {torsionalConstant=value;}}
		[View(15,222), Units("Cross Section","Properties3")] public double SectionModulusX	{ get {return sectionModulusX;} set {sectionModulusX=value;}}
		[View(16,223), Units("Cross Section","Properties3")] public double SectionModulusY	{ get {return sectionModulusY;} set {sectionModulusY=value;}}
		[View(17,225,"Sf"), Units("Cross Section","Properties3")] public double FlangeSectionModulus	{ get {return flangeSectionModulus;} set {flangeSectionModulus=value;}}
		[View(18,226), Units("Cross Section","Properties3")] public double PlasticModulusX	{ get {return plasticModulusX;} set {plasticModulusX=value;}}
		[View(19,227), Units("Cross Section","Properties3")] public double PlasticModulusY	{ get {return plasticModulusY;} set {plasticModulusY=value;}}
		/// <summary>
		/// TensionCentroidX and TensionCentroidY share the second View argument 318, as
		/// EccentricityX and EccentricityY share 320.
		/// </summary>
		[View(20,318), Units("Cross Section","Properties1")] public double TensionCentroidX	{ get {return tensionCentroidX;} set {tensionCentroidX=value;}}
		[View(21,318)][Units("Cross Section","Properties1")] public double TensionCentroidY	{ get {return tensionCentroidY;} set {tensionCentroidY=value;}}
		/// <summary>
		/// WarpingConstant alone uses the Properties6 group, and LinearWeight alone uses LinearWt.
		/// </summary>
		[View(22,257), Units("Cross Section","Properties6")] public double WarpingConstant	{ get {return warpingConstant;} set {warpingConstant=value;}}
		[View(23,320)][Units("Cross Section","Properties1")] public double EccentricityX	{ get {return eccentricityX;} set {eccentricityX=value;}}
		[View(24,320)][Units("Cross Section","Properties1")] public double EccentricityY	{ get {return eccentricityY;} set {eccentricityY=value;}}
		[View(25,316),Units("Cross Section","Properties2")] public double ShearAreaU	{ get {return shearAreaU;} set {shearAreaU=value;}}
		[View(26,317),Units("Cross Section","Properties2")] public double ShearAreaV	{ get {return shearAreaV;} set {shearAreaV=value;}}
		/// <summary>
		/// This property has two numbers after the order number and no Units attribute, so it
		/// carries no unit group, like AstmGrp and KccFilePath.
		/// </summary>
		[View(27,272,273)] public double TangentAlpha	{ get {return tangentAlpha;} set {tangentAlpha=value;}}
		/// <summary>
		/// Unlike the others, the second View argument here is 0, followed by 258.
		/// </summary>
		[View(28,0,258)][Units("Cross Section","Properties1")] public double Perimeter	{ get {return perimeter;} set {perimeter=value;}}
		[View(29,259,260)] public short AstmGrp	{ get {return astmGroup;} set {astmGroup=value;}}
		[View(30,425,426)] public string KccFilePath	{ get {return kccFilePath;} set {kccFilePath=value;}}

		// overridables are needed because PolyGroups must work with generic profile plugins

		public override short  GetAstmGroup() { return AstmGrp; }
		/// <summary>
		/// Goes through the AstmGrp property, so this override and the View-bound property change
		/// the same field.
		/// </summary>
		public override void   SetAstmGroup(short g) { AstmGrp = g; }
		/// <summary>
		/// Returns whatever the property holds, including null if a caller set it so.
		/// </summary>
		public override string GetKccFile() { return KccFilePath; }
		public override void   SetKccFile(string path) { KccFilePath=path; }

		/// <summary>
		/// Starts the path as an empty string, so a newly built profile returns "" rather than null
		/// from GetKccFile.
		/// </summary>
		public SrtProfileLun() { KccFilePath = ""; }
	}
}
