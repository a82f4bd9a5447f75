/*
 * Converts between the SrtProfData3 record and typed profile objects for three section databases,
 * and defines two of those profile types. Each database class tags itself through Notes.eProfType
 * in its constructor, names one profile type in CreateNewProf, CreateNewProfContainer and
 * GetProfType, and returns fixed picture and icon numbers. Reading a record goes through the
 * pointer overload of ConvertToProf, which copies the record and hands it to a by-value overload
 * that takes the magnitudes of raw fields and scales them by inherited unit factors.
 * ConvertFromProf writes the same set of fields back, dividing by the same factors and rounding to
 * float. SrtProfileSheet and SrtProfileT are serializable holders with plain get/set properties
 * and no checks.
 */
using System;

namespace Srt
{
    /// <summary>
    /// Database for SrtProfileLun profiles; CreateNewProf, CreateNewProfContainer, GetProfType and
    /// both conversions all assume that one profile type, so changing it means changing all five
    /// together.
    /// </summary>
    class LunSectionDatabase : SrtDbStdBaseNoRope
    {
        /// <summary>
        /// Construction either finishes with the profile kind set or disposes the half-built object
        /// before the exception leaves the constructor.
        /// </summary>
        public LunSectionDatabase()
        {
            bool Initialized = false;
            try
            {
                // Notes comes from the base class; this is the only setup step here, so the flag
                // can only stay false if this assignment throws.
                Notes.eProfType = SrtProfEnum.kLParellel;
                Initialized = true;
            }
            finally
            {
                // On success Initialized is true and nothing is disposed; on an exception
                // Dispose(true) runs first and the exception still propagates to the caller.
                if (!Initialized)
                {
                    this.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Returns a fresh profile with every numeric property at its default of zero; its type
        /// must match the container element type and GetProfType, or the casts in the conversions
        /// will throw.
        /// </summary>
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileLun();
        }
        protected override void CreateNewProfContainer()
        {
            // The container is rebuilt sharing the bAllowEdit flag. Its element type must
            // match what CreateNewProf returns.
            m_Profs = new SortableBindingList<SrtProfileLun>(bAllowEdit.Ref);
        }
        /// <summary>
        /// Reports the same type that CreateNewProf builds and the container holds.
        /// </summary>
        protected override Type GetProfType()
        {
            Type t = typeof(SrtProfileLun);
            // Keeps this instance reachable up to this point; it does not change the returned
            // value.
            GC.KeepAlive(this);
            return t;
        }
        protected override int GetPicIdb()
        {
            // Fixed number for this database; the sheet and tee databases below use 340 and 341.
            int id = 339;
            return id;
        }
        // the record comes by pointer; the conversion below reads it by value
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            // Dereferencing copies the whole record into the parameter, so the conversion below
            // can't change the caller's record.
            ConvertToProf(*From, To);
        }
        /// <summary>
        /// Fills every property of the profile from the record. Each length, area, modulus or
        /// weight is the absolute value of one raw field, or of a sum of two, multiplied by the
        /// factor that ConvertFromProf divides by, so the sign in the record is dropped.
        /// </summary>
        protected void ConvertToProf(SrtProfData3 From, SrtProfileStdBase To)
        {
            // Throws InvalidCastException if To is not an SrtProfileLun, e.g. when a container
            // built for another profile type is passed in.
            SrtProfileLun Prof = (SrtProfileLun)To;
            double webThickness;
            double flangeWidth;
            double flangeThickness;
            double rootRadius;
            double flangeRootRadius;
            double warping;
            double eccentricityX;
            double principalInertiaV;
            double torsional;
            double linearWeight;
            double area;
            double centroidX;
            double centroidY;
            double inertiaX;
            double inertiaY;
            double sectionModulusX;
            double sectionModulusY;
            double flangeSectionModulus;
            double plasticModulusX;
            double depth;

            // Magnitude first, then scale: with a raw Work6 of -12 and a CmFactor of 10, Depth
            // becomes 120.
            depth = Math.Abs(From.Work6);
            Prof.Depth = CmFactor * depth;
            webThickness = Math.Abs(From.Work10);
            Prof.WebThickness = CmFactor * webThickness;
            flangeWidth = Math.Abs(From.Work4);
            Prof.FlangeWidth = CmFactor * flangeWidth;
            flangeThickness = Math.Abs(From.Work14);
            Prof.FlangeThickness = CmFactor * flangeThickness;
            rootRadius = Math.Abs(From.sc);
            Prof.RootRadius = CmFactor * rootRadius;
            flangeRootRadius = Math.Abs(From.Work12);
            Prof.FlangeRootRadius = CmFactor * flangeRootRadius;
            // Warping uses Cm6Factor, the same factor ConvertFromProf divides cw by; inertias and
            // torsion below pair with Cm4Factor, moduli with Cm3Factor, areas with Cm2Factor.
            warping = Math.Abs(From.cw);
            Prof.WarpingConstant = Cm6Factor * warping;
            // The eccentricity is the sum of two raw fields: Work30 of 0.5 and Work19 of 1.2 give
            // 1.7 before scaling. Work19 alone gives CentroidX below, and ConvertFromProf rebuilds
            // Work30 as the difference of the two.
            eccentricityX = Math.Abs(From.Work30 + From.Work19);
            Prof.EccentricityX = CmFactor * eccentricityX;
            principalInertiaV = Math.Abs(From.Work22);
            Prof.PrincipalInertiaV = Cm4Factor * principalInertiaV;
            torsional = Math.Abs(From.Work23);
            Prof.TorsionalConstant = Cm4Factor * torsional;
            linearWeight = Math.Abs(From.Work3);
            Prof.LinearWeight = KNcmFactor * linearWeight;
            area = Math.Abs(From.Work5);
            Prof.Area = Cm2Factor * area;
            centroidX = Math.Abs(From.Work19);
            Prof.CentroidX = CmFactor * centroidX;
            centroidY = Math.Abs(From.Work15);
            Prof.CentroidY = CmFactor * centroidY;
            inertiaX = Math.Abs(From.Work11);
            Prof.MomentOfInertiaX = Cm4Factor * inertiaX;
            inertiaY = Math.Abs(From.Work13);
            Prof.MomentOfInertiaY = Cm4Factor * inertiaY;
            sectionModulusX = Math.Abs(From.Work16);
            Prof.SectionModulusX = Cm3Factor * sectionModulusX;
            sectionModulusY = Math.Abs(From.Work17);
            Prof.SectionModulusY = Cm3Factor * sectionModulusY;
            flangeSectionModulus = Math.Abs(From.Work20);
            Prof.FlangeSectionModulus = Cm3Factor * flangeSectionModulus;
            plasticModulusX = Math.Abs(From.Work21);
            Prof.PlasticModulusX = Cm3Factor * plasticModulusX;
            Prof.PlasticModulusY = Cm3Factor * Math.Abs(From.Work24);
            // Tangent alpha takes only the absolute value; no unit factor is applied in either
            // direction.
            Prof.TangentAlpha = Math.Abs(From.tga);
            Prof.Perimeter = CmFactor * Math.Abs(From.Work2);
            Prof.TensionCentroidX = CmFactor * Math.Abs(From.Work32);
            Prof.TensionCentroidY = CmFactor * Math.Abs(From.Work25);
            Prof.ShearAreaU = Cm2Factor * Math.Abs(From.Work28);
            Prof.ShearAreaV = Cm2Factor * Math.Abs(From.Work29);
            // Same pattern as EccentricityX, with Work31 added to the centroid field Work15.
            Prof.EccentricityY = CmFactor * Math.Abs(From.Work31 + From.Work15);
            // The group code is copied as is: no absolute value and no factor, unlike every other
            // field here.
            Prof.AstmGrp = From.papercode;
            // Keeps this instance reachable until the conversion has finished; no property depends
            // on it.
            GC.KeepAlive(this);
            return;
        }

        /// <summary>
        /// The inverse of ConvertToProf: same fields, same factors. Work30 and Work31 take what the
        /// eccentricities add to the centroid offsets Work19 and Work15.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            // Throws InvalidCastException for any other profile type, before any field of the
            // record is written.
            SrtProfileLun Prof = (SrtProfileLun)From;
            // Each value is divided by its factor and the (float) cast rounds it to single
            // precision, so a round trip can change the low digits; with CmFactor 10, a Depth of
            // 120 writes 12.
            To->Work6 = (float)(Prof.Depth / CmFactor);
            To->Work10 = (float)(Prof.WebThickness / CmFactor);
            To->Work4 = (float)(Prof.FlangeWidth / CmFactor);
            To->Work14 = (float)(Prof.FlangeThickness / CmFactor);
            To->sc = (float)(Prof.RootRadius / CmFactor);
            To->Work12 = (float)(Prof.FlangeRootRadius / CmFactor);
            To->cw = (float)(Prof.WarpingConstant / Cm6Factor);
            To->Work22 = (float)(Prof.PrincipalInertiaV / Cm4Factor);
            To->Work23 = (float)(Prof.TorsionalConstant / Cm4Factor);
            To->Work3 = (float)(Prof.LinearWeight / KNcmFactor);
            To->Work5 = (float)(Prof.Area / Cm2Factor);
            To->Work19 = (float)(Prof.CentroidX / CmFactor);
            To->Work15 = (float)(Prof.CentroidY / CmFactor);
            // Inverse of the sum in ConvertToProf: EccentricityX 17 and CentroidX 12 with CmFactor
            // 10 give 0.5. The pair only comes back unchanged when Work19 and the sum were
            // non-negative, since ConvertToProf keeps magnitudes only.
            To->Work30 = (float)((Prof.EccentricityX - Prof.CentroidX) / CmFactor);
            To->Work11 = (float)(Prof.MomentOfInertiaX / Cm4Factor);
            To->Work13 = (float)(Prof.MomentOfInertiaY / Cm4Factor);
            To->Work16 = (float)(Prof.SectionModulusX / Cm3Factor);
            To->Work17 = (float)(Prof.SectionModulusY / Cm3Factor);
            To->Work20 = (float)(Prof.FlangeSectionModulus / Cm3Factor);
            To->Work21 = (float)(Prof.PlasticModulusX / Cm3Factor);
            To->Work24 = (float)(Prof.PlasticModulusY / Cm3Factor);
            // Written with no factor; a negative value read earlier was already made positive by
            // ConvertToProf.
            To->tga = (float)Prof.TangentAlpha;
            To->Work2 = (float)(Prof.Perimeter / CmFactor);
            To->Work32 = (float)(Prof.TensionCentroidX / CmFactor);
            To->Work25 = (float)(Prof.TensionCentroidY / CmFactor);
            To->Work28 = (float)(Prof.ShearAreaU / Cm2Factor);
            To->Work29 = (float)(Prof.ShearAreaV / Cm2Factor);
            // Same difference for the y axis, relative to Work15 set a few lines above.
            To->Work31 = (float)((Prof.EccentricityY - Prof.CentroidY) / CmFactor);
            // Copied straight back, matching the unscaled read in ConvertToProf.
            To->papercode = Prof.AstmGrp;
            GC.KeepAlive(this);
        }
        protected override int GetImgListIcon()
        {
            int result;
            // Fixed index for this database; the sheet and tee databases return 7 and 11.
            result = 6;
            return result;
        }
    }
    /// <summary>
    /// Plain serializable holder for sheet section values; the setters store what they get without
    /// range checks, and ConvertToProf only ever supplies non-negative scaled magnitudes.
    /// </summary>
    [Serializable]
    class SrtProfileSheet : SrtProfileStdBase
    {
        /// <summary>
        /// Backing fields for the properties below; with [Serializable] every field, KccFilePath
        /// included, is part of the serialized state.
        /// </summary>
        double _H;
        double _Tw;
        double _A;
        double _Wt;
        double _Ix;
        double _Iy;
        double _J;
        double _S;
        double _Sy;
        double _Zx;
        double _Zy;
        double _Cw;
        double _Au;
        double _Av;
        double _Per;
        short _AstmGrp;
        string _KccFilePath;
        /// <summary>
        /// The first View argument runs 1 to 17 in declaration order through this class.
        /// </summary>
        [Units("Cross Section", "Dimensions")]
        [View(1, 182)]
        public double Height
        {
            get { return _H; }
            set { _H = value; }
        }
        [Units("Cross Section", "Dimensions")]
        [View(2, 206)]
        public double WebThickness
        {
            get { return _Tw; }
            set { _Tw = value; }
        }
        [Units("Cross Section", "Properties2")]
        [View(3, 217)]
        public double Area
        {
            get { return _A; }
            set { _A = value; }
        }
        [Units("Cross Section", "LinearWt")]
        [View(4, 200)]
        public double Weight
        {
            get { return _Wt; }
            set { _Wt = value; }
        }
        [Units("Cross Section", "Properties4")]
        [View(5, 218)]
        public double MomentInertiaX
        {
            get { return _Ix; }
            set { _Ix = value; }
        }
        [Units("Cross Section", "Properties4")]
        [View(6, 219)]
        public double MomentInertiaY
        {
            get { return _Iy; }
            set { _Iy = value; }
        }
        [Units("Cross Section", "Properties4")]
        [View(7, 256)]
        public double TorsionConstant
        {
            get { return _J; }
            set { _J = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(8, 222)]
        public double SectionModulusX
        {
            get { return _S; }
            set { _S = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(9, 223)]
        public double SectionModulusY
        {
            get { return _Sy; }
            set { _Sy = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(10, 226)]
        public double PlasticModulusX
        {
            get { return _Zx; }
            set { _Zx = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(11, 227)]
        public double PlasticModulusY
        {
            get { return _Zy; }
            set { _Zy = value; }
        }
        [Units("Cross Section", "Properties6")]
        [View(12, 257)]
        public double WarpingConstant
        {
            get { return _Cw; }
            set { _Cw = value; }
        }
        [Units("Cross Section", "Properties2")]
        [View(13, 316)]
        public double ShearAreaX
        {
            get { return _Au; }
            set { _Au = value; }
        }
        [Units("Cross Section", "Properties2")]
        [View(14, 317)]
        public double ShearAreaY
        {
            get { return _Av; }
            set { _Av = value; }
        }
        [Units("Cross Section", "Properties1")]
        [View(15, 0, 258)]
        public double Perimeter
        {
            get { return _Per; }
            set { _Per = value; }
        }
        /// <summary>
        /// Unlike the measured properties, AstmGrp and KccFilePath carry no Units attribute and are
        /// not scaled by the conversions.
        /// </summary>
        [View(16, 259, 260)]
        public short AstmGrp
        {
            get { return _AstmGrp; }
            set { _AstmGrp = value; }
        }
        [View(17, 425, 426)]
        public string KccFilePath
        {
            get { return _KccFilePath; }
            set { _KccFilePath = value; }
        }
        /// <summary>
        /// The override pair and the AstmGrp property read and write the same field, so a change
        /// through either is seen by both.
        /// </summary>
        public override short GetAstmGroup()
        {
            return _AstmGrp;
        }
        public override void SetAstmGroup(short g)
        {
            _AstmGrp = g;
            return;
        }
        public override string GetKccFile()
        {
            return _KccFilePath;
        }
        /// <summary>
        /// Stores the path as given, null included; only the constructor puts in a non-null start
        /// value.
        /// </summary>
        public override void SetKccFile(string path)
        {
            _KccFilePath = path;
            return;
        }
        /// <summary>
        /// Starts KccFilePath as a non-null string; all numeric fields stay zero until
        /// ConvertToProf or the setters fill them.
        /// </summary>
        public SrtProfileSheet()
        {
            _KccFilePath = "";
        }
    }
    /// <summary>
    /// Database for SrtProfileSheet profiles, built the same way as the Lun database with its own
    /// profile kind, type and fixed numbers.
    /// </summary>
    class SrtDbStdSheet : SrtDbStdBaseNoRope
    {
        public SrtDbStdSheet()
        {
            bool Initialized = false;
            try
            {
                // The only setup step; if it throws, the flag stays false and the finally block
                // disposes the object.
                Notes.eProfType = SrtProfEnum.kSheet;
                Initialized = true;
            }
            finally
            {
                // Disposes only on failure; the exception from the try block keeps going to the
                // caller.
                if (!Initialized)
                {
                    this.Dispose(true);
                }
            }
        }
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileSheet();
        }
        protected override void CreateNewProfContainer()
        {
            // The container shares the bAllowEdit flag and holds SrtProfileSheet, the same type
            // CreateNewProf returns.
            m_Profs = new SortableBindingList<SrtProfileSheet>(bAllowEdit.Ref);
        }
        protected override Type GetProfType()
        {
            Type t = typeof(SrtProfileSheet);
            // Keeps this instance reachable until the type is returned; the result does not depend
            // on it.
            GC.KeepAlive(this);
            return t;
        }
        protected override int GetPicIdb()
        {
            // Fixed number; 339 and 341 belong to the Lun and tee databases.
            int id = 340;
            return id;
        }
        // the record comes by pointer; the conversion below reads it by value
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            // Copies the record through the pointer and converts the copy, leaving the caller's
            // record as it was.
            ConvertToProf(*From, To);
        }
        /// <summary>
        /// Reads sixteen record fields into the sheet profile, each as an absolute value times its
        /// unit factor, except the group code, which is copied unchanged.
        /// </summary>
        protected void ConvertToProf(SrtProfData3 From, SrtProfileStdBase To)
        {
            // Throws InvalidCastException if To was not built by this database's CreateNewProf.
            SrtProfileSheet Prof = (SrtProfileSheet)To;
            double webThickness;
            double weight;
            double area;
            double inertiaX;
            double inertiaY;
            double torsion;
            double sectionModulusX;
            double sectionModulusY;
            double plasticModulusX;
            double plasticModulusY;
            double height;

            // Height uses Work6, the same field the Lun database reads as depth; with a raw -5 and
            // CmFactor 10 it becomes 50.
            height = Math.Abs(From.Work6);
            Prof.Height = CmFactor * height;
            webThickness = Math.Abs(From.Work10);
            Prof.WebThickness = CmFactor * webThickness;
            // The local is reused for the scaled value before storing; the result matches the
            // one-line form used for the other classes.
            weight = Math.Abs(From.Work3);
            weight = KNcmFactor * weight;
            Prof.Weight = weight;
            area = Math.Abs(From.Work5);
            area = Cm2Factor * area;
            Prof.Area = area;
            inertiaX = Math.Abs(From.Work11);
            inertiaX = Cm4Factor * inertiaX;
            Prof.MomentInertiaX = inertiaX;
            inertiaY = Math.Abs(From.Work13);
            inertiaY = Cm4Factor * inertiaY;
            Prof.MomentInertiaY = inertiaY;
            torsion = Math.Abs(From.Work23);
            torsion = Cm4Factor * torsion;
            Prof.TorsionConstant = torsion;
            sectionModulusX = Math.Abs(From.Work16);
            sectionModulusX = Cm3Factor * sectionModulusX;
            Prof.SectionModulusX = sectionModulusX;
            sectionModulusY = Math.Abs(From.Work17);
            sectionModulusY = Cm3Factor * sectionModulusY;
            Prof.SectionModulusY = sectionModulusY;
            plasticModulusX = Math.Abs(From.Work21);
            plasticModulusX = Cm3Factor * plasticModulusX;
            Prof.PlasticModulusX = plasticModulusX;
            plasticModulusY = Math.Abs(From.Work24);
            plasticModulusY = Cm3Factor * plasticModulusY;
            Prof.PlasticModulusY = plasticModulusY;
            // The remaining fields use the same magnitude-then-factor rule in one expression each.
            Prof.Perimeter = CmFactor * Math.Abs(From.Work2);
            // Group code is taken with its sign, without Math.Abs.
            Prof.AstmGrp = From.papercode;
            Prof.WarpingConstant = Cm6Factor * Math.Abs(From.cw);
            Prof.ShearAreaX = Cm2Factor * Math.Abs(From.Work28);
            Prof.ShearAreaY = Cm2Factor * Math.Abs(From.Work29);
            // Keeps this instance reachable until the end of the conversion.
            GC.KeepAlive(this);
            return;
        }

        /// <summary>
        /// The inverse of ConvertToProf: same fields, same factors.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            // Throws InvalidCastException for any other profile type, before anything is written.
            SrtProfileSheet Prof = (SrtProfileSheet)From;
            // Writes only the sixteen fields ConvertToProf reads; all other fields of the record
            // keep whatever the caller put there.
            To->Work6 = (float)(Prof.Height / CmFactor);
            To->Work10 = (float)(Prof.WebThickness / CmFactor);
            // Divides by the same KNcmFactor used on read, then rounds to float, so a Weight of
            // 3.3 with a factor of 10 writes about 0.33 in single precision.
            To->Work3 = (float)(Prof.Weight / KNcmFactor);
            To->Work5 = (float)(Prof.Area / Cm2Factor);
            To->Work11 = (float)(Prof.MomentInertiaX / Cm4Factor);
            To->Work13 = (float)(Prof.MomentInertiaY / Cm4Factor);
            To->Work23 = (float)(Prof.TorsionConstant / Cm4Factor);
            To->Work16 = (float)(Prof.SectionModulusX / Cm3Factor);
            To->Work17 = (float)(Prof.SectionModulusY / Cm3Factor);
            To->Work21 = (float)(Prof.PlasticModulusX / Cm3Factor);
            To->Work24 = (float)(Prof.PlasticModulusY / Cm3Factor);
            To->Work2 = (float)(Prof.Perimeter / CmFactor);
            // Copied back unscaled, pairing with the direct read in ConvertToProf.
            To->papercode = Prof.AstmGrp;
            To->cw = (float)(Prof.WarpingConstant / Cm6Factor);
            To->Work28 = (float)(Prof.ShearAreaX / Cm2Factor);
            To->Work29 = (float)(Prof.ShearAreaY / Cm2Factor);
            // Keeps this instance reachable until the last field is written.
            GC.KeepAlive(this);
        }
        protected override int GetImgListIcon()
        {
            int result;
            // Fixed index; the Lun and tee databases return 6 and 11.
            result = 7;
            return result;
        }
    }
    /// <summary>
    /// Serializable holder for tee section values; setters accept any value, and the three fillet
    /// radii, both slopes and the centroid values are kept as separate fields.
    /// </summary>
    [Serializable]
    class SrtProfileT : SrtProfileStdBase
    {
        /// <summary>
        /// Backing fields; every one, including the path string, is serialized with the object.
        /// </summary>
        double _H;
        double _Bf;
        double _Tw;
        double _Tf;
        double _R;
        double _Rbf;
        double _Rtw;
        double _A;
        double _Wt;
        double _Yo;
        double _Ix;
        double _Iy;
        double _J;
        double _S;
        double _Sy;
        double _Svp;
        double _Zx;
        double _Zy;
        double _Yt;
        double _Cw;
        double _e;
        double _Au;
        double _Av;
        double _Per;
        double _Slope;
        double _Slope2;
        short _AstmGrp;
        string _KccFilePath;
        [Units("Cross Section", "Dimensions")]
        [View(1, 182)]
        public double Height
        {
            get { return _H; }
            set { _H = value; }
        }
        [Units("Cross Section", "Dimensions")]
        [View(2, 203)]
        public double FlangeWidth
        {
            get { return _Bf; }
            set { _Bf = value; }
        }
        [Units("Cross Section", "Dimensions")]
        [View(3, 268)]
        public double WebThickness
        {
            get { return _Tw; }
            set { _Tw = value; }
        }
        [Units("Cross Section", "Dimensions")]
        [View(4, 270)]
        public double FlangeThickness
        {
            get { return _Tf; }
            set { _Tf = value; }
        }
        [Units("Cross Section", "Dimensions")]
        [View(5, 211)]
        public double FilletRadius
        {
            get { return _R; }
            set { _R = value; }
        }
        /// <summary>
        /// This View attribute and the ones on WebFilletRadius and SectionModulusVp carry an extra
        /// string argument that the other properties don't.
        /// </summary>
        [Units("Cross Section", "Dimensions")]
        [View(6, 212, "r")]
        public double FlangeFilletRadius
        {
            get { return _Rbf; }
            set { _Rbf = value; }
        }
        [Units("Cross Section", "Dimensions")]
        [View(7, 315, "r2")]
        public double WebFilletRadius
        {
            get { return _Rtw; }
            set { _Rtw = value; }
        }
        [Units("Cross Section", "Properties2")]
        [View(8, 217)]
        public double Area
        {
            get { return _A; }
            set { _A = value; }
        }
        [Units("Cross Section", "LinearWt")]
        [View(9, 200)]
        public double Weight
        {
            get { return _Wt; }
            set { _Wt = value; }
        }
        [Units("Cross Section", "Properties1")]
        [View(10, 271)]
        public double CentroidY
        {
            get { return _Yo; }
            set { _Yo = value; }
        }
        [Units("Cross Section", "Properties4")]
        [View(11, 218)]
        public double MomentInertiaX
        {
            get { return _Ix; }
            set { _Ix = value; }
        }
        [Units("Cross Section", "Properties4")]
        [View(12, 219)]
        public double MomentInertiaY
        {
            get { return _Iy; }
            set { _Iy = value; }
        }
        [Units("Cross Section", "Properties4")]
        [View(13, 256)]
        public double TorsionConstant
        {
            get { return _J; }
            set { _J = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(14, 222)]
        public double SectionModulusX
        {
            get { return _S; }
            set { _S = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(15, 223)]
        public double SectionModulusY
        {
            get { return _Sy; }
            set { _Sy = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(16, 224, "Sf")]
        public double SectionModulusVp
        {
            get { return _Svp; }
            set { _Svp = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(17, 226)]
        public double PlasticModulusX
        {
            get { return _Zx; }
            set { _Zx = value; }
        }
        [Units("Cross Section", "Properties3")]
        [View(18, 227)]
        public double PlasticModulusY
        {
            get { return _Zy; }
            set { _Zy = value; }
        }
        [Units("Cross Section", "Properties1")]
        [View(19, 318)]
        public double CentroidYTop
        {
            get { return _Yt; }
            set { _Yt = value; }
        }
        [Units("Cross Section", "Properties6")]
        [View(20, 257)]
        public double WarpingConstant
        {
            get { return _Cw; }
            set { _Cw = value; }
        }
        [Units("Cross Section", "Properties1")]
        [View(21, 263)]
        public double Eccentricity
        {
            get { return _e; }
            set { _e = value; }
        }
        [Units("Cross Section", "Properties2")]
        [View(22, 316)]
        public double ShearAreaX
        {
            get { return _Au; }
            set { _Au = value; }
        }
        [Units("Cross Section", "Properties2")]
        [View(23, 317)]
        public double ShearAreaY
        {
            get { return _Av; }
            set { _Av = value; }
        }
        [Units("Cross Section", "Properties1")]
        [View(24, 0, 258)]
        public double Perimeter
        {
            get { return _Per; }
            set { _Per = value; }
        }
        /// <summary>
        /// The slopes carry no Units attribute and the conversions move them with no factor.
        /// </summary>
        [View(25, 310, 311)]
        public double Slope
        {
            get { return _Slope; }
            set { _Slope = value; }
        }
        [View(26, 314, 313)]
        public double Slope2
        {
            get { return _Slope2; }
            set { _Slope2 = value; }
        }
        [View(27, 259, 260)]
        public short AstmGrp
        {
            get { return _AstmGrp; }
            set { _AstmGrp = value; }
        }
        [View(28, 425, 426)]
        public string KccFilePath
        {
            get { return _KccFilePath; }
            set { _KccFilePath = value; }
        }
        /// <summary>
        /// The override pair and the AstmGrp property share _AstmGrp, so either path sees the
        /// other's changes.
        /// </summary>
        public override short GetAstmGroup()
        {
            return _AstmGrp;
        }
        public override void SetAstmGroup(short g)
        {
            _AstmGrp = g;
            return;
        }
        public override string GetKccFile()
        {
            return _KccFilePath;
        }
        public override void SetKccFile(string path)
        {
            _KccFilePath = path;
            return;
        }
        /// <summary>
        /// Leaves every numeric field at zero and sets the path to a non-null string.
        /// </summary>
        public SrtProfileT()
        {
            _KccFilePath = "";
        }
    }
    /// <summary>
    /// Database for SrtProfileT profiles, with the same constructor pattern and overrides as the
    /// two above.
    /// </summary>
    class TSectionDatabase : SrtDbStdBaseNoRope
    {
        public TSectionDatabase()
        {
            bool Initialized = false;
            try
            {
                // If this assignment throws, Initialized stays false and the finally block
                // disposes the object.
                Notes.eProfType = SrtProfEnum.kTee;
                Initialized = true;
            }
            finally
            {
                // Runs only on failure; the exception still leaves the constructor afterwards.
                if (!Initialized)
                {
                    this.Dispose(true);
                }
            }
        }
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileT();
        }
        protected override void CreateNewProfContainer()
        {
            // Element type must stay SrtProfileT to match CreateNewProf and GetProfType.
            m_Profs = new SortableBindingList<SrtProfileT>(bAllowEdit.Ref);
        }
        protected override Type GetProfType()
        {
            Type t = typeof(SrtProfileT);
            // Keeps this instance reachable until the type is returned.
            GC.KeepAlive(this);
            return t;
        }
        protected override int GetPicIdb()
        {
            // Fixed number; 339 and 340 belong to the other two databases.
            int id = 341;
            return id;
        }
        // the record comes by pointer; the conversion below reads it by value
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            // The dereference copies the record, so the caller's record is not touched by the
            // conversion.
            ConvertToProf(*From, To);
        }
        /// <summary>
        /// Fills the tee profile field by field, each from the magnitude of one raw field times its
        /// factor, except the eccentricity, which comes from a difference, and the group code and
        /// slopes, which take no factor.
        /// </summary>
        protected void ConvertToProf(SrtProfData3 From, SrtProfileStdBase To)
        {
            // Throws InvalidCastException if a profile of another type is passed in.
            SrtProfileT Prof = (SrtProfileT)To;
            double webThickness;
            double flangeWidth;
            double flangeThickness;
            double filletRadius;
            double flangeFilletRadius;
            double webFilletRadius;
            double weight;
            double area;
            double centroidY;
            double inertiaX;
            double inertiaY;
            double torsion;
            double sectionModulusX;
            double sectionModulusY;
            double sectionModulusVp;
            double plasticModulusX;
            double plasticModulusY;
            double perimeter;
            double warping;
            double centroidYTop;
            double eccentricity;
            double shearAreaX;
            double shearAreaY;
            double height;

            // With a raw Work6 of -20 and CmFactor 10, Height becomes 200; any negative sign is
            // lost.
            height = Math.Abs(From.Work6);
            Prof.Height = CmFactor * height;
            webThickness = Math.Abs(From.Work10);
            Prof.WebThickness = CmFactor * webThickness;
            // Flange width and thickness come from Work8 and Work9 here, not Work4 and Work14 as
            // in the Lun database; each database keeps its own field map.
            flangeWidth = Math.Abs(From.Work8);
            Prof.FlangeWidth = CmFactor * flangeWidth;
            flangeThickness = Math.Abs(From.Work9);
            Prof.FlangeThickness = CmFactor * flangeThickness;
            filletRadius = Math.Abs(From.sc);
            Prof.FilletRadius = CmFactor * filletRadius;
            flangeFilletRadius = Math.Abs(From.Work12);
            Prof.FlangeFilletRadius = CmFactor * flangeFilletRadius;
            // The web fillet radius is the only value read from Work42.
            webFilletRadius = Math.Abs(From.Work42);
            Prof.WebFilletRadius = CmFactor * webFilletRadius;
            weight = Math.Abs(From.Work3);
            Prof.Weight = KNcmFactor * weight;
            area = Math.Abs(From.Work5);
            Prof.Area = Cm2Factor * area;
            centroidY = Math.Abs(From.Work7);
            Prof.CentroidY = CmFactor * centroidY;
            inertiaX = Math.Abs(From.Work11);
            Prof.MomentInertiaX = Cm4Factor * inertiaX;
            inertiaY = Math.Abs(From.Work13);
            Prof.MomentInertiaY = Cm4Factor * inertiaY;
            torsion = Math.Abs(From.Work23);
            Prof.TorsionConstant = Cm4Factor * torsion;
            sectionModulusX = Math.Abs(From.Work16);
            Prof.SectionModulusX = Cm3Factor * sectionModulusX;
            sectionModulusY = Math.Abs(From.Work17);
            Prof.SectionModulusY = Cm3Factor * sectionModulusY;
            sectionModulusVp = Math.Abs(From.Work18);
            Prof.SectionModulusVp = Cm3Factor * sectionModulusVp;
            plasticModulusX = Math.Abs(From.Work21);
            Prof.PlasticModulusX = Cm3Factor * plasticModulusX;
            plasticModulusY = Math.Abs(From.Work24);
            Prof.PlasticModulusY = Cm3Factor * plasticModulusY;
            perimeter = Math.Abs(From.Work2);
            Prof.Perimeter = CmFactor * perimeter;
            // Slopes take only the absolute value; no unit factor in either direction.
            Prof.Slope = Math.Abs(From.Work26);
            Prof.Slope2 = Math.Abs(From.Work27);
            // Group code is copied with its sign and no factor.
            Prof.AstmGrp = From.papercode;
            warping = Math.Abs(From.cw);
            Prof.WarpingConstant = Cm6Factor * warping;
            centroidYTop = Math.Abs(From.Work25);
            Prof.CentroidYTop = CmFactor * centroidYTop;
            // Eccentricity is the distance between two raw fields: Work7 of 3 and Work31 of 1 give
            // 2 before scaling. Work7 also gives CentroidY above.
            eccentricity = Math.Abs(From.Work7 - From.Work31);
            Prof.Eccentricity = CmFactor * eccentricity;
            shearAreaX = Math.Abs(From.Work28);
            Prof.ShearAreaX = Cm2Factor * shearAreaX;
            shearAreaY = Math.Abs(From.Work29);
            Prof.ShearAreaY = Cm2Factor * shearAreaY;
            // Keeps this instance reachable until the last property is set.
            GC.KeepAlive(this);
            return;
        }

        /// <summary>
        /// The inverse of ConvertToProf: same fields, same factors. Work31 is set so that its
        /// difference to Work7 gives the eccentricity.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            // Throws InvalidCastException for any other profile type, before any write.
            SrtProfileT Prof = (SrtProfileT)From;
            To->Work6 = (float)(Prof.Height / CmFactor);
            To->Work10 = (float)(Prof.WebThickness / CmFactor);
            To->Work8 = (float)(Prof.FlangeWidth / CmFactor);
            To->Work9 = (float)(Prof.FlangeThickness / CmFactor);
            To->sc = (float)(Prof.FilletRadius / CmFactor);
            To->Work12 = (float)(Prof.FlangeFilletRadius / CmFactor);
            To->Work42 = (float)(Prof.WebFilletRadius / CmFactor);
            To->Work3 = (float)(Prof.Weight / KNcmFactor);
            To->Work5 = (float)(Prof.Area / Cm2Factor);
            // Work7 is written before Work31 is derived from the same CentroidY, but neither write
            // reads the record, so the order does not change the result.
            To->Work7 = (float)(Prof.CentroidY / CmFactor);
            To->Work11 = (float)(Prof.MomentInertiaX / Cm4Factor);
            To->Work13 = (float)(Prof.MomentInertiaY / Cm4Factor);
            To->Work23 = (float)(Prof.TorsionConstant / Cm4Factor);
            To->Work16 = (float)(Prof.SectionModulusX / Cm3Factor);
            To->Work17 = (float)(Prof.SectionModulusY / Cm3Factor);
            To->Work18 = (float)(Prof.SectionModulusVp / Cm3Factor);
            To->Work21 = (float)(Prof.PlasticModulusX / Cm3Factor);
            To->Work24 = (float)(Prof.PlasticModulusY / Cm3Factor);
            To->Work2 = (float)(Prof.Perimeter / CmFactor);
            // Slopes are rounded to float with no factor, matching the read.
            To->Work26 = (float)Prof.Slope;
            To->Work27 = (float)Prof.Slope2;
            To->papercode = Prof.AstmGrp;
            To->cw = (float)(Prof.WarpingConstant / Cm6Factor);
            To->Work25 = (float)(Prof.CentroidYTop / CmFactor);
            // Rebuilds Work31 as centroid minus eccentricity: CentroidY 30 and Eccentricity 20
            // with CmFactor 10 write 1. This gives back the original Work31 only when it was not
            // above Work7, because ConvertToProf keeps the absolute difference.
            To->Work31 = (float)((Prof.CentroidY - Prof.Eccentricity) / CmFactor);
            To->Work28 = (float)(Prof.ShearAreaX / Cm2Factor);
            To->Work29 = (float)(Prof.ShearAreaY / Cm2Factor);
            // Keeps this instance reachable until every field has been written.
            GC.KeepAlive(this);
        }
        protected override int GetImgListIcon()
        {
            int result;
            // Fixed index; the Lun and sheet databases return 6 and 7.
            result = 11;
            return result;
        }
    }
}
