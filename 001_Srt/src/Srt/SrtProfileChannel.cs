/*
 * Holds one channel cross-section row that SrtDbStdChannel fills from and writes back to a native
 * record. Values are double auto-properties, plus an Int16 AstmGrp and a KccFilePath string. Each
 * property has a View attribute whose first argument runs from 1 to 30 without gaps. All except
 * AstmGrp, Slope and KccFilePath also have a Units attribute naming a group in Cross Section, and
 * that group matches the factor the converter applies. The class is marked Serializable, so
 * serializers that honour the attribute can persist its values.
 */
using System;

namespace Srt
{
    [Serializable]
    class SrtProfileChannel : SrtProfileStdBase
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
        [View(9, 262), Units("Cross Section", "Properties1")]
        public double Xo { get; set; }
        [View(10, 218), Units("Cross Section", "Properties4")]
        public double Ix { get; set; }
        [View(11, 219), Units("Cross Section", "Properties4")]
        public double Iy { get; set; }
        [View(12, 263), Units("Cross Section", "Properties1")]
        public double ShearCenterOffset { get; set; }
        [View(13, 256), Units("Cross Section", "Properties4")]
        public double J { get; set; }
        [View(14, 222), Units("Cross Section", "Properties3")]
        public double S { get; set; }
        [View(15, 223), Units("Cross Section", "Properties3")]
        public double Sy { get; set; }
        [View(16, 224, "Sf"), Units("Cross Section", "Properties3")]
        public double Svp { get; set; }
        [View(17, 226), Units("Cross Section", "Properties3")]
        public double Zx { get; set; }
        [View(18, 227), Units("Cross Section", "Properties3")]
        public double Zy { get; set; }
        [View(19, 318), Units("Cross Section", "Properties1")]
        public double Xt { get; set; }
        [View(20, 257), Units("Cross Section", "Properties6")]
        public double Cw { get; set; }
        [View(21, 316), Units("Cross Section", "Properties2")]
        public double Au { get; set; }
        [View(22, 317), Units("Cross Section", "Properties2")]
        public double Av { get; set; }
        [View(23, 0, 258), Units("Cross Section", "Properties1")]
        public double Per { get; set; }
        /// <summary>
        /// AstmGrp is Int16 and has no Units attribute; the converter copies it to and from its own
        /// record field unscaled.
        /// </summary>
        [View(24, 259, 260)]
        public Int16 AstmGrp { get; set; }
        [View(25, 304), Units("Cross Section", "Properties2")]
        public double Ared { get; set; }
        [View(26, 305), Units("Cross Section", "Properties3")]
        public double Wx { get; set; }
        [View(27, 306), Units("Cross Section", "Properties3")]
        public double Wy { get; set; }
        [View(28, 307), Units("Cross Section", "Properties1")]
        public double L0 { get; set; }
        /// <summary>
        /// Slope has no Units attribute, and the converter moves it without a factor.
        /// </summary>
        [View(29, 310, 311)]
        public double Slope { get; set; }
        [View(30, 425, 426)]
        public String KccFilePath { get; set; }

        /// <summary>
        /// These overrides expose AstmGrp and KccFilePath through SrtProfileStdBase, so code
        /// holding only the base type can read and set them.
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
        public SrtProfileChannel()
            : base()
        {
            // The path starts as an empty string, so GetKccFile returns non-null unless SetKccFile
            // is given null. The numeric properties start at zero.
            KccFilePath = "";
        }
    }
}
