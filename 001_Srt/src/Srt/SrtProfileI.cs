/*
 * Holds one I-beam cross-section row that SrtDbStdI converts to and from a native record. It uses
 * the same pattern as the channel row: double auto-properties with View and Units attributes, an
 * Int16 AstmGrp without Units, and a KccFilePath string. View first arguments run from 1 to 23.
 * Compared with the channel row it lacks Xo, ShearCenterOffset, Xt, Ared, Wx, Wy and L0.
 */
using System;

namespace Srt
{
    [Serializable]
    class SrtProfileI : SrtProfileStdBase
    {
        [View(1, 182), Units("Cross Section", "Dimensions")]
        public double H { get; set; }
        [View(2, 203), Units("Cross Section", "Dimensions")]
        public double Bf { get; set; }
        [View(3, 206), Units("Cross Section", "Dimensions")]
        public double Tw { get; set; }
        [View(4, 207), Units("Cross Section", "Dimensions")]
        public double Tf { get; set; }
        [View(5, 211), Units("Cross Section", "Dimensions")]
        public double R { get; set; }
        [View(6, 212, "r"), Units("Cross Section", "Dimensions")]
        public double Rbf { get; set; }
        [View(7, 217), Units("Cross Section", "Properties2")]
        public double A { get; set; }
        [View(8, 200), Units("Cross Section", "LinearWt")]
        public double Wt { get; set; }
        [View(9, 218), Units("Cross Section", "Properties4")]
        public double Ix { get; set; }
        [View(10, 219), Units("Cross Section", "Properties4")]
        public double Iy { get; set; }
        [View(11, 256), Units("Cross Section", "Properties4")]
        public double J { get; set; }
        [View(12, 222), Units("Cross Section", "Properties3")]
        public double S { get; set; }
        [View(13, 223), Units("Cross Section", "Properties3")]
        public double Sy { get; set; }
        [View(14, 224, "Sf"), Units("Cross Section", "Properties3")]
        public double Svp { get; set; }
        [View(15, 226), Units("Cross Section", "Properties3")]
        public double Zx { get; set; }
        [View(16, 227), Units("Cross Section", "Properties3")]
        public double Zy { get; set; }
        [View(17, 257), Units("Cross Section", "Properties6")]
        public double Cw { get; set; }
        [View(18, 316), Units("Cross Section", "Properties2")]
        public double Au { get; set; }
        [View(19, 317), Units("Cross Section", "Properties2")]
        public double Av { get; set; }
        /// <summary>
        /// Per keeps the Properties1 group, so the converter scales it by CmFactor like the other
        /// lengths.
        /// </summary>
        [View(20, 0, 258), Units("Cross Section", "Properties1")]
        public double Per { get; set; }
        [View(21, 310, 311)]
        public double Slope { get; set; }
        [View(22, 259, 260)]
        public Int16 AstmGrp { get; set; }
        [View(23, 425, 426)]
        public String KccFilePath { get; set; }

        /// <summary>
        /// These overrides expose AstmGrp and KccFilePath through SrtProfileStdBase for code that
        /// holds only the base type.
        /// </summary>
        public override Int16 GetAstmGroup()
        {
            return AstmGrp;
        }
        public override void SetAstmGroup(Int16 g)
        {
            AstmGrp = g;
        }
        public override String GetKccFile()
        {
            return KccFilePath;
        }
        public override void SetKccFile(String path)
        {
            KccFilePath = path;
        }

        // ctor
        public SrtProfileI()
            : base()
        {
            // The path starts as an empty string rather than null, and the numeric properties
            // start at zero.
            KccFilePath = "";
        }

    } // SrtProfileI
} // Srt
