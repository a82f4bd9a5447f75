/*
 * Converts a Revit family type into a cross-section description for a structural analysis export,
 * using a section type code and the type's dimension parameters. The code comes from a lookup
 * table keyed by "Family:Type" or by family name; if the table has no entry, it comes from one of
 * two text parameters on the type. Every numeric type parameter, plus any name=value extras from
 * the table entry, is packed into one semicolon-separated string that CalcParameterF reads; text
 * parameters go into a dictionary that CalcParameterS reads. Solid shapes fill Dat.Std, and
 * rolled, built-up and steel-concrete composite shapes fill Dat.Steel with profile records and a
 * section template string.
 */
namespace RalriZo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Events;
    using Autodesk.Revit.DB.Events;
    using Autodesk.Revit.Exceptions;
    using System.IO;
    using System.Windows.Forms;
    using System.Windows.Media.Imaging;
    using System.ComponentModel;
    using Microsoft.Win32;
    using KM;
    using RevitApplication = Autodesk.Revit.ApplicationServices.Application;
    using Document = Autodesk.Revit.DB.Document;
    using System.Security;
    using System.IO.Compression;
    using System.ServiceModel.Channels;

#pragma warning disable

    public partial class ExportToLira : IExternalCommand
    {

        /// <summary>
        /// Fills Dat in place for one family type and returns true when a standard branch moved
        /// Dat.Std.eType off the -1 sentinel or a steel branch left Dat.Steel.iType nonzero. A
        /// table entry in IniFileSec looks like "code" or "code:name=value,name=value". Fields that
        /// the chosen branch does not assign keep whatever values the caller passed in through the
        /// ref argument.
        /// </summary>
        private bool
        CreateCompatibleToRevitCrossSection(RevitFamilyReference Inst, Dictionary<string, string> IniFileSec,
            ref SecData Dat)
        {
            // Both the fallback type-code lookup and the full numeric/text parameter sweep below
            // read from this one map.
            ParameterMap pmap = Inst.Symbol.ParametersMap;
            // Builds the more specific lookup key. For family "Beam" and type "300x500" the key is
            // "Beam:300x500", so a per-type table entry overrides a per-family entry.
            string FamInst = Inst.Symbol.Family.Name + ":" + Inst.Symbol.Name;
            string Fam = Inst.Symbol.Family.Name;
            string CorrSec;
            bool bRes;
            // TryGetValue leaves CorrSec null on a miss. The family-only key is tried only after
            // the "Family:Type" key fails.
            bRes = IniFileSec.TryGetValue(FamInst, out CorrSec);
            if (!bRes)
            {
                bRes = IniFileSec.TryGetValue(Fam, out CorrSec);
            }
            // Starts empty so that a missing code, from either the table or the parameters,
            // reaches the early false return below.
            string cType = "";
            string[] CrossSecAdd = null;
            // A table hit whose stored value is null is handled like a miss, so the type's own
            // parameters supply the code instead.
            if (bRes && (CorrSec != null))
            {
                // Splits on ':'. "S_Steel_I:Slope=0.1, d=0.05" gives cType "S_Steel_I" and extras
                // "Slope=0.1" and " d=0.05". Any third colon-separated part is ignored.
                string[] CorrSec1 = CorrSec.Split(':');
                if (CorrSec1 != null)
                {
                    if (CorrSec1.Length > 0) cType = CorrSec1[0].Trim();
                    // The extras are not trimmed here; each name=value pair is trimmed only when
                    // it is put into OtherPropDict below.
                    if (CorrSec1.Length > 1) CrossSecAdd = CorrSec1[1].Split(',');
                }
            }
            else
            {
                // The composite-profile parameter wins whenever it exists, even if its text is
                // empty. In that case cType ends up empty and the method returns false without
                // looking at the profile-type parameter.
                if (pmap.Contains(@"LIRA-SAPR_CompositeProfile")) cType = pmap[@"LIRA-SAPR_CompositeProfile"].AsString();
                else
                if (pmap.Contains(@"LIRA-SAPR_ProfileType")) cType = pmap[@"LIRA-SAPR_ProfileType"].AsString();
            }
            // Returns before Dat is touched, so an unrecognised or missing code leaves the
            // caller's data unchanged.
            if (cType == null || cType.Length == 0) return false;
            // Collects numeric parameters as "Name=value;" pairs, for example "H=0.5;B=0.3;".
            // CalcParameterF receives this text by reference on every call.
            string ppar = "";
            // Holds text values by parameter name for CalcParameterS. Later writes to the same key
            // replace earlier ones.
            Dictionary<string, string> OtherPropDict = new Dictionary<string, string>();
            // Walks every parameter on the family type, not only the ones a branch needs. A branch
            // then picks out the names it uses.
            foreach (Autodesk.Revit.DB.Parameter Par in pmap)
            {
                // Parameters without a value are skipped, so they are absent from both ppar and
                // OtherPropDict.
                if (Par.HasValue)
                {
                    // Integer parameters are included with the doubles, which lets flags such as
                    // IsColdFormed be read numerically through CalcParameterF.
                    if (Par.StorageType == StorageType.Integer || Par.StorageType == StorageType.Double)
                    {
                        // Each value goes through ConvertToSi before formatting. The later
                        // multiplications by 1000 work on these converted numbers, not on Revit
                        // internal units.
                        ppar = ppar + Par.Definition.Name + "=" + Utility.ToStringC_G(ConvertToSi(Par)) + ";";
                    }
                    else if (Par.StorageType == StorageType.String)
                    {
                        // Only string storage reaches the dictionary. Parameters of other storage
                        // kinds, such as element ids, are not collected anywhere.
                        OtherPropDict[Par.Definition.Name] = Par.AsString();
                    }
                }
            }

            // The table extras are appended after all type parameters, so one name can appear
            // twice in ppar. Which occurrence wins depends on how CalcParameterF searches the
            // text.
            if (CrossSecAdd != null && CrossSecAdd.Length > 0)
            {
                foreach (var AddPar in CrossSecAdd)
                {
                    // Splits one extra on '='. "Fi=0.5" gives "Fi" and "0.5", "a=b=c" uses only
                    // "a" and "b", and an entry with no '=' is skipped.
                    var spl = AddPar.Split('=');
                    if (spl != null && spl.Length > 1)
                    {

                        // Values that contain a double quote are kept out of the numeric string
                        // and go only to the dictionary. The untrimmed name is used here, so "
                        // d=0.05" adds " d=0.05;" to ppar.
                        if (!spl[1].Contains('\"')) ppar = ppar + spl[0] + "=" + spl[1] + ";";
                        // Trimmed table values overwrite any Revit text parameter of the same
                        // name, so table text takes precedence for every CalcParameterS lookup.
                        OtherPropDict[spl[0].Trim()] = spl[1].Trim();
                    }
                }
            }
            // Any exception from a parameter lookup or a calculation stops the current branch
            // partway. The empty catch then passes control straight to the final return with
            // whatever was assigned so far.
            try
            {
                // Sets the sentinel that the final return tests. Because each standard branch
                // assigns eType last, a branch that throws midway still reads as unrecognised.
                Dat.Std.eType = (KmLiraSectionConfigEnum)(-1);
                // Solid rectangle: two dimensions plus a rotation angle. The string comparisons
                // are ordinal and case-sensitive, so "s0" matches no branch.
                if (cType == @"S0")
                {
                    // Dimensions are scaled by 1000 after conversion, so B = 0.3 becomes 300.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    // Fi is treated as radians and turned into degrees: 0.5236 * 180 / π ≈ 30.
                    // Each standard branch except the ring reads Fi in the same way.
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kRectangle;
                }
                else if (cType == @"S1")
                {
                    // Double-T solid: overall B and H, plus the B1 and H1 pair.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kDoubleT;
                }
                else if (cType == @"S2")
                {
                    // Reads exactly the same four dimensions as the S1 branch; only the eType
                    // assigned at the end differs.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kGutter;
                }
                else if (cType == @"S3")
                {
                    // Extends the four-dimension pattern with a second inner pair, B2 and H2.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B2 = CalcParameterF(@"B2", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H2 = CalcParameterF(@"H2", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kTUboustnaya;
                }
                else if (cType == @"S4")
                {
                    // Same four dimensions as S1; the result is distinguished only by eType.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kCShaped;
                }
                else if (cType == @"S5")
                {
                    // Same four dimensions again. Keep the eType line last so that a failed lookup
                    // leaves the sentinel in place.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kLShaped;
                }
                else if (cType == @"S6")
                {
                    // The ring uses locals D and d because the stored dimensions are derived from
                    // them, not copied straight through.
                    float D = CalcParameterF(@"D", ref ppar, DimLimitEnum.kPositive) * 1000;
                    // The inner diameter is allowed to be zero, unlike the outer one.
                    float d = CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Dat.Std.Dims.H = D;
                    // H holds the outer diameter and B the wall thickness. D = 0.5 and d = 0.4
                    // give H = 500 and B = (500 - 400) / 2 = 50; d = 0 gives B = D / 2.
                    Dat.Std.Dims.B = (D - d) / 2;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kRing;
                }
                else if (cType == @"S7")
                {
                    // Z-shape reads H2 and H3 but no B2.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H2 = CalcParameterF(@"H2", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H3 = CalcParameterF(@"H3", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kZShaped;
                }
                else if (cType == @"S9")
                {
                    // Same six dimensions as S3 (B, H, B1, H1, B2, H2); only eType differs.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B2 = CalcParameterF(@"B2", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H2 = CalcParameterF(@"H2", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kU_Shaped;
                    
                }
                else if (cType == @"S10")
                {
                    // T-shape uses the four-dimension pattern.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kT_Shaped;
                }
                else if (cType == @"S11")
                {
                    // S11 and the following S12 read the same five dimensions (B, H, B1, H1, B2);
                    // only eType distinguishes them.
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B2 = CalcParameterF(@"B2", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kE_Shaped;
                }
                else if (cType == @"S12")
                {
                    Dat.Std.Dims.B = CalcParameterF(@"B", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B1 = CalcParameterF(@"B1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.H1 = CalcParameterF(@"H1", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Std.Dims.B2 = CalcParameterF(@"B2", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Std.eType = KmLiraSectionConfigEnum.kF_Shaped;
                }
                else if (cType == @"S_Steel_Angle_EQ")
                {
                    // Steel branches create the profile with its kind set first, then fill text
                    // fields from OtherPropDict through CalcParameterS and dimensions from ppar
                    // through CalcParameterF.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle};
                    // The profile file name is read from the parameter "LIRA-SAPR_SRT_FileName",
                    // which comes from a type parameter or from a table extra of that name.
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    // When no designation is found, the Revit type name stands in for it, so
                    // strProf is never left null or empty in this branch and in the others that
                    // repeat this line.
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    // Equal-leg angle: one Bf value feeds both B and H.
                    Prof.Dims.B = Prof.Dims.H = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    // One Tf value feeds both thicknesses, matching the equal-leg shape.
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // Any nonzero result counts as cold-formed, so 1 or 0.5 gives true and 0 gives
                    // false.
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    // A single-element array; index 0 here is the profile the {File0},
                    // {SteelFile0}, {Prof0} and {Steel0} placeholders refer to.
                    Dat.Steel.Prof = new[] {Prof};
                    // The braced placeholders stay as literal text in this method. The Revit type
                    // name is placed between the '|' delimiters of Comment.
                    Dat.Steel.strSection = @"Section = Angle  Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    // Assigned last in every steel branch. The final return treats any nonzero
                    // iType as success, so a branch that throws before this line does not report
                    // success through iType.
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kAngle;
                }
                else if (cType == @"S_Steel_Angle_unEQ")
                {
                    // Unequal-leg angle: unlike the equal case, H, Bf, Tf and Tw are each read on
                    // their own.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle_unequal};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    // H and B come from different parameters here, H and Bf, so the two legs can
                    // differ.
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Angle Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kAngle;
                }
                else if (cType == @"S_Steel_I")
                {
                    // Symmetric I-beam. This branch reads no IsColdFormed, so bIsColdFormed keeps
                    // the default of a newly created SteelProf.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_DoubleT_Symmetrical};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // Slope is not multiplied by 1000, unlike the lengths, so it goes into the
                    // profile exactly as CalcParameterF returns it.
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = DoubleT Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kDoubleT;
                }
                else if (cType == @"S_Steel_Channel")
                {
                    // Channel: full rolled-section dimensions including Slope and the cold-formed
                    // flag.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Channel};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Channel  Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kChan;
                }
                else if (cType == @"S_Steel_C")
                {
                    // C-like profile: no Tf parameter is read.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_C_Like};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    // One "Tw" value sets both thicknesses.
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;

                    // Dims.D is taken from the parameter named "a", scaled by 1000 like the other
                    // lengths.
                    Prof.Dims.D = CalcParameterF(@"a", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = C_Like   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kC;
                }
                else if (cType == @"S_Steel_T")
                {
                    // Tee reads the widest set of rolled dimensions in this method, including r2
                    // and Slope2, neither scaled except r2.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Tavr};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    // r2 is scaled by 1000 while Slope and Slope2 below are not.
                    Prof.Dims.r2 = CalcParameterF(@"r2", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Prof.Dims.Slope2 = CalcParameterF(@"Slope2", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Tee   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kT;
                }
                else if (cType == @"S_Steel_Z")
                {
                    // Z-like profile: two flange widths, Bf and Bfn, are combined into one overall
                    // width.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Z_Like};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    // Bfn is kept in B2 as well as entering the combined width.
                    Prof.Dims.B2 = CalcParameterF(@"Bfn", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // The overall width is both flanges minus one shared web thickness: Bf 60, Bfn
                    // 50 and Tw 2 give 60 + 50 - 2 = 108. This line must run after Tw is set.
                    Prof.Dims.B = Prof.Dims.B + Prof.Dims.B2 - Prof.Dims.Tw;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    // D and D2 come from the parameters "Lt" and "Lb", both allowed to be zero.
                    Prof.Dims.D = CalcParameterF(@"Lt", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.D2 = CalcParameterF(@"Lb", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Z_Like   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kGAT;
                }
                else if (cType == @"S_Steel_CHS")
                {
                    // Pipe needs only the outside size H and the wall Tw.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Pipe};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Pipe  Comment = | " + Inst.Symbol.Name +
                                           @" |   File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kPipe;
                }

                else if (cType == @"S_Steel_SHS")
                {
                    // Square tube: one "H" value sets both B and H, and one "Tw" value sets both
                    // thicknesses.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Tabe};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    // Square tube sizes are read from "H" only; no Bf parameter is consulted.
                    Prof.Dims.B = Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Tubing   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kTube;
                }
                else if (cType == @"S_Steel_RHS")
                {
                    // Rectangular tube reads H and Bf separately, with distinct Tf and Tw. It
                    // shares the "Tubing" section text and iType with the square tube.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Tabe_With_Flanges};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Tubing   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kTube;
                }
                else if (cType == @"S_Steel_SB")
                {
                    // Square bar: a single "H" gives both sides.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Square};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.B = Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Square   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kSquare;
                }
                else if (cType == @"S_Steel_RB")
                {
                    // Round bar records only H. This branch and the strap branch read no Fi, so
                    // Dat.Fi keeps its incoming value for them.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Round};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Round   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kCylinder;
                }

                else if (cType == @"S_Steel_Strap")
                {
                    // Strap records only H and uses the "Rope" section keyword in its template.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Strap};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Rope   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kLiana;
                }
                else if (cType == @"S_Steel_FB")
                {
                    // Flat bar: B and H are both set from the "H" parameter.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Flat};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.B = Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = Rect  Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kRect;
                }

                else if (cType == @"S_Steel_Angle_EQ_2")
                {
                    // Pair of equal angles: the same profile data as the single equal angle, plus
                    // a spacing d written into the template text.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // The spacing is scaled by 100, not by the 1000 used for Dims. For d = 0.05
                    // the number before formatting is 5.
                    string d = Utility.ToStringC_G(CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    // The template text contains a literal tab after "Rotation = 2" and fixed
                    // Rotation, BluePoint and YellowPoint values; the spacing is appended after
                    // "Y1Coupling =".
                    Dat.Steel.strSection = @"Section = AnglesT   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}|  Rotation = 2	 BluePoint = 1  YellowPoint = 0  Y1Coupling = " +
                                           d + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kAngleV;
                }

                else if (cType == @"S_Steel_Angle_unEQ_2")
                {
                    // Pair of unequal angles: like the equal pair, but with separate leg and
                    // thickness values and a selectable orientation.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle_unequal};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // Any nonzero value gives true. This is the only call in the method that uses
                    // kAny_DefIs1.
                    bool OneFlangeVer = CalcParameterF(@"LongFlangesTogether", ref ppar, DimLimitEnum.kAny_DefIs1) != 0;
                    string d = Utility.ToStringC_G(CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    // Chooses the Rotation value written into the template: "2" when the flag is
                    // true, "6" otherwise.
                    string Rot = OneFlangeVer ? "2" : "6";
                    // Unlike the equal pair, Rotation here is spliced in from Rot instead of being
                    // fixed text.
                    Dat.Steel.strSection = @"Section = AnglesT   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}|  Rotation = " +
                                           Rot + @"	 BluePoint = 1  YellowPoint = 0  Y1Coupling = " + d + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kAngleV;
                }

                else if (cType == @"S_Steel_Channel_2_Box")
                {
                    // Channel box: same channel dimensions as the single channel, with a different
                    // section keyword and iType, and no spacing value.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Channel};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = ChannelBox   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kChanBox;
                }
                else if (cType == @"S_Steel_Channel_2_d")
                {
                    // Two channels apart: the spacing d, scaled by 100, becomes BranchZ1Coupling.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Channel};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    string d = Utility.ToStringC_G(CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Dat.Steel.Prof = new[] {Prof};
                    // The section is described as a branch shape: the steel field says "as branch
                    // has" and the profile placeholders appear under Branch-prefixed keys.
                    Dat.Steel.strSection = @"Section = ChannelChannelApart  Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel  = |as branch has|  Rotation = 1  Branch = Channel  BranchFile = |{File0}|  BranchShape = |{Prof0}|  BranchSteelFile = |{SteelFile0}|  BranchSteel = |{Steel0}|  BranchRotation = 1  BranchBluePoint = 6  BranchYellowPoint = 4 BranchZ1Coupling = " +
                                           d + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kChanChanApart;
                }
                else if (cType == @"S_Steel_I_2")
                {
                    // Two I-beams apart, using a DoubleT branch with the spacing as
                    // BranchZ1Coupling.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_DoubleT_Symmetrical};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    // The spacing uses kNonNegative with the same 100 factor as the other paired
                    // sections.
                    string d = Utility.ToStringC_G(CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = DoubleTApart    Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel = |as branch has|  Rotation = 1  Branch = DoubleT  BranchFile = |{File0}|  BranchShape = |{Prof0}|  BranchSteelFile = |{SteelFile0}|  BranchSteel = |{Steel0}|  BranchRotation = 1  BranchBluePoint = 8  BranchYellowPoint = 8 BranchZ1Coupling = " +
                                           d + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.ks2xSheetT;
                }

                else if (cType == @"S_Steel_I_Box")
                {
                    // I-beam box: the I-beam dimension set, no cold-formed flag, no spacing.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_DoubleT_Symmetrical};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = DoubleTBox   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kDoubleTBox;
                }

                else if (cType == @"S_Steel_Channel_2")
                {
                    // Two channels: the spacing becomes Y1Coupling with fixed Rotation, BluePoint
                    // and YellowPoint values.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Channel};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    string d = Utility.ToStringC_G(CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Dat.Steel.Prof = new[] {Prof};
                    // Same placeholder set as a single section; only the keyword, the fixed
                    // settings and the spacing differ.
                    Dat.Steel.strSection = @"Section = ChannelChannel   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}|  Rotation = 2	 BluePoint = 2  YellowPoint = 3  Y1Coupling = " +
                                           d + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.kChanChan;
                }
                else if (cType == @"S_Steel_Angle_unEQ_4")
                {
                    // Four unequal angles: two spacings, d1 and d2, both scaled by 100.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle_unequal};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // The locals d0 and d1 hold the parameters d1 and d2; the names are shifted by
                    // one.
                    string d0 = Utility.ToStringC_G(CalcParameterF(@"d1", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    string d1 = Utility.ToStringC_G(CalcParameterF(@"d2", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    // The first spacing becomes BranchY1Coupling and the second BranchZ1Coupling,
                    // separated by a literal tab in the emitted text.
                    Dat.Steel.strSection = @"Section = FourAngles    Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel  = |as branch has| Branch = Angle  BranchFile = |{File0}|  BranchShape = |{Prof0}|  BranchSteelFile = |{SteelFile0}|  BranchSteel = |{Steel0}|  BranchBluePoint = 3 	BranchYellowPoint = 1 BranchY1Coupling = " +
                                           d0 + "	BranchZ1Coupling = " + d1 + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k4xAngle;
                }
                else if (cType == @"S_Steel_Angle_EQ_4")
                {
                    // Four equal angles: the same template as the unequal case, with one Bf for
                    // both legs and one Tf for both thicknesses.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    string d0 = Utility.ToStringC_G(CalcParameterF(@"d1", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    string d1 = Utility.ToStringC_G(CalcParameterF(@"d2", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = FourAngles   Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel = |as branch has|  Branch = Angle  BranchFile = |{File0}|  BranchShape = |{Prof0}|  BranchSteelFile = |{SteelFile0}|  BranchSteel = |{Steel0}|  BranchBluePoint = 3 	BranchYellowPoint = 1 BranchY1Coupling = " +
                                           d0 + "	BranchZ1Coupling = " + d1 + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k4xAngle;
                }

                else if (cType == @"S_Steel_Angle_unEQ_Cross")
                {
                    // Angles in a cross: the spacings use kNonNegative_DefIs0, whereas the
                    // four-angle branches use kNonNegative for the same parameter names.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle_unequal};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // Both spacings are scaled by 100 and placed as Y1Coupling and Z1Coupling
                    // without the Branch prefix.
                    string d0 = Utility.ToStringC_G(CalcParameterF(@"d1", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 100);
                    string d1 = Utility.ToStringC_G(CalcParameterF(@"d2", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 100);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = AnglesCross   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}|  Rotation = 2	 BluePoint = 1  YellowPoint = 3  Y1Coupling = " +
                                           d0 + @" Z1Coupling = " + d1 + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k2xAngle;
                }

                else if (cType == @"S_Steel_Angle_EQ_Cross")
                {
                    // Equal angles in a cross: the same template and iType as the unequal cross.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    string d0 = Utility.ToStringC_G(CalcParameterF(@"d1", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 100);
                    string d1 = Utility.ToStringC_G(CalcParameterF(@"d2", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 100);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    Dat.Steel.strSection = @"Section = AnglesCross   Comment = | " + Inst.Symbol.Name +
                                           @" |  File = |{File0}|  SteelFile = |{SteelFile0}|  Shape = |{Prof0}|  Steel = |{Steel0}|  Rotation = 2	 BluePoint = 1  YellowPoint = 3  Y1Coupling = " +
                                           d0 + @" Z1Coupling = " + d1 + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k2xAngle;
                }


                else if (cType == @"S_Steel_CHS_3")
                {
                    // Three pipes: two spacings, each written after a leading minus sign.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Pipe};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // With d1 = 0.1 the number before formatting is 10, and the template then
                    // reads "BranchY1Coupling = -10".
                    string d0 = Utility.ToStringC_G(CalcParameterF(@"d1", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    string d1 = Utility.ToStringC_G(CalcParameterF(@"d2", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Dat.Steel.Prof = new[] {Prof};
                    // A zero spacing would be written as "-" followed by the formatted zero,
                    // because the sign is fixed text.
                    Dat.Steel.strSection = @"Section = 3Pipe    Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel  = |as branch has|  Branch = Pipe  BranchFile = |{File0}|   BranchShape = |{Prof0}|  BranchSteelFile = |{SteelFile0}|  BranchSteel = |{Steel0}|  BranchBluePoint = 8 	BranchYellowPoint = 8  BranchY1Coupling = -" +
                                           d0 + "	 BranchZ1Coupling = -" + d1 + @" ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k3Pipe;
                }
                else if (cType == @"S_Steel_Welded_I")
                {
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Rect};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    SteelProf Prof2 = Prof;
                    // For a plate, Dims.H holds its width and Dims.Tw its thickness, so the flange
                    // takes Bf as H and Tf as Tw.
                    Prof.Dims.H = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    // The web height is the overall height minus two flange thicknesses: H = 0.6
                    // and Tf = 0.02 give 600 - 40 = 560. It reads Prof.Dims.Tw, so it must follow
                    // the Tf line.
                    Prof2.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000 - 2 * Prof.Dims.Tw;
                    Prof2.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kPositive) * 1000;
                    // Names each plate by its sizes, for example "300 x 20" for the flange and
                    // "560 x 12" for the web, formatted by Utility.ToStringC_G.
                    Prof.strProf = Utility.ToStringC_G(Prof.Dims.H) + @" x " + Utility.ToStringC_G(Prof.Dims.Tw);
                    Prof2.strProf = Utility.ToStringC_G(Prof2.Dims.H) + @" x " + Utility.ToStringC_G(Prof2.Dims.Tw);
                    // Index 0 is the flange and index 1 the web, matching the {…0} Flange
                    // placeholders and the {…1} Wall placeholders in the template.
                    Dat.Steel.Prof = new[] {Prof, Prof2};
                    // Steel is given "as flange has", and both plate roles use the Sheet shape
                    // with fixed rotation and point values.
                    Dat.Steel.strSection = @"Section = DoubleTBuiltup   Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel = |as flange has|  Flange = Sheet  FlangeFile = |{File0}|  FlangeShape = |{Prof0}|  FlangeSteelFile = |{SteelFile0}|  FlangeSteel = |{Steel0}|  FlangeRotation = 3	 FlangeBluePoint = 4 	FlangeYellowPoint = 6  Wall = Sheet  WallFile = |{File1}|  WallShape = |{Prof1}|  WallSteelFile = |{SteelFile1}|  WallSteel = |{Steel1}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k2xSheetT;
                }
                else if (cType == @"S_Steel_Welded_Box")
                {
                    // Welded box: the same plate pair as the welded I, plus an offset s.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Rect};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    SteelProf Prof2 = Prof;
                    Prof.Dims.H = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof2.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000 - 2 * Prof.Dims.Tw;
                    Prof2.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.strProf = Utility.ToStringC_G(Prof.Dims.H) + @" x " + Utility.ToStringC_G(Prof.Dims.Tw);
                    Prof2.strProf = Utility.ToStringC_G(Prof2.Dims.H) + @" x " + Utility.ToStringC_G(Prof2.Dims.Tw);
                    // s is scaled by 100 and may be negative or default to zero; the template
                    // writes it after a fixed minus sign as FlangeY1Coupling.
                    string d = Utility.ToStringC_G(CalcParameterF(@"s", ref ppar, DimLimitEnum.kAny_DefIs0) * 100);
                    Dat.Steel.Prof = new[] {Prof, Prof2};
                    // The flange placement carries FlangeY1Coupling while the wall has no
                    // placement values.
                    Dat.Steel.strSection = @"Section = TubingBuiltup    Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel  = |as flange has|  Flange = Sheet  FlangeFile  = |{File0}|  FlangeShape = |{Prof0}|  FlangeSteelFile  = |{SteelFile0}|  FlangeSteel  = |{Steel0}|  FlangeRotation = 3	FlangeBluePoint = 4 	FlangeYellowPoint = 3 FlangeY1Coupling = -" +
                                           d + @" Wall = Sheet  WallFile  = |{File1}|  WallShape = |{Prof1}|   WallSteelFile  = |{SteelFile1}|  WallSteel  = |{Steel1}| ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k2xSheetR;
                }

                else if (cType == @"S_Steel_Welded_I_Asym")
                {
                    // Unsymmetric welded I: Prof is the top flange, Prof3 the bottom flange and
                    // Prof2 the web.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Rect};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    SteelProf Prof2 = Prof;
                    SteelProf Prof3 = Prof;
                    // The top flange takes Bft as width and Tft as thickness; the bottom flange
                    // reads Bfb and Tfb the same way.
                    Prof.Dims.H = CalcParameterF(@"Bft", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tft", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof3.Dims.H = CalcParameterF(@"Bfb", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof3.Dims.Tw = CalcParameterF(@"Tfb", ref ppar, DimLimitEnum.kPositive) * 1000;
                    // Web height subtracts both flange thicknesses: H = 0.8, Tft = 0.02 and Tfb =
                    // 0.025 give 800 - 20 - 25 = 755. Both flange thicknesses must be read before
                    // this line.
                    Prof2.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000 - Prof.Dims.Tw - Prof3.Dims.Tw;
                    Prof2.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.strProf = Utility.ToStringC_G(Prof.Dims.H) + @" x " + Utility.ToStringC_G(Prof.Dims.Tw);
                    Prof2.strProf = Utility.ToStringC_G(Prof2.Dims.H) + @" x " + Utility.ToStringC_G(Prof2.Dims.Tw);
                    Prof3.strProf = Utility.ToStringC_G(Prof3.Dims.H) + @" x " + Utility.ToStringC_G(Prof3.Dims.Tw);
                    // Array order is top flange, web, bottom flange, matching the {…0} Flange,
                    // {…1} Wall and {…2} LowerFlange placeholders.
                    Dat.Steel.Prof = new[] {Prof, Prof2, Prof3};
                    Dat.Steel.strSection = @"Section = DoubleTBuiltupUnsymmetrical    Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel  = |as flange has|  Flange = Sheet  FlangeFile  = |{File0}|  FlangeShape = |{Prof0}|  FlangeSteelFile  = |{SteelFile0}|  FlangeSteel  = |{Steel0}|  FlangeRotation = 3	FlangeBluePoint = 4 	FlangeYellowPoint = 6  Wall = Sheet  WallFile  = |{File1}|  WallShape = |{Prof1}|   WallSteelFile  = |{SteelFile1}|  WallSteel  = |{Steel1}|  LowerFlange = Sheet  LowerFlangeFile  = |{File2}|  LowerFlangeShape = |{Prof2}|  LowerFlangeSteelFile  = |{SteelFile2}|  LowerFlangeSteel  = |{Steel2}|  LowerFlangeRotation = 1	LowerFlangeBluePoint = 6 	LowerFlangeYellowPoint = 4 ";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k2xSheetTA;
                }

                else if (cType == @"S_Steel_Welded_I_2")
                {
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Rect};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    SteelProf Prof2 = Prof;
                    Prof.Dims.H = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    // Same web-height rule as the single welded I: overall height minus two flange
                    // thicknesses.
                    Prof2.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000 - 2 * Prof.Dims.Tw;
                    Prof2.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.strProf = Utility.ToStringC_G(Prof.Dims.H) + @" x " + Utility.ToStringC_G(Prof.Dims.Tw);
                    Prof2.strProf = Utility.ToStringC_G(Prof2.Dims.H) + @" x " + Utility.ToStringC_G(Prof2.Dims.Tw);
                    // The spacing is scaled by 100 and becomes BranchZ1Coupling of the nested
                    // branch.
                    string d = Utility.ToStringC_G(CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative) * 100);
                    Dat.Steel.Prof = new[] {Prof, Prof2};
                    Dat.Steel.strSection = @"Section = DoubleTApart    Comment = | " + Inst.Symbol.Name +
                                           @" |  Steel  = |as branch has|   Rotation = 1  Branch = DoubleTBuiltup  BranchSteel  = |as flange has|   BranchRotation = 1 BranchBluePoint = 8 	BranchYellowPoint = 8 BranchZ1Coupling = " +
                                           d + @" BranchFlange = Sheet  BranchFlangeFile  = |{File0}|  BranchFlangeShape = |{Prof0}|  BranchFlangeSteelFile  = |{SteelFile0}|  BranchFlangeSteel  = |{Steel0}|  BranchFlangeRotation = 4	BranchFlangeBluePoint = 7 	BranchFlangeYellowPoint = 5  BranchWall = Sheet  BranchWallFile  = |{File1}|  BranchWallShape = |{Prof1}|  BranchWallSteelFile  = |{SteelFile1}|  BranchWallSteel  = |{Steel1}|  BranchWallRotation = 1";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.ks2xSheetT;
                }
                else if (cType == @"S_Composite_6_CHS")
                {
                    // Concrete-filled pipe: the steel pipe profile plus concrete material values
                    // in a tag-style section string.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Pipe};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Dat.Steel.Prof = new[] {Prof};
                    // String defaults for the concrete values. They are written verbatim when
                    // FillMaterialStr leaves them unchanged.
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    // All three values are passed by ref, so FillMaterialStr can replace any of
                    // them using data from the instance before they are spliced into the text.
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // The first Component has empty strSrtFile and strProfile and carries the
                    // material values; the second refers to the steel profile through {File0} and
                    // {Prof0}. The tags have no closing pairs.
                    Dat.Steel.strSection = @"<CscSection><RigidType>72<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><Component><strSrtFile><strProfile><fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<Component><Component><strSrtFile>{File0}<strProfile>{Prof0}";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_Pipe;
                }

                else if (cType == @"S_Composite_0_SHS")
                {
                    // Concrete-filled square tube: same tube dimensions as the plain square tube,
                    // with casing and material tags.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Tabe};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.B = Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // Differs from the pipe string by its RigidType and a CasingType entry before
                    // the components.
                    Dat.Steel.strSection = @"<CscSection><RigidType>71<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><CasingType>10<Component><strSrtFile><strProfile><fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<Component><Component><strSrtFile>{File0}<strProfile>{Prof0}";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_Tubing;
                }

                else if (cType == @"S_Composite_0_RHS")
                {
                    // Concrete-filled rectangular tube: the same section string as the square
                    // case, with separate H and Bf.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Tabe_With_Flanges};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    Dat.Steel.Prof = new[] {Prof};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    Dat.Steel.strSection = @"<CscSection><RigidType>71<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><CasingType>10<Component><strSrtFile><strProfile><fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<Component><Component><strSrtFile>{File0}<strProfile>{Prof0}";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_Tubing;
                }

                else if (cType == @"S_Composite_0_I")
                {
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_DoubleT_Symmetrical};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                                        
                    // Rounds to three decimals in the converted units: 0.40049 * 1000 = 400.49
                    // rounds to 400, giving 0.4. Math.Round uses banker's rounding at exact
                    // midpoints.
                    double Ch= Math.Round(CalcParameterF(@"H_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    double Cb= Math.Round(CalcParameterF(@"B_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    // The rounded sizes go into the <fH> and <fB> tags unscaled.
                    string Chs = Utility.ToStringC_G(Ch);
                    string Cbs = Utility.ToStringC_G(Cb);
                    // Builds the concrete label in the scaled form, for example "400 x 300" for Ch
                    // = 0.4 and Cb = 0.3.
                    string Ccs = Utility.ToStringC_G(Ch*1000) + @" x " + Utility.ToStringC_G(Cb*1000);
                    
                    Dat.Steel.Prof = new[] {Prof};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // The concrete block is listed before the steel profile, with a Reinf1Type
                    // entry and empty file and profile tags before the label.
                    Dat.Steel.strSection = @"<CscSection><RigidType>66<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><Reinf1Type>14<fH><fB><Component><fH>" + Chs +
                                           @"<fB>" + Cbs + @"<strSrtFile><strProfile>" + Ccs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<Component><Component><strSrtFile>{File0}<strProfile>{Prof0}";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_HSection;
                }

                else if (cType == @"S_Composite_0_Channel_2")
                {
                    // Two channels in concrete: channel dimensions plus the block sizes and a
                    // spacing d.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Channel};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    // Unlike the non-composite paired sections, this d is neither scaled by 100
                    // nor by 1000; it goes into the <fB> of a component after the material values.
                    string d = Utility.ToStringC_G(CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative));

                    double Ch= Math.Round(CalcParameterF(@"H_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    double Cb= Math.Round(CalcParameterF(@"B_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    string Chs = Utility.ToStringC_G(Ch);
                    string Cbs = Utility.ToStringC_G(Cb);
                    string Ccs = Utility.ToStringC_G(Ch*1000) + @" x " + Utility.ToStringC_G(Cb*1000);

                    Dat.Steel.Prof = new[] {Prof};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // Structure: the concrete component with sizes, label and material, then a
                    // component carrying only the spacing as <fB>, then the steel profile
                    // component.
                    Dat.Steel.strSection = @"<CscSection><RigidType>69<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><fH><fB><Component><fH>" + Chs +
                                           @"<fB>" + Cbs + @"<strSrtFile><strProfile>" + Ccs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<Component><fB>" + d +
                                           @"<Component><strSrtFile>{File0}<strProfile>{Prof0}";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_HChannel;
                }

                else if (cType == @"S_Composite_0_Channel_2_d")
                {
                    // Same reads and string layout as the previous branch; only RigidType and
                    // iType differ.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Channel};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Slope = CalcParameterF(@"Slope", ref ppar, DimLimitEnum.kNonNegative_DefIs0);
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;
                    string d = Utility.ToStringC_G(CalcParameterF(@"d", ref ppar, DimLimitEnum.kNonNegative));

                    double Ch= Math.Round(CalcParameterF(@"H_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    double Cb= Math.Round(CalcParameterF(@"B_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    string Chs = Utility.ToStringC_G(Ch);
                    string Cbs = Utility.ToStringC_G(Cb);
                    string Ccs = Utility.ToStringC_G(Ch*1000) + @" x " + Utility.ToStringC_G(Cb*1000);

                    Dat.Steel.Prof = new[] {Prof};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // Uses RigidType 68 with otherwise the same layout as the previous branch.
                    Dat.Steel.strSection = @"<CscSection><RigidType>68<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><fH><fB><Component><fH>" + Chs +
                                           @"<fB>" + Cbs + @"<strSrtFile><strProfile>" + Ccs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<Component><fB>" + d +
                                           @"<Component><strSrtFile>{File0}<strProfile>{Prof0}";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_s_HChannel;
                }

                else if (cType == @"S_Composite_0_Angle_unEQ_4")
                {
                    // Four unequal angles in concrete: angle dimensions plus block sizes; no
                    // spacing is read.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle_unequal};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;

                    double Ch= Math.Round(CalcParameterF(@"H_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    double Cb= Math.Round(CalcParameterF(@"B_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    string Chs = Utility.ToStringC_G(Ch);
                    string Cbs = Utility.ToStringC_G(Cb);
                    string Ccs = Utility.ToStringC_G(Ch*1000) + @" x " + Utility.ToStringC_G(Cb*1000);

                    Dat.Steel.Prof = new[]{Prof};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // The same string layout as the equal-angle version that follows; both use
                    // RigidType 67 and the same iType.
                    Dat.Steel.strSection = @"<CscSection><RigidType>67<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><fH><fB><Component><fH>" + Chs +
                                           @"<fB>" + Cbs + @"<strSrtFile><strProfile>" + Ccs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<Component><Component><strSrtFile>{File0}<strProfile>{Prof0}";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_s_HAngle;
                }

                else if (cType == @"S_Composite_0_Angle_EQ_4")
                {
                    // Four equal angles in concrete: one Bf for both legs, one Tf for both
                    // thicknesses.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Angle};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = Prof.Dims.B = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.R = CalcParameterF(@"R", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.r1 = CalcParameterF(@"r", ref ppar, DimLimitEnum.kNonNegative_DefIs0) * 1000;
                    Prof.Dims.Tf = Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    Prof.bIsColdFormed = CalcParameterF(@"IsColdFormed", ref ppar, DimLimitEnum.kAny_DefIs0) != 0;

                    double Ch= Math.Round(CalcParameterF(@"H_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    double Cb= Math.Round(CalcParameterF(@"B_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    string Chs = Utility.ToStringC_G(Ch);
                    string Cbs = Utility.ToStringC_G(Cb);
                    string Ccs = Utility.ToStringC_G(Ch*1000) + @" x " + Utility.ToStringC_G(Cb*1000);

                    Dat.Steel.Prof = new[] {Prof};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    Dat.Steel.strSection = @"<CscSection><RigidType>67<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><fH><fB><Component><fH>" + Chs +
                                           @"<fB>" + Cbs + @"<strSrtFile><strProfile>" + Ccs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<Component><Component><strSrtFile>{File0}<strProfile>{Prof0}";
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_s_HAngle;
                }


                else if (cType == @"S_Composite_0_Welded_I")
                {
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Rect};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    SteelProf Prof2 = Prof;
                    Prof.Dims.H = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof2.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000 - 2 * Prof.Dims.Tw;
                    Prof2.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.strProf = Utility.ToStringC_G(Prof.Dims.H) + @" x " + Utility.ToStringC_G(Prof.Dims.Tw);
                    Prof2.strProf = Utility.ToStringC_G(Prof2.Dims.H) + @" x " + Utility.ToStringC_G(Prof2.Dims.Tw);
                    double Ch= Math.Round(CalcParameterF(@"H_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    double Cb= Math.Round(CalcParameterF(@"B_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    string Chs = Utility.ToStringC_G(Ch);
                    string Cbs = Utility.ToStringC_G(Cb);
                    string Ccs = Utility.ToStringC_G(Ch*1000) + @" x " + Utility.ToStringC_G(Cb*1000);

                    Dat.Steel.Prof = new[] {Prof, Prof2};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // With Prof2.Dims.H = 560 and Prof.Dims.Tw = 20, (560 + 20) / 2 / 1000 gives
                    // 0.29.
                    string ddd = Utility.ToStringC_G((Prof2.Dims.H + Prof.Dims.Tw) / 2f / 1000f); // HW/2+Tf/2  in m
                    // Components follow the concrete: an empty positioned component, the web {…1}
                    // with an empty <y>, and the flange {…0} at y of minus ddd.
                    Dat.Steel.strSection = @"<CscSection><RigidType>66<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><Reinf1Type>15<fH><fB><Component><fH>" + Chs +
                                           @"<fB>" + Cbs + @"<strSrtFile><strProfile>" + Ccs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<C><y><Component><C><y><Component><strSrtFile>{File1}<strProfile>{Prof1}<C><y><Component><strSrtFile>{File0}<strProfile>{Prof0}<C><y>-" + ddd;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_2xSheetT;
                }

                else if (cType == @"S_Composite_0_Welded_Cross")
                {
                    // Welded cross in concrete: the web plate height comes straight from Hw, with
                    // no flange thickness subtracted.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Rect};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    SteelProf Prof2 = Prof;
                    Prof.Dims.H = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    // Reads the separate parameter "Hw" instead of deriving the height from an
                    // overall H.
                    Prof2.Dims.H = CalcParameterF(@"Hw", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof2.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.strProf = Utility.ToStringC_G(Prof.Dims.H) + @" x " + Utility.ToStringC_G(Prof.Dims.Tw);
                    Prof2.strProf = Utility.ToStringC_G(Prof2.Dims.H) + @" x " + Utility.ToStringC_G(Prof2.Dims.Tw);

                    double Ch= Math.Round(CalcParameterF(@"H_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    double Cb= Math.Round(CalcParameterF(@"B_Concr", ref ppar, DimLimitEnum.kNonNegative) * 1000)/1000.0;
                    string Chs = Utility.ToStringC_G(Ch);
                    string Cbs = Utility.ToStringC_G(Cb);
                    string Ccs = Utility.ToStringC_G(Ch*1000) + @" x " + Utility.ToStringC_G(Cb*1000);
                    Dat.Steel.Prof = new[] {Prof, Prof2};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // Offset is half of the flange plate width plus the web thickness: Prof.Dims.H
                    // = 300 and Prof2.Dims.Tw = 12 give (300 + 12) / 2 / 1000 = 0.156.
                    string ddd = Utility.ToStringC_G((Prof.Dims.H + Prof2.Dims.Tw) / 2f / 1000f);
                    // Positions use <x> instead of <y>, and the flange component is placed at x of
                    // minus ddd.
                    Dat.Steel.strSection = @"<CscSection><RigidType>70<Number>0<Comment>" + Inst.Symbol.Name +
                                           @"<Components><fH><fB><Component><fH>" + Chs +
                                           @"<fB>" + Cbs + @"<strSrtFile><strProfile>" + Ccs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<C><x><Component><C><x><Component>" +
                                           @"<strSrtFile>{File1}<strProfile>{Prof1}<C><x><Component><strSrtFile>{File0}<strProfile>{Prof0}<C><x>-" +
                                            ddd;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_2xSheetKR;
                }

                else if (cType == @"S_Composite_0_Welded_Box")
                {
                    // Welded box in concrete: plate pair, block sizes derived from the plates and
                    // an offset s. No H_Concr or B_Concr parameters are read.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Rect};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    SteelProf Prof2 = Prof;
                    Prof.Dims.H = CalcParameterF(@"Bf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tf", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof2.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000 - 2 * Prof.Dims.Tw;
                    Prof2.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.strProf = Utility.ToStringC_G(Prof.Dims.H) + @" x " + Utility.ToStringC_G(Prof.Dims.Tw);
                    Prof2.strProf = Utility.ToStringC_G(Prof2.Dims.H) + @" x " + Utility.ToStringC_G(Prof2.Dims.Tw);
                    // s must be positive here, unlike the non-composite box where it may default
                    // to zero.
                    double s = CalcParameterF(@"s", ref ppar, DimLimitEnum.kPositive) * 1000; // in mm

                    // Takes the concrete size along x from Prof2.Dims.H, rounded to three decimals
                    // before the metre scaling: 460 becomes 0.46.
                    double cBx = Math.Round(Prof2.Dims.H * 1000) / 1000.0 / 1000.0; // mm to m
                    // Concrete size along y is Prof.Dims.H minus two Prof2.Dims.Tw and two s: 400,
                    // 10 and 30 give 400 - 20 - 60 = 320, stored as 0.32.
                    double cHy = Math.Round((Prof.Dims.H - 2 * Prof2.Dims.Tw - 2 * s) * 1000) / 1000.0 / 1000.0; // mm to m
                    
                    string Chs = Utility.ToStringC_G(cBx);
                    string Cbs = Utility.ToStringC_G(cHy);
                    // Converts the two metre values back to the scaled form for the label, for
                    // example "460 x 320".
                    string Ccs = Utility.ToStringC_G(cBx*1000) + @" x " + Utility.ToStringC_G(cHy*1000);
                    Dat.Steel.Prof = new[] {Prof, Prof2};
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // x offset: (Prof.Dims.H - 2 * s - Prof2.Dims.Tw) / 2 / 1000, so 400, 30 and
                    // 10 give (400 - 60 - 10) / 2000 = 0.165.
                    string ddx = Utility.ToStringC_G((Prof.Dims.H - 2 * s - Prof2.Dims.Tw)/2.0/1000);
                    // y offset: (Prof2.Dims.H + Prof.Dims.Tw) / 2 / 1000, so 460 and 20 give 0.24.
                    string ddy = Utility.ToStringC_G((Prof2.Dims.H + Prof.Dims.Tw) / 2f / 1000f);
                    // The web component is placed at x of minus ddx and the flange component at y
                    // of minus ddy, each written after a fixed minus sign.
                    Dat.Steel.strSection =@"<CscSection><RigidType>71<Number>0<Comment>" + Inst.Symbol.Name +
                                          @"<Components><CasingType>12<fH><fB><Component><fH>" + Chs +
                                           @"<fB>" + Cbs + @"<strSrtFile><strProfile>" + Ccs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<C><x><y><Component><C><x><y><Component><strSrtFile>{File1}<strProfile>{Prof1}<C><x>-" + ddx +
                                           @"<y><Component><strSrtFile>{File0}<strProfile>{Prof0}<C><x><y>-" + ddy;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_2xSheetCl;
                }
                else if (cType == @"S_Composite_6_CHS_Welded_Cross")
                {
                    // Concrete-filled pipe with a welded cross core: Prof is the pipe, Prof2 and
                    // Prof3 are core plates.
                    var Prof = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Pipe};
                    Prof.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName", OtherPropDict, ref ppar);
                    Prof.strNote = CalcParameterS(@"Annotation", OtherPropDict, ref ppar);
                    Prof.strNorms = CalcParameterS(@"BuildingCodes", OtherPropDict, ref ppar);
                    Prof.strProf = CalcParameterS(@"LIRA-SAPR_SRT_Designation", OtherPropDict, ref ppar);
                    if (Prof.strProf == null || Prof.strProf == "") Prof.strProf = Inst.Symbol.Name;
                    Prof.Dims.H = CalcParameterF(@"H", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof.Dims.Tw = CalcParameterF(@"Tw", ref ppar, DimLimitEnum.kNonNegative) * 1000;
                    // The core plates are created as a separate SteelProf of the Rect kind, not
                    // derived from the pipe profile.
                    SteelProf Prof2 = new SteelProf {eProf = SrtProfEnum.ref_SrtProfEnum_Rect};
                    // The plate file name is read from its own parameter,
                    // "LIRA-SAPR_SRT_FileName2", so the pipe and the plates can name different
                    // files.
                    Prof2.strProfSrtFile = CalcParameterS(@"LIRA-SAPR_SRT_FileName2", OtherPropDict, ref ppar);
                    SteelProf Prof3 = Prof2;
                    Prof2.Dims.H = CalcParameterF(@"Bf_Core", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof2.Dims.Tw = CalcParameterF(@"Tf_Core", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof3.Dims.H = CalcParameterF(@"Hw_Core", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof3.Dims.Tw = CalcParameterF(@"Tw_Core", ref ppar, DimLimitEnum.kPositive) * 1000;
                    Prof2.strProf = Utility.ToStringC_G(Prof2.Dims.H) + @" x " + Utility.ToStringC_G(Prof2.Dims.Tw);
                    Prof3.strProf = Utility.ToStringC_G(Prof3.Dims.H) + @" x " + Utility.ToStringC_G(Prof3.Dims.Tw);
                    Dat.Steel.Prof = new[] {Prof, Prof2, Prof3};
                    // Concrete size is the pipe's inside diameter: H = 0.4 and Tw = 0.01 give 400
                    // - 20 = 380, stored as 0.38.
                    double ccx= Math.Round((Prof.Dims.H - 2 * Prof.Dims.Tw) *1000)/1000.0/1000.0;//in m
                    string cccx = Utility.ToStringC_G(ccx);
                    // The same inside diameter in the scaled form, 380 in the example, is used as
                    // the concrete label.
                    string cccxs = Utility.ToStringC_G(ccx*1000); //in mm
                    string eces = "3000000";
                    string Pois = "0.25";
                    string gamC = "2.5";
                    FillMaterialStr(Inst, ref eces, ref Pois, ref gamC);
                    // Offset is half of the Prof2 width plus the Prof3 thickness: 200 and 12 give
                    // (200 + 12) / 2000 = 0.106.
                    string ddy = Utility.ToStringC_G((Prof2.Dims.H + Prof3.Dims.Tw) / 2f / 1000f);
                    // Lists the concrete core, the pipe {…0}, then the plates {…2} and {…1}. Only
                    // the last component carries an offset, written as minus ddy.
                    Dat.Steel.strSection =@"<CscSection><RigidType>74<Number>0<Comment>" + Inst.Symbol.Name +
                                          @"<Components><fH><fB><Component><fH>" + cccx +
                                           @"<fB><strSrtFile><strProfile>" + cccxs + @"<fE>" + eces +
                                           @"<fV>" + Pois + @"<fRo>" + gamC + @"<C><x><Component>" +
                                           @"<Component><strSrtFile>{File0}<strProfile>{Prof0}<C><x><Component>" +
                                           @"<C><x><Component><strSrtFile>{File2}<strProfile>{Prof2}<C><x><Component><strSrtFile>{File1}<strProfile>{Prof1}<C><x>-" +
                                            ddy;
                    Dat.Fi = CalcParameterF(@"Fi", ref ppar, DimLimitEnum.kAny_DefIs0) * 180 / Math.PI;
                    Dat.Steel.iType = (int) KmLiraSectionSteelEnum.k_z_2PipeKR;
                }

            }
            catch (Exception exc)
            {
            }

            // Dat.Steel.iType is not reset in this method, so a false result for an unknown code
            // requires the caller to pass it in as zero.
            return Dat.Std.eType != (KmLiraSectionConfigEnum) (-1) || Dat.Steel.iType != 0;
        }


    }
}
