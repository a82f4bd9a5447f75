using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using KM;

namespace RalriZo
{
public partial class ExportToLira
{
  /// <summary>
  /// Codes of BaseCalc_Evaluate2: done, and a name the list does not hold.
  /// </summary>
  const int EVAL_OK = 0;
  const int EVAL_NO_NAME = 1;

  /// <summary>
  /// Side of the square section a bar gets when nothing tells its section, mm.
  /// </summary>
  const double DEF_SEC_SIZE = 100;

  internal void ExportToS2LFile( string strFile, bool bDoIntersect, bool bDoMesh, bool bOnlyVisible )
  {
    BuildModel( bOnlyVisible );
    m_KmModel.SaveS2L( strFile, bDoIntersect, bDoMesh );
  }

  internal void ExportToLiraKmFile( string strFile, bool bOnlyVisible )
  {
    BuildModel( bOnlyVisible );
    m_KmModel.SaveLiraKm( strFile );
  }

  /// <summary>
  /// Fills the model anew from the document: axes, then bars of the physical members, then bars of
  /// the analytical members that have none, then plates. An element that fails is listed in
  /// m_Errors (which holds this build's entries only) and the export goes on.
  /// </summary>
  void BuildModel( bool bOnlyVisible )
  {
    m_KmModel.InitNew();
    m_Errors.Clear();
    m_BeamsSecs.Clear();
    m_CreatedBeams.Clear();
    m_CreatedPlates.Clear();
    m_FloorSecs.Clear();
    m_WallSecs.Clear();
    m_PanelSecs.Clear();
    Document Doc = GetDocument();
    foreach( Grid Grd in CollectGrids( Doc, bOnlyVisible ) )
    {
      TryCreate( Grd, () => CreateAxis( Grd ) );
    }
    foreach( FamilyInstance Src in CollectFrames( Doc, bOnlyVisible ) )
    {
      TryCreate( Src, () => CreateKmBeamsFI( Src ) );
    }
    foreach( AnalyticalMember AnMdl in CollectMembers( Doc, bOnlyVisible ) )
    {
      TryCreate( AnMdl, () => CreateKmBeamsAM( AnMdl ) );
    }
    CreatePlates( Doc, bOnlyVisible );
    // The SRT text of a steel section is known once its profiles are found.
    foreach( KmBeamSection Sec in m_BeamsSecs.Values )
    {
      KmLiraBeamSection LSec = Sec.Sec as KmLiraBeamSection;
      if( LSec != null && !string.IsNullOrEmpty( Sec.strSrtSecData ) ) LSec.SteelSection = Sec.strSrtSecData;
    }
    SaveSrtWriters();
  }

  void TryCreate( Element El, Action Create )
  {
    try
    {
      Create();
    }
    catch( Exception e )
    {
      m_Errors[e].AddLast( El );
    }
  }

  /// <summary>
  /// All elements of the document, or those visible in its active view.
  /// </summary>
  static FilteredElementCollector Collector( Document Doc, bool bOnlyVisible )
  {
    return bOnlyVisible && Doc.ActiveView != null ? new FilteredElementCollector( Doc, Doc.ActiveView.Id ) : new FilteredElementCollector( Doc );
  }

  static List<Grid> CollectGrids( Document Doc, bool bOnlyVisible )
  {
    return Collector( Doc, bOnlyVisible ).OfClass( typeof(Grid) ).Cast<Grid>().ToList();
  }

  /// <summary>
  /// Structural framing, then structural columns.
  /// </summary>
  static List<FamilyInstance> CollectFrames( Document Doc, bool bOnlyVisible )
  {
    List<FamilyInstance> Res = new List<FamilyInstance>();
    foreach( BuiltInCategory Bic in new[] { BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralColumns } )
    {
      foreach( Element El in Collector( Doc, bOnlyVisible ).OfClass( typeof(FamilyInstance) ).OfCategory( Bic ) )
      {
        Res.Add( (FamilyInstance)El );
      }
    }
    return Res;
  }

  /// <summary>
  /// Analytical members; with bOnlyVisible, those of a physical member only when it is visible too.
  /// </summary>
  static List<AnalyticalMember> CollectMembers( Document Doc, bool bOnlyVisible )
  {
    List<AnalyticalMember> Res = new List<AnalyticalMember>();
    foreach( Element El in Collector( Doc, bOnlyVisible ).OfClass( typeof(AnalyticalMember) ) )
    {
      Element Phys = GetAssociated( El );
      if( bOnlyVisible && Phys != null && Phys.IsHidden( Doc.ActiveView ) ) continue;
      Res.Add( (AnalyticalMember)El );
    }
    return Res;
  }

  AnalyticalMember GetAnalyticalModelFrame( Element El )
  {
    return GetAnalyticalModel( El ) as AnalyticalMember;
  }

  IList<Curve> GetCurvesFrame( AnalyticalMember AnMdl )
  {
    return new List<Curve> { AnMdl.GetCurve() };
  }

  /// <summary>
  /// The turn of the section of the bar Pt1-Pt2 in degrees (the member's rotation with its sign
  /// reversed). A vertical bar runs upwards: one drawn downwards toggles Flip, and a bar that runs
  /// the other way sees its section turned the other way.
  /// </summary>
  double FindSectionRotation( RevitFamilyReference Inst, XYZ Pt1, XYZ Pt2, ref bool Flip )
  {
    double Fi = -ParamRvt.FindFi( Inst.El ) * 180 / Math.PI;
    double dX = Pt2.X - Pt1.X, dY = Pt2.Y - Pt1.Y, dZ = Pt2.Z - Pt1.Z;
    bool bVertical = Math.Sqrt( dX*dX + dY*dY ) <= 1e-6 * Math.Abs( dZ );
    if( bVertical && dZ < 0 ) Flip = !Flip;
    return Flip ? -Fi : Fi;
  }

  internal static long Value( ElementId Id )
  {
    return Id == null ? -1 : Id.IntegerValue;
  }

  /// <summary>
  /// Dimensions guessed from a solid, to a tenth of a millimetre.
  /// </summary>
  void RoundDimensions( ref KmStdDims Dims )
  {
    Dims.B = Math.Round( Dims.B, 1 );
    Dims.H = Math.Round( Dims.H, 1 );
    Dims.B1 = Math.Round( Dims.B1, 1 );
    Dims.H1 = Math.Round( Dims.H1, 1 );
    Dims.B2 = Math.Round( Dims.B2, 1 );
    Dims.H2 = Math.Round( Dims.H2, 1 );
    Dims.H3 = Math.Round( Dims.H3, 1 );
  }

  /// <summary>
  /// A KM section named after the family type: a standard shape with its dimensions (mm) when
  /// eStdType is set, a steel one of iSteelType (its SRT text is given when the model is saved).
  /// </summary>
  KM.KmBeamSection CreateSect( RevitFamilyReference Inst, int iSteelType, KmLiraSectionConfigEnum eStdType, ref KmStdDims Dims )
  {
    KmLiraBeamSection Sec = (KmLiraBeamSection)KmCreator.New( "Km.KmLiraBeamSection" );
    Sec.Name = Inst.Symbol.Family.Name + ":" + Inst.Symbol.Name;
    Sec.StdType = eStdType;
    Sec.StdDims = Dims;
    Sec.SteelType = (KmLiraSectionSteelEnum)iSteelType;
    Sec.Material.IsMetal = iSteelType != 0;
    return Sec;
  }

  /// <summary>
  /// A square of DEF_SEC_SIZE for a type whose section is not known; the caller lists the type.
  /// </summary>
  KM.KmBeamSection CreateDefaultSection( RevitFamilyReference Inst )
  {
    KmStdDims Dims = new KmStdDims();
    Dims.B = Dims.H = DEF_SEC_SIZE;
    return CreateSect( Inst, 0, KmLiraSectionConfigEnum.kRectangle, ref Dims );
  }

  /// <summary>
  /// The "Family:Type" or "Family" to "Code:Name=Value,..." table of the profiles ini: key=value
  /// lines of every section; lines starting with ';' or '#' are comments. Empty when the file is
  /// missing.
  /// </summary>
  static Dictionary<string,string> ReadProfilesIni( string strFile )
  {
    Dictionary<string,string> Res = new Dictionary<string,string>( StringComparer.OrdinalIgnoreCase );
    if( !File.Exists( strFile ) ) return Res;
    foreach( string strRaw in File.ReadAllLines( strFile ) )
    {
      string strLine = strRaw.Trim();
      int iEq = strLine.IndexOf( '=' );
      if( strLine.Length == 0 || strLine[0] == ';' || strLine[0] == '#' || strLine[0] == '[' || iEq <= 0 ) continue;
      Res[strLine.Substring( 0, iEq ).Trim()] = strLine.Substring( iEq + 1 ).Trim();
    }
    return Res;
  }

  /// <summary>
  /// The value in SI units: lengths in metres, angles in radians, numbers and integers as they are.
  /// </summary>
  double ConvertToSi( Parameter Par )
  {
    if( Par.StorageType == StorageType.Integer ) return Par.AsInteger();
    return SpecTypeId.Length.Equals( Par.Definition.GetDataType() ) ? Par.AsDouble() * 0.3048 : Par.AsDouble();
  }

  /// <summary>
  /// Evaluates strName against the "Name=value;" list ppar (a value may name others; the last entry
  /// of a name wins). A missing value takes the default of eLim, which is added to ppar; a missing
  /// required value, one that cannot be evaluated and one out of eLim's range throw.
  /// </summary>
  float CalcParameterF( string strName, ref string ppar, DimLimitEnum eLim )
  {
    string strExpr = strName;
    double f = 0;
    int iErr = BaseCalc_Evaluate2( ref strExpr, ppar, ref f );
    if( iErr == EVAL_NO_NAME && (eLim == DimLimitEnum.kNonNegative_DefIs0 || eLim == DimLimitEnum.kAny_DefIs0 || eLim == DimLimitEnum.kAny_DefIs1) )
    {
      f = eLim == DimLimitEnum.kAny_DefIs1 ? 1 : 0;
      ppar = ppar + strName + "=" + Utility.ToStringC_G( f ) + ";";
    }
    else if( iErr != EVAL_OK )
    {
      throw new ArgumentException( "The section parameter " + strName + (iErr == EVAL_NO_NAME ? " is missing" : " cannot be evaluated") );
    }
    if( (eLim == DimLimitEnum.kPositive && !(f > 0)) ||
        ((eLim == DimLimitEnum.kNonNegative || eLim == DimLimitEnum.kNonNegative_DefIs0) && !(f >= 0)) )
    {
      throw new ArgumentException( "The section parameter " + strName + " is out of range: " + Utility.ToStringC_G( f ) );
    }
    return (float)f;
  }

  /// <summary>
  /// The text value of strName, without the quotes an ini value may have; "" when there is none.
  /// </summary>
  string CalcParameterS( string strName, Dictionary<string,string> OtherProps, ref string ppar )
  {
    string Str;
    if( !OtherProps.TryGetValue( strName, out Str ) || Str == null ) return "";
    Str = Str.Trim();
    if( Str.Length >= 2 && Str[0] == '"' && Str[Str.Length - 1] == '"' ) Str = Str.Substring( 1, Str.Length - 2 );
    return Str;
  }

  /// <summary>
  /// Replaces the concrete's modulus, Poisson's ratio and density (the section text's units, t/m2
  /// and t/m3) by the parameters E, nu and rho of the element's material, those it has.
  /// </summary>
  void FillMaterialStr( RevitFamilyReference Inst, ref string E, ref string nu, ref string rho )
  {
    Material Mat = ParamRvt.GetMaterial( Inst.El );
    if( Mat == null ) return;
    ParameterMap Pars = Mat.ParametersMap;
    E = MaterialValue( Pars, "E", E );
    nu = MaterialValue( Pars, "nu", nu );
    rho = MaterialValue( Pars, "rho", rho );
  }

  static string MaterialValue( ParameterMap Pars, string strName, string strDef )
  {
    Parameter Par = Pars[strName];
    return Par != null && Par.HasValue && Par.StorageType == StorageType.Double ? Utility.ToStringC_G( Par.AsDouble() ) : strDef;
  }

  /// <summary>
  /// Fills {FileN}, {ProfN}, {SteelFileN} and {SteelN} of the section text from Dat.Steel.Prof[N]:
  /// the opened .srt file that holds the profile and its steel of the element's material (else the
  /// file's first). A profile no file holds is written, with that steel, into the data base's
  /// Revit folder unless bFindOnly.
  /// </summary>
  void FindSrts( RevitFamilyReference Inst, ref SecData Dat, bool bFindOnly )
  {
    if( Dat.Steel.Prof == null || Dat.Steel.strSection == null ) return;
    Material Mat = ParamRvt.GetMaterial( Inst.El );
    string strMat = Mat == null ? "" : Mat.Name;
    for( int i = 0; i < Dat.Steel.Prof.Length; i++ )
    {
      SteelProf Prof = Dat.Steel.Prof[i];
      string strFile = m_SrtFinder.FindProfile( Prof.eProf, Prof.strProf, Prof.strProfSrtFile );
      string strSteel = strFile == null ? null : m_SrtFinder.FindSteel( strFile, strMat );
      if( strFile == null && !bFindOnly )
      {
        strFile = WriteProfile( Prof, strMat );
        strSteel = strMat;
      }
      Dat.Steel.strSection = Dat.Steel.strSection.Replace( "{File" + i + "}", strFile ?? Prof.strProfSrtFile ?? "" )
                                                 .Replace( "{Prof" + i + "}", Prof.strProf ?? "" )
                                                 .Replace( "{SteelFile" + i + "}", strFile ?? "" )
                                                 .Replace( "{Steel" + i + "}", strSteel ?? strMat );
    }
  }

  /// <summary>
  /// A guessed section names its profiles; its steels are the element's material.
  /// </summary>
  void FindSrts( RevitFamilyReference Inst, ref KmBeamData Data )
  {
    if( Data.SteelStr == null ) return;
    Material Mat = ParamRvt.GetMaterial( Inst.El );
    Data.SteelStr = Regex.Replace( Data.SteelStr, @"\{SteelFile\d+\}", "" );
    Data.SteelStr = Regex.Replace( Data.SteelStr, @"\{Steel\d+\}", Mat == null ? "" : Mat.Name );
  }

  /// <summary>
  /// Adds the profile (and the steel strMat) to the writer of its kind's file in the Revit folder;
  /// returns the file.
  /// </summary>
  string WriteProfile( SteelProf Prof, string strMat )
  {
    string strFile = Utility.GetDir( LiraDirEnum.kDb ) + "\\Revit\\Revit" + SrtFinder.KindCodes( Prof.eProf )[0] + ".srt";
    SrtWriter Wr;
    if( !m_Writers.TryGetValue( strFile, out Wr ) )
    {
      Wr = (SrtWriter)KmCreator.New( "Km.SrtWriter" );
      Wr.Open( strFile, Prof.eProf );
      m_Writers[strFile] = Wr;
    }
    if( !Wr.HasProfile( Prof.strProf ) )
    {
      Wr.AddProfile( Prof.strProf, Prof.Dims.H, Prof.Dims.B, Prof.Dims.Tw, Prof.Dims.Tf, Prof.Dims.R, Prof.Dims.r1 );
    }
    if( strMat.Length > 0 && !Wr.HasSteel( strMat ) ) Wr.AddSteel( strMat, Prof.strNorms );
    return Wr.FileName;
  }

  /// <summary>
  /// Writes the profiles found missing and opens their files in the finder.
  /// </summary>
  void SaveSrtWriters()
  {
    foreach( SrtWriter Wr in m_Writers.Values )
    {
      Wr.Save();
      m_SrtFinder.OpenFiles( Wr.FileName );
    }
    m_Writers.Clear();
  }
}

/// <summary>
/// What the bar path reads of an element through its analytical member and family type.
/// </summary>
static class ParamRvt
{
  /// <summary>
  /// Whether the element's section is a steel one looked up in the SRT files: its family type
  /// names an SRT file or designation.
  /// </summary>
  public static bool IsSrt( Element El )
  {
    FamilySymbol Symb = GetSymbol( El );
    return Symb != null && (Symb.ParametersMap.Contains( "LIRA-SAPR_SRT_FileName" ) || Symb.ParametersMap.Contains( "LIRA-SAPR_SRT_Designation" ));
  }

  /// <summary>
  /// The material of the element's analytical member (null if none).
  /// </summary>
  public static Material GetMaterial( Element El )
  {
    AnalyticalElement AnMdl = ExportToLira.GetAnalyticalModel( El );
    return AnMdl == null ? null : El.Document.GetElement( AnMdl.MaterialId ) as Material;
  }

  /// <summary>
  /// The cross-section rotation of the element's analytical member, radians.
  /// </summary>
  public static double FindFi( Element El )
  {
    AnalyticalMember AnMdl = ExportToLira.GetAnalyticalModel( El ) as AnalyticalMember;
    return AnMdl == null ? 0 : AnMdl.CrossSectionRotation;
  }

  static FamilySymbol GetSymbol( Element El )
  {
    FamilyInstance Fi = El as FamilyInstance;
    if( Fi != null ) return Fi.Symbol;
    AnalyticalMember AnMdl = El as AnalyticalMember;
    return AnMdl == null ? null : El.Document.GetElement( AnMdl.SectionTypeId ) as FamilySymbol;
  }
}

/// <summary>
/// Finds the solids of an element in the host's geometry, with the axis of its analytical member.
/// </summary>
class BrepFinder
{
  UIApplication m_App;

  public void Initialize( UIApplication App ) { m_App = App; }

  /// <summary>
  /// The solids of the element itself (bInstance) or of its family type, each as the array of
  /// its vertices (the points of its edges, each once, mm); Ax becomes the axis of the element's
  /// analytical member, mm.
  /// </summary>
  public Array FindBrep( RevitFamilyReference Inst, bool bInstance, ref KM.Line3D Ax )
  {
    List<KM.Point3D[]> Solids = new List<KM.Point3D[]>();
    Element Src = bInstance ? Inst.El : Inst.Symbol;
    if( Src != null )
    {
      foreach( GeometryObject Obj in Src.get_Geometry( new Options() ) )
      {
        Solid Sld = Obj as Solid;
        if( Sld == null || Sld.Volume <= 0 ) continue;
        List<KM.Point3D> Pts = new List<KM.Point3D>();
        foreach( Edge Ed in Sld.Edges )
        {
          foreach( XYZ P in Ed.Tessellate() ) if( !Pts.Contains( Contour.Mm( P ) ) ) Pts.Add( Contour.Mm( P ) );
        }
        Solids.Add( Pts.ToArray() );
      }
    }
    AnalyticalMember AnMdl = ExportToLira.GetAnalyticalModel( Inst.El ) as AnalyticalMember;
    if( AnMdl != null && AnMdl.GetCurve().IsBound )
    {
      Ax.Pt1 = Contour.Mm( AnMdl.GetCurve().GetEndPoint( 0 ) );
      Ax.Pt2 = Contour.Mm( AnMdl.GetCurve().GetEndPoint( 1 ) );
    }
    return Solids.ToArray();
  }
}
}
