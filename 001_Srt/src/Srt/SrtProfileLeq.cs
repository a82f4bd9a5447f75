using System;

namespace Srt
{
    [Serializable]
    class SrtProfileLeq : SrtProfileStdBase
    {
        [View(1, 203), Units("Cross Section", "Dimensions")]
        public double Bf { get; set; }
        [View(2, 207), Units("Cross Section", "Dimensions")]
        public double Tf { get; set; }
        [View(3, 211), Units("Cross Section", "Dimensions")]
        public double R { get; set; }
        [View(4, 212, "r"), Units("Cross Section", "Dimensions")]
        public double Rbf { get; set; }
        [View(5, 217), Units("Cross Section", "Properties2")]
        public double A { get; set; }
        [View(6, 200), Units("Cross Section", "LinearWt")]
        public double Wt { get; set; }
        [View(7, 264), Units("Cross Section", "Properties1")]
        public double Zo { get; set; }
        [View(8, 265), Units("Cross Section", "Properties4")]
        public double MomentOfInertia { get; set; }
        [View(9, 266), Units("Cross Section", "Properties4")]
        public double Iv { get; set; }
        [View(10, 256), Units("Cross Section", "Properties4")]
        public double J { get; set; }
        [View(11, 274), Units("Cross Section", "Properties3")]
        public double S { get; set; }
        [View(12, 225, "Sf"), Units("Cross Section", "Properties3")]
        public double Snp { get; set; }
        [View(13, 267), Units("Cross Section", "Properties3")]
        public double Z { get; set; }
        [View(14, 318), Units("Cross Section", "Properties1")]
        public double Xt { get; set; }
        [View(15, 257), Units("Cross Section", "Properties6")]
        public double Cw { get; set; }
        [View(16, 320), Units("Cross Section", "Properties1")]
        public double ShearCenterDistance { get; set; }
        [View(17, 316), Units("Cross Section", "Properties2")]
        public double Au { get; set; }
        [View(18, 317), Units("Cross Section", "Properties2")]
        public double Av { get; set; }
        [View(19, 0, 258), Units("Cross Section", "Properties1")]
        public double Per { get; set; }
        [View(20, 259, 260)]
        public Int16 AstmGrp { get; set; }
        [View(21, 425, 426)]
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
        public SrtProfileLeq()
            : base()
        {
            // The path starts as an empty string, so GetKccFile returns non-null unless SetKccFile
            // is given null.
            KccFilePath = "";
        }
    } // class SrtProfileLeq
} // namespace Srt
