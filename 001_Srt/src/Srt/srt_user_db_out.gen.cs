/*
 * Defines record classes for four section kinds, Pipe, TubeSq, TubeRc and Clike, each paired with
 * a SrtDbStdBaseNoRope subclass that creates, lists and converts those records. Each record is
 * plain double properties plus an Int16 AstmGrp and a string KccFilePath, tagged with
 * Srt.ViewAttribute and Units metadata. Each database class sets Notes.eProfType when constructed,
 * and its overrides name the record type, build its list and map a record to and from a
 * SrtProfData3 block. Floats sit at fixed byte offsets and are scaled by SrtDbStdBase factors. The
 * kinds share offsets for common quantities, such as H at 8, Wt at 0 and AstmGrp at 148.
 */
using System;

namespace Srt
{
    
    /// <summary>
    /// Record for the Pipe kind, filled and written back by SrtDbStdPipe. It is marked
    /// serializable, and its fields are doubles, an Int16 and a string. Every property wraps its
    /// own field with no checks, so negative, zero or NaN values are stored as given.
    /// </summary>
    [Serializable()]
    internal class SrtProfilePipe : SrtProfileStdBase
    {
        private double m_H;
        private double m_Tw;
        private double m_A;
        private double m_Wt;
        private double m_I;
        private double m_J;
        private double m_S;
        private double m_Z;
        private double m_Au;
        private double m_Per;
        /// <summary>
        /// Shared by the AstmGrp property and by GetAstmGroup/SetAstmGroup, so both routes always
        /// see the same value.
        /// </summary>
        private Int16 m_AstmGrp;
        /// <summary>
        /// The constructor sets this to an empty string, so a new record reports "" rather than
        /// null until a setter stores something else. The setters accept null.
        /// </summary>
        private string m_KccFilePath;

        /// <summary>
        /// First of twelve properties whose first ViewAttribute argument runs 1 to 12 in
        /// declaration order. ConvertToProf fills H from the float at byte 8 scaled by CmFactor,
        /// and ConvertFromProf writes H / CmFactor back to the same place.
        /// </summary>
        [Srt.ViewAttribute(1, 182), Units("Cross Section", "Dimensions")]
        public double H
        {
            get
            {
                return m_H;
            }
            set
            {
                m_H = value;
            }
        }

        /// <summary>
        /// Read from byte 24 with CmFactor. The TubeSq and Clike records read their T from the same
        /// offset.
        /// </summary>
        [Srt.ViewAttribute(2, 206), Units("Cross Section", "Dimensions")]
        public double Tw
        {
            get
            {
                return m_Tw;
            }
            set
            {
                m_Tw = value;
            }
        }

        /// <summary>
        /// Read from byte 68 with Cm2Factor, the slot all four kinds in this file use for A.
        /// </summary>
        [Srt.ViewAttribute(3, 217), Units("Cross Section", "Properties2")]
        public double A
        {
            get
            {
                return m_A;
            }
            set
            {
                m_A = value;
            }
        }

        /// <summary>
        /// Read from byte 0, the start of the block, and scaled by KNcmFactor rather than by a
        /// length factor.
        /// </summary>
        [Srt.ViewAttribute(4, 200), Units("Cross Section", "LinearWt")]
        public double Wt
        {
            get
            {
                return m_Wt;
            }
            set
            {
                m_Wt = value;
            }
        }

        /// <summary>
        /// The pipe has a single I, read from byte 72 with Cm4Factor. TubeRc and Clike read their
        /// Ix from that same slot.
        /// </summary>
        [Srt.ViewAttribute(5, 275), Units("Cross Section", "Properties4")]
        public double I
        {
            get
            {
                return m_I;
            }
            set
            {
                m_I = value;
            }
        }

        /// <summary>
        /// Read from byte 128 with Cm4Factor, as in every kind here.
        /// </summary>
        [Srt.ViewAttribute(6, 256), Units("Cross Section", "Properties4")]
        public double J
        {
            get
            {
                return m_J;
            }
            set
            {
                m_J = value;
            }
        }

        /// <summary>
        /// Read from byte 88 with Cm3Factor, the slot the other kinds also use for S.
        /// </summary>
        [Srt.ViewAttribute(7, 276), Units("Cross Section", "Properties3")]
        public double S
        {
            get
            {
                return m_S;
            }
            set
            {
                m_S = value;
            }
        }

        /// <summary>
        /// Read from byte 104 with Cm3Factor, the slot TubeRc and Clike read as Zx.
        /// </summary>
        [Srt.ViewAttribute(8, 277), Units("Cross Section", "Properties3")]
        public double Z
        {
            get
            {
                return m_Z;
            }
            set
            {
                m_Z = value;
            }
        }

        /// <summary>
        /// Read from byte 180 with Cm2Factor.
        /// </summary>
        [Srt.ViewAttribute(9, 316), Units("Cross Section", "Properties2")]
        public double Au
        {
            get
            {
                return m_Au;
            }
            set
            {
                m_Au = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this ViewAttribute takes three numbers with a zero in the middle.
        /// The value comes from byte 4 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(10, 0, 258), Units("Cross Section", "Properties1")]
        public double Per
        {
            get
            {
                return m_Per;
            }
            set
            {
                m_Per = value;
            }
        }

        /// <summary>
        /// Carries no Units attribute. It is copied as a raw 16-bit integer from byte 148, with
        /// neither Module1.eyo nor a factor applied.
        /// </summary>
        [Srt.ViewAttribute(11, 259, 260)]
        public Int16 AstmGrp
        {
            get
            {
                return m_AstmGrp;
            }
            set
            {
                m_AstmGrp = value;
            }
        }

        /// <summary>
        /// Neither ConvertToProf nor ConvertFromProf touches this property, so it is never read
        /// from or written to the SrtProfData3 block.
        /// </summary>
        [Srt.ViewAttribute(12, 425, 426)]
        public string KccFilePath
        {
            get
            {
                return m_KccFilePath;
            }
            set
            {
                m_KccFilePath = value;
            }
        }
        

        /// <summary>
        /// Lets base-typed callers read the same field the AstmGrp property exposes.
        /// </summary>
        public override Int16 GetAstmGroup()
        {
            return m_AstmGrp;
        }

        /// <summary>
        /// Writes the field behind AstmGrp directly. Any Int16, negatives included, is accepted.
        /// </summary>
        public override void SetAstmGroup(Int16 g)
        {
            m_AstmGrp = g;
        }
        
        /// <summary>
        /// Returns the field behind KccFilePath. This is "" on a new record, or null if null was
        /// stored.
        /// </summary>
        public override string GetKccFile()
        {
            return m_KccFilePath;
        }

        /// <summary>
        /// Stores the path as given, with no check for null, empty or a missing file.
        /// </summary>
        public override void SetKccFile(string path)
        {
            m_KccFilePath = path;
        }

        /// <summary>
        /// Sets only the path. Every double and AstmGrp keep the C# default of zero until
        /// ConvertToProf or a setter changes them.
        /// </summary>
        public SrtProfilePipe()
        {
            this.m_KccFilePath = "";
        }
        
    }
    


    /// <summary>
    /// Database class for Pipe records. Its overrides tell SrtDbStdBaseNoRope which record type to
    /// create and list, and how to map a record to and from a SrtProfData3 block.
    /// </summary>
    internal class SrtDbStdPipe : SrtDbStdBaseNoRope
    {
        
        /// <summary>
        /// Tags this database with SrtProfEnum.Pipe. The flag stays false only if that assignment
        /// throws. In that case the finally block calls Dispose(true) on the partly built object
        /// before the exception leaves the constructor, because the caller never receives a
        /// reference it could dispose.
        /// </summary>
        public SrtDbStdPipe()
        {
            bool flag = false;
            try
            {
                Notes.eProfType = SrtProfEnum.Pipe;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    this.Dispose(true);
                }
            }
        }
        
        /// <summary>
        /// Returns a fresh record with zero numbers and an empty path. It has to be a
        /// SrtProfilePipe because ConvertToProf casts its target to that type.
        /// </summary>
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfilePipe();
        }
        
        /// <summary>
        /// Replaces m_Profs with a new, empty SortableBindingList built from bAllowEdit.Ref. Its
        /// element type stays in step with CreateNewProf and GetProfType.
        /// </summary>
        protected override void CreateNewProfContainer()
        {
            this.m_Profs = new Srt.SortableBindingList<SrtProfilePipe>(this.bAllowEdit.Ref);
        }
        
        /// <summary>
        /// Reports SrtProfilePipe as the record type. GC.KeepAlive(this) only keeps this instance
        /// reachable until the return.
        /// </summary>
        protected override Type GetProfType()
        {
            Type result = typeof(SrtProfilePipe);
            GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        /// Returns a fixed integer for this kind. Each database class in this file returns a
        /// different one.
        /// </summary>
        protected override int GetPicIdb()
        {
            return 342;
        }
        
        /// <summary>
        /// Overwrites every mapped property of To from the block at From; KccFilePath keeps
        /// whatever To already held. The highest read covers bytes 180 to 183, so From must point
        /// to at least 184 readable bytes. To must be a SrtProfilePipe, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            SrtProfilePipe srtProfilePipe = (SrtProfilePipe)To;
            // A byte pointer makes the offsets below count bytes, not SrtProfData3-sized steps.
            byte* data = (byte*)From;
            // Worked example: if Module1.eyo returns 20 and CmFactor is 10, H becomes 200, and
            // ConvertFromProf later stores 200 / 10 = 20 at byte 8.
            double num = Module1.eyo(*(float*)(data + 8));
            srtProfilePipe.H = SrtDbStdBase.CmFactor * num;
            double num2 = Module1.eyo(*(float*)(data + 24));
            srtProfilePipe.Tw = SrtDbStdBase.CmFactor * num2;
            double num3 = Module1.eyo(*(float*)(data + 0));
            // Weight is the one value scaled by KNcmFactor. Lengths, areas and inertias use the Cm
            // factors.
            srtProfilePipe.Wt = SrtDbStdBase.KNcmFactor * num3;
            double num4 = Module1.eyo(*(float*)(data + 68));
            srtProfilePipe.A = SrtDbStdBase.Cm2Factor * num4;
            double num5 = Module1.eyo(*(float*)(data + 72));
            srtProfilePipe.I = SrtDbStdBase.Cm4Factor * num5;
            double num6 = Module1.eyo(*(float*)(data + 128));
            srtProfilePipe.J = SrtDbStdBase.Cm4Factor * num6;
            double num7 = Module1.eyo(*(float*)(data + 88));
            srtProfilePipe.S = SrtDbStdBase.Cm3Factor * num7;
            double num8 = Module1.eyo(*(float*)(data + 104));
            srtProfilePipe.Z = SrtDbStdBase.Cm3Factor * num8;
            double num9 = Module1.eyo(*(float*)(data + 180));
            srtProfilePipe.Au = SrtDbStdBase.Cm2Factor * num9;
            double num10 = Module1.eyo(*(float*)(data + 4));
            srtProfilePipe.Per = SrtDbStdBase.CmFactor * num10;
            // Reads two bytes at offset 148 and stores them unchanged.
            srtProfilePipe.AstmGrp = *(short*)(data + 148);
            // Keeps this instance reachable until the pointer reads above have finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The inverse of ConvertToProf: same offsets, same factors.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            // The cast throws InvalidCastException for any other record type. Each double is
            // divided by its factor and narrowed to float, which keeps about seven significant
            // digits, so 0.123456789 lands as roughly 0.1234568. Bytes the pipe does not map, such
            // as 12 or 44, keep whatever the block held before.
            SrtProfilePipe p = (SrtProfilePipe)From;
            *(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 24) = (float)(p.Tw / SrtDbStdBase.CmFactor);
            *(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
            *(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 72) = (float)(p.I / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 128) = (float)(p.J / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 88) = (float)(p.S / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 104) = (float)(p.Z / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 180) = (float)(p.Au / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 4) = (float)(p.Per / SrtDbStdBase.CmFactor);
            *(short*)((byte*)To + 148) = p.AstmGrp;
            // Keeps this instance reachable until every write into To has finished.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a fixed index that differs from the one each other database class here returns.
        /// </summary>
        protected override int GetImgListIcon()
        {
            return 8;
        }
    }



    /// <summary>
    /// Record for the TubeSq kind. It has the Pipe record's properties plus R, Svp and Cw, and it
    /// is filled and written back by SrtDbStdTubeSq in the same way.
    /// </summary>
    [Serializable()]
    internal class SrtProfileTubeSq : SrtProfileStdBase
    {
        private double m_H;
        private double m_T;
        private double m_R;
        private double m_A;
        private double m_Wt;
        private double m_I;
        private double m_J;
        private double m_S;
        private double m_Svp;
        private double m_Z;
        private double m_Cw;
        private double m_Au;
        private double m_Per;
        /// <summary>
        /// Shared by the AstmGrp property and the Get/SetAstmGroup overrides.
        /// </summary>
        private Int16 m_AstmGrp;
        /// <summary>
        /// Set to "" by the constructor and never carried in the SrtProfData3 block.
        /// </summary>
        private string m_KccFilePath;

        /// <summary>
        /// ViewAttribute first arguments here run 1 to 15. H uses byte 8 and CmFactor, like the
        /// Pipe H.
        /// </summary>
        [Srt.ViewAttribute(1, 182), Units("Cross Section", "Dimensions")]
        public double H
        {
            get
            {
                return m_H;
            }
            set
            {
                m_H = value;
            }
        }

        /// <summary>
        /// Read from byte 24 with CmFactor, the slot where Pipe and TubeRc keep Tw.
        /// </summary>
        [Srt.ViewAttribute(2, 279), Units("Cross Section", "Dimensions")]
        public double T
        {
            get
            {
                return m_T;
            }
            set
            {
                m_T = value;
            }
        }

        /// <summary>
        /// Read from byte 44 with CmFactor. TubeRc and Clike use the same slot for R.
        /// </summary>
        [Srt.ViewAttribute(3, 211), Units("Cross Section", "Dimensions")]
        public double R
        {
            get
            {
                return m_R;
            }
            set
            {
                m_R = value;
            }
        }

        /// <summary>
        /// Byte 68 with Cm2Factor.
        /// </summary>
        [Srt.ViewAttribute(4, 217), Units("Cross Section", "Properties2")]
        public double A
        {
            get
            {
                return m_A;
            }
            set
            {
                m_A = value;
            }
        }

        /// <summary>
        /// Byte 0 with KNcmFactor.
        /// </summary>
        [Srt.ViewAttribute(5, 200), Units("Cross Section", "LinearWt")]
        public double Wt
        {
            get
            {
                return m_Wt;
            }
            set
            {
                m_Wt = value;
            }
        }

        /// <summary>
        /// Byte 72 with Cm4Factor. Its ViewAttribute second number matches TubeRc's Ix rather than
        /// the Pipe I.
        /// </summary>
        [Srt.ViewAttribute(6, 218), Units("Cross Section", "Properties4")]
        public double I
        {
            get
            {
                return m_I;
            }
            set
            {
                m_I = value;
            }
        }

        /// <summary>
        /// Byte 128 with Cm4Factor.
        /// </summary>
        [Srt.ViewAttribute(7, 256), Units("Cross Section", "Properties4")]
        public double J
        {
            get
            {
                return m_J;
            }
            set
            {
                m_J = value;
            }
        }

        /// <summary>
        /// Byte 88 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(8, 222), Units("Cross Section", "Properties3")]
        public double S
        {
            get
            {
                return m_S;
            }
            set
            {
                m_S = value;
            }
        }

        /// <summary>
        /// Byte 96 with Cm3Factor. Its ViewAttribute carries an extra string argument, "Sf".
        /// </summary>
        [Srt.ViewAttribute(9, 224, "Sf"), Units("Cross Section", "Properties3")]
        public double Svp
        {
            get
            {
                return m_Svp;
            }
            set
            {
                m_Svp = value;
            }
        }

        /// <summary>
        /// Byte 104 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(10, 226), Units("Cross Section", "Properties3")]
        public double Z
        {
            get
            {
                return m_Z;
            }
            set
            {
                m_Z = value;
            }
        }

        /// <summary>
        /// Byte 140 with Cm6Factor, the only property in this record on that factor.
        /// </summary>
        [Srt.ViewAttribute(11, 257), Units("Cross Section", "Properties6")]
        public double Cw
        {
            get
            {
                return m_Cw;
            }
            set
            {
                m_Cw = value;
            }
        }

        /// <summary>
        /// Byte 180 with Cm2Factor.
        /// </summary>
        [Srt.ViewAttribute(12, 316), Units("Cross Section", "Properties2")]
        public double Au
        {
            get
            {
                return m_Au;
            }
            set
            {
                m_Au = value;
            }
        }

        /// <summary>
        /// Byte 4 with CmFactor. Like the Pipe Per, it has a zero middle ViewAttribute argument.
        /// </summary>
        [Srt.ViewAttribute(13, 0, 258), Units("Cross Section", "Properties1")]
        public double Per
        {
            get
            {
                return m_Per;
            }
            set
            {
                m_Per = value;
            }
        }

        /// <summary>
        /// A raw short at byte 148 with no Units attribute.
        /// </summary>
        [Srt.ViewAttribute(14, 259, 260)]
        public Int16 AstmGrp
        {
            get
            {
                return m_AstmGrp;
            }
            set
            {
                m_AstmGrp = value;
            }
        }

        /// <summary>
        /// Not mapped to the block by either conversion method.
        /// </summary>
        [Srt.ViewAttribute(15, 425, 426)]
        public string KccFilePath
        {
            get
            {
                return m_KccFilePath;
            }
            set
            {
                m_KccFilePath = value;
            }
        }
        

        /// <summary>
        /// Reads the field behind AstmGrp for base-typed callers.
        /// </summary>
        public override Int16 GetAstmGroup()
        {
            return m_AstmGrp;
        }

        /// <summary>
        /// Writes the field behind AstmGrp directly, with no range check.
        /// </summary>
        public override void SetAstmGroup(Int16 g)
        {
            m_AstmGrp = g;
        }
        
        /// <summary>
        /// Returns "" for a new record, or null if null was stored.
        /// </summary>
        public override string GetKccFile()
        {
            return m_KccFilePath;
        }

        /// <summary>
        /// Stores the path as given.
        /// </summary>
        public override void SetKccFile(string path)
        {
            m_KccFilePath = path;
        }

        /// <summary>
        /// All doubles and AstmGrp start at zero; only the path is initialized.
        /// </summary>
        public SrtProfileTubeSq()
        {
            this.m_KccFilePath = "";
        }
        
    }
    


    /// <summary>
    /// Database class for TubeSq records. It follows the same pattern as SrtDbStdPipe, with three
    /// extra mapped values.
    /// </summary>
    internal class SrtDbStdTubeSq : SrtDbStdBaseNoRope
    {

        /// <summary>
        /// Tags the database with SrtProfEnum.TubeSq. If that assignment throws, the flag stays
        /// false and Dispose(true) runs before the exception propagates.
        /// </summary>
        public SrtDbStdTubeSq()
        {
            bool flag = false;
            try
            {
                Notes.eProfType = SrtProfEnum.TubeSq;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    this.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Must return a SrtProfileTubeSq, since ConvertToProf casts its target to that type.
        /// </summary>
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileTubeSq();
        }
        
        /// <summary>
        /// List element type kept in step with CreateNewProf and GetProfType.
        /// </summary>
        protected override void CreateNewProfContainer()
        {
            this.m_Profs = new Srt.SortableBindingList<SrtProfileTubeSq>(this.bAllowEdit.Ref);
        }
        
        /// <summary>
        /// GC.KeepAlive(this) only keeps this instance reachable until the return.
        /// </summary>
        protected override Type GetProfType()
        {
            Type result = typeof(SrtProfileTubeSq);
            GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        /// Fixed integer for this kind, distinct from the other classes here.
        /// </summary>
        protected override int GetPicIdb()
        {
            return 343;
        }
        
        /// <summary>
        /// Overwrites every mapped property of To and leaves KccFilePath alone. The highest read
        /// covers bytes 180 to 183, so the block must span at least 184 bytes, and a non-TubeSq
        /// target makes the cast throw.
        /// </summary>
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            SrtProfileTubeSq srtProfileTubeSq = (SrtProfileTubeSq)To;
            // The offsets below count bytes.
            byte* data = (byte*)From;
            // As with Pipe: an eyo result of 20 with CmFactor 10 gives H = 200.
            double num = Module1.eyo(*(float*)(data + 8));
            srtProfileTubeSq.H = SrtDbStdBase.CmFactor * num;
            double num2 = Module1.eyo(*(float*)(data + 24));
            srtProfileTubeSq.T = SrtDbStdBase.CmFactor * num2;
            double num3 = Module1.eyo(*(float*)(data + 44));
            srtProfileTubeSq.R = SrtDbStdBase.CmFactor * num3;
            double num4 = Module1.eyo(*(float*)(data + 0));
            srtProfileTubeSq.Wt = SrtDbStdBase.KNcmFactor * num4;
            double num5 = Module1.eyo(*(float*)(data + 68));
            srtProfileTubeSq.A = SrtDbStdBase.Cm2Factor * num5;
            double num6 = Module1.eyo(*(float*)(data + 72));
            srtProfileTubeSq.I = SrtDbStdBase.Cm4Factor * num6;
            double num7 = Module1.eyo(*(float*)(data + 128));
            srtProfileTubeSq.J = SrtDbStdBase.Cm4Factor * num7;
            double num8 = Module1.eyo(*(float*)(data + 88));
            srtProfileTubeSq.S = SrtDbStdBase.Cm3Factor * num8;
            double num9 = Module1.eyo(*(float*)(data + 96));
            srtProfileTubeSq.Svp = SrtDbStdBase.Cm3Factor * num9;
            double num10 = Module1.eyo(*(float*)(data + 104));
            srtProfileTubeSq.Z = SrtDbStdBase.Cm3Factor * num10;
            double num11 = Module1.eyo(*(float*)(data + 140));
            // Cw is the only value here scaled by Cm6Factor.
            srtProfileTubeSq.Cw = SrtDbStdBase.Cm6Factor * num11;
            double num12 = Module1.eyo(*(float*)(data + 180));
            srtProfileTubeSq.Au = SrtDbStdBase.Cm2Factor * num12;
            double num13 = Module1.eyo(*(float*)(data + 4));
            srtProfileTubeSq.Per = SrtDbStdBase.CmFactor * num13;
            // Copied raw, with no eyo call or factor.
            srtProfileTubeSq.AstmGrp = *(short*)(data + 148);
            // Keeps this instance reachable until the reads finish.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The inverse of ConvertToProf: same offsets, same factors.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            // Throws InvalidCastException for any other record type. Each value is divided by its
            // factor and narrowed to float, so digits past about seven are lost. Bytes this kind
            // does not map, such as 12 or 76, are left unchanged.
            SrtProfileTubeSq p = (SrtProfileTubeSq)From;
            *(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 24) = (float)(p.T / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 44) = (float)(p.R / SrtDbStdBase.CmFactor);
            *(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
            *(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 72) = (float)(p.I / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 128) = (float)(p.J / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 88) = (float)(p.S / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 96) = (float)(p.Svp / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 104) = (float)(p.Z / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 140) = (float)(p.Cw / SrtDbStdBase.Cm6Factor);
            *(float*)((byte*)To + 180) = (float)(p.Au / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 4) = (float)(p.Per / SrtDbStdBase.CmFactor);
            *(short*)((byte*)To + 148) = p.AstmGrp;
            // Keeps this instance reachable until the writes finish.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Fixed index distinct from the other database classes here.
        /// </summary>
        protected override int GetImgListIcon()
        {
            return 9;
        }
    }



    /// <summary>
    /// Record for the TubeRc kind. Unlike the square tube, it keeps separate values for two axes
    /// (Ix and Iy, Sy, Zx and Zy) plus Bf, Tf and Av.
    /// </summary>
    [Serializable()]
    internal class SrtProfileTubeRc : SrtProfileStdBase
    {
        private double m_H;
        private double m_Bf;
        private double m_Tw;
        private double m_Tf;
        private double m_R;
        private double m_A;
        private double m_Wt;
        private double m_Ix;
        private double m_Iy;
        private double m_J;
        private double m_S;
        private double m_Sy;
        private double m_Svp;
        private double m_Zx;
        private double m_Zy;
        private double m_Cw;
        private double m_Au;
        private double m_Av;
        private double m_Per;
        /// <summary>
        /// Shared by AstmGrp and the Get/SetAstmGroup overrides.
        /// </summary>
        private Int16 m_AstmGrp;
        /// <summary>
        /// Set to "" by the constructor and never carried in the block.
        /// </summary>
        private string m_KccFilePath;

        /// <summary>
        /// ViewAttribute first arguments run 1 to 21. H uses byte 8 and CmFactor.
        /// </summary>
        [Srt.ViewAttribute(1, 182), Units("Cross Section", "Dimensions")]
        public double H
        {
            get
            {
                return m_H;
            }
            set
            {
                m_H = value;
            }
        }

        /// <summary>
        /// Byte 12 with CmFactor, the slot Clike also uses for Bf.
        /// </summary>
        [Srt.ViewAttribute(2, 203), Units("Cross Section", "Dimensions")]
        public double Bf
        {
            get
            {
                return m_Bf;
            }
            set
            {
                m_Bf = value;
            }
        }

        /// <summary>
        /// Byte 24 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(3, 206), Units("Cross Section", "Dimensions")]
        public double Tw
        {
            get
            {
                return m_Tw;
            }
            set
            {
                m_Tw = value;
            }
        }

        /// <summary>
        /// Byte 28 with CmFactor, used only by this kind in this file.
        /// </summary>
        [Srt.ViewAttribute(4, 207), Units("Cross Section", "Dimensions")]
        public double Tf
        {
            get
            {
                return m_Tf;
            }
            set
            {
                m_Tf = value;
            }
        }

        /// <summary>
        /// Byte 44 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(5, 211), Units("Cross Section", "Dimensions")]
        public double R
        {
            get
            {
                return m_R;
            }
            set
            {
                m_R = value;
            }
        }

        /// <summary>
        /// Byte 68 with Cm2Factor.
        /// </summary>
        [Srt.ViewAttribute(6, 217), Units("Cross Section", "Properties2")]
        public double A
        {
            get
            {
                return m_A;
            }
            set
            {
                m_A = value;
            }
        }

        /// <summary>
        /// Byte 0 with KNcmFactor.
        /// </summary>
        [Srt.ViewAttribute(7, 200), Units("Cross Section", "LinearWt")]
        public double Wt
        {
            get
            {
                return m_Wt;
            }
            set
            {
                m_Wt = value;
            }
        }

        /// <summary>
        /// Byte 72 with Cm4Factor.
        /// </summary>
        [Srt.ViewAttribute(8, 218), Units("Cross Section", "Properties4")]
        public double Ix
        {
            get
            {
                return m_Ix;
            }
            set
            {
                m_Ix = value;
            }
        }

        /// <summary>
        /// Byte 76 with Cm4Factor, right after Ix.
        /// </summary>
        [Srt.ViewAttribute(9, 219), Units("Cross Section", "Properties4")]
        public double Iy
        {
            get
            {
                return m_Iy;
            }
            set
            {
                m_Iy = value;
            }
        }

        /// <summary>
        /// Byte 128 with Cm4Factor.
        /// </summary>
        [Srt.ViewAttribute(10, 256), Units("Cross Section", "Properties4")]
        public double J
        {
            get
            {
                return m_J;
            }
            set
            {
                m_J = value;
            }
        }

        /// <summary>
        /// Byte 88 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(11, 222), Units("Cross Section", "Properties3")]
        public double S
        {
            get
            {
                return m_S;
            }
            set
            {
                m_S = value;
            }
        }

        /// <summary>
        /// Byte 92 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(12, 223), Units("Cross Section", "Properties3")]
        public double Sy
        {
            get
            {
                return m_Sy;
            }
            set
            {
                m_Sy = value;
            }
        }

        /// <summary>
        /// Byte 96 with Cm3Factor. Its ViewAttribute has the extra "Sf" argument.
        /// </summary>
        [Srt.ViewAttribute(13, 224, "Sf"), Units("Cross Section", "Properties3")]
        public double Svp
        {
            get
            {
                return m_Svp;
            }
            set
            {
                m_Svp = value;
            }
        }

        /// <summary>
        /// Byte 104 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(14, 226), Units("Cross Section", "Properties3")]
        public double Zx
        {
            get
            {
                return m_Zx;
            }
            set
            {
                m_Zx = value;
            }
        }

        /// <summary>
        /// Byte 108 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(15, 227), Units("Cross Section", "Properties3")]
        public double Zy
        {
            get
            {
                return m_Zy;
            }
            set
            {
                m_Zy = value;
            }
        }

        /// <summary>
        /// Byte 140 with Cm6Factor.
        /// </summary>
        [Srt.ViewAttribute(16, 257), Units("Cross Section", "Properties6")]
        public double Cw
        {
            get
            {
                return m_Cw;
            }
            set
            {
                m_Cw = value;
            }
        }

        /// <summary>
        /// Byte 180 with Cm2Factor.
        /// </summary>
        [Srt.ViewAttribute(17, 316), Units("Cross Section", "Properties2")]
        public double Au
        {
            get
            {
                return m_Au;
            }
            set
            {
                m_Au = value;
            }
        }

        /// <summary>
        /// Byte 184 with Cm2Factor, the highest offset this kind reads.
        /// </summary>
        [Srt.ViewAttribute(18, 317), Units("Cross Section", "Properties2")]
        public double Av
        {
            get
            {
                return m_Av;
            }
            set
            {
                m_Av = value;
            }
        }

        /// <summary>
        /// Byte 4 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(19, 0, 258), Units("Cross Section", "Properties1")]
        public double Per
        {
            get
            {
                return m_Per;
            }
            set
            {
                m_Per = value;
            }
        }

        /// <summary>
        /// A raw short at byte 148.
        /// </summary>
        [Srt.ViewAttribute(20, 259, 260)]
        public Int16 AstmGrp
        {
            get
            {
                return m_AstmGrp;
            }
            set
            {
                m_AstmGrp = value;
            }
        }

        /// <summary>
        /// Not mapped to the block.
        /// </summary>
        [Srt.ViewAttribute(21, 425, 426)]
        public string KccFilePath
        {
            get
            {
                return m_KccFilePath;
            }
            set
            {
                m_KccFilePath = value;
            }
        }
        

        /// <summary>
        /// Reads the field behind AstmGrp.
        /// </summary>
        public override Int16 GetAstmGroup()
        {
            return m_AstmGrp;
        }

        /// <summary>
        /// Writes the field behind AstmGrp with no range check.
        /// </summary>
        public override void SetAstmGroup(Int16 g)
        {
            m_AstmGrp = g;
        }
        
        /// <summary>
        /// Returns "" for a new record, or null if null was stored.
        /// </summary>
        public override string GetKccFile()
        {
            return m_KccFilePath;
        }

        /// <summary>
        /// Stores the path as given.
        /// </summary>
        public override void SetKccFile(string path)
        {
            m_KccFilePath = path;
        }

        /// <summary>
        /// Only the path is initialized; the other fields start at zero.
        /// </summary>
        public SrtProfileTubeRc()
        {
            this.m_KccFilePath = "";
        }
        
    }
    


    /// <summary>
    /// Database class for TubeRc records, built on the same pattern as the other three.
    /// </summary>
    internal class SrtDbStdTubeRc : SrtDbStdBaseNoRope
    {

        /// <summary>
        /// Tags the database with SrtProfEnum.TubeRc. Dispose(true) runs only if the assignment
        /// throws.
        /// </summary>
        public SrtDbStdTubeRc()
        {
            bool flag = false;
            try
            {
                Notes.eProfType = SrtProfEnum.TubeRc;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    this.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Must return a SrtProfileTubeRc to satisfy the cast in ConvertToProf.
        /// </summary>
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileTubeRc();
        }
        
        /// <summary>
        /// Element type kept in step with CreateNewProf and GetProfType.
        /// </summary>
        protected override void CreateNewProfContainer()
        {
            this.m_Profs = new Srt.SortableBindingList<SrtProfileTubeRc>(this.bAllowEdit.Ref);
        }
        
        /// <summary>
        /// GC.KeepAlive(this) only keeps this instance reachable until the return.
        /// </summary>
        protected override Type GetProfType()
        {
            Type result = typeof(SrtProfileTubeRc);
            GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        /// Fixed integer distinct from the other classes here.
        /// </summary>
        protected override int GetPicIdb()
        {
            return 344;
        }
        
        /// <summary>
        /// Overwrites every mapped property of To except KccFilePath. The read of Av covers bytes
        /// 184 to 187, so From must span at least 188 bytes, and a non-TubeRc target makes the cast
        /// throw.
        /// </summary>
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            SrtProfileTubeRc srtProfileTubeRc = (SrtProfileTubeRc)To;
            // The offsets below count bytes.
            byte* data = (byte*)From;
            // Example: an eyo result of 20 with CmFactor 10 gives H = 200.
            double num = Module1.eyo(*(float*)(data + 8));
            srtProfileTubeRc.H = SrtDbStdBase.CmFactor * num;
            double num2 = Module1.eyo(*(float*)(data + 12));
            srtProfileTubeRc.Bf = SrtDbStdBase.CmFactor * num2;
            double num3 = Module1.eyo(*(float*)(data + 24));
            srtProfileTubeRc.Tw = SrtDbStdBase.CmFactor * num3;
            double num4 = Module1.eyo(*(float*)(data + 28));
            srtProfileTubeRc.Tf = SrtDbStdBase.CmFactor * num4;
            double num5 = Module1.eyo(*(float*)(data + 44));
            srtProfileTubeRc.R = SrtDbStdBase.CmFactor * num5;
            double num6 = Module1.eyo(*(float*)(data + 0));
            srtProfileTubeRc.Wt = SrtDbStdBase.KNcmFactor * num6;
            double num7 = Module1.eyo(*(float*)(data + 68));
            srtProfileTubeRc.A = SrtDbStdBase.Cm2Factor * num7;
            double num8 = Module1.eyo(*(float*)(data + 72));
            // The two axes sit side by side: Ix at 72 and Iy at 76, with S/Sy at 88/92 and Zx/Zy
            // at 104/108.
            srtProfileTubeRc.Ix = SrtDbStdBase.Cm4Factor * num8;
            double num9 = Module1.eyo(*(float*)(data + 76));
            srtProfileTubeRc.Iy = SrtDbStdBase.Cm4Factor * num9;
            double num10 = Module1.eyo(*(float*)(data + 128));
            srtProfileTubeRc.J = SrtDbStdBase.Cm4Factor * num10;
            double num11 = Module1.eyo(*(float*)(data + 88));
            srtProfileTubeRc.S = SrtDbStdBase.Cm3Factor * num11;
            double num12 = Module1.eyo(*(float*)(data + 92));
            srtProfileTubeRc.Sy = SrtDbStdBase.Cm3Factor * num12;
            double num13 = Module1.eyo(*(float*)(data + 96));
            srtProfileTubeRc.Svp = SrtDbStdBase.Cm3Factor * num13;
            double num14 = Module1.eyo(*(float*)(data + 104));
            srtProfileTubeRc.Zx = SrtDbStdBase.Cm3Factor * num14;
            double num15 = Module1.eyo(*(float*)(data + 108));
            srtProfileTubeRc.Zy = SrtDbStdBase.Cm3Factor * num15;
            double num16 = Module1.eyo(*(float*)(data + 140));
            srtProfileTubeRc.Cw = SrtDbStdBase.Cm6Factor * num16;
            double num17 = Module1.eyo(*(float*)(data + 180));
            srtProfileTubeRc.Au = SrtDbStdBase.Cm2Factor * num17;
            double num18 = Module1.eyo(*(float*)(data + 184));
            srtProfileTubeRc.Av = SrtDbStdBase.Cm2Factor * num18;
            double num19 = Module1.eyo(*(float*)(data + 4));
            srtProfileTubeRc.Per = SrtDbStdBase.CmFactor * num19;
            // Copied raw, with no eyo call or factor.
            srtProfileTubeRc.AstmGrp = *(short*)(data + 148);
            // Keeps this instance reachable until the reads finish.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The inverse of ConvertToProf: same offsets, same factors.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            // Throws InvalidCastException for any other record type. Each value is divided by its
            // factor and narrowed to float. Offsets 80, 112 and 120, which only Clike maps, are
            // left unchanged.
            SrtProfileTubeRc p = (SrtProfileTubeRc)From;
            *(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 12) = (float)(p.Bf / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 24) = (float)(p.Tw / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 28) = (float)(p.Tf / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 44) = (float)(p.R / SrtDbStdBase.CmFactor);
            *(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
            *(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 72) = (float)(p.Ix / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 76) = (float)(p.Iy / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 128) = (float)(p.J / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 88) = (float)(p.S / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 92) = (float)(p.Sy / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 96) = (float)(p.Svp / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 104) = (float)(p.Zx / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 108) = (float)(p.Zy / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 140) = (float)(p.Cw / SrtDbStdBase.Cm6Factor);
            *(float*)((byte*)To + 180) = (float)(p.Au / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 184) = (float)(p.Av / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 4) = (float)(p.Per / SrtDbStdBase.CmFactor);
            *(short*)((byte*)To + 148) = p.AstmGrp;
            // Keeps this instance reachable until the writes finish.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Fixed index distinct from the other database classes here.
        /// </summary>
        protected override int GetImgListIcon()
        {
            return 10;
        }
    }



    /// <summary>
    /// Record for the Clike kind, the largest in this file. It adds WebDepth, Xo,
    /// ShearCentreOffset, Xt, Ared, Wx, Wy and L0 to the rectangular tube's set, and has a single
    /// thickness T in place of Tw and Tf.
    /// </summary>
    [Serializable()]
    internal class SrtProfileClike : SrtProfileStdBase
    {
        private double m_H;
        private double m_Bf;
        private double m_T;
        private double m_R;
        private double m_WebDepth;
        private double m_A;
        private double m_Wt;
        private double m_Xo;
        private double m_Ix;
        private double m_Iy;
        private double m_ShearCentreOffset;
        private double m_J;
        private double m_S;
        private double m_Sy;
        private double m_Svp;
        private double m_Zx;
        private double m_Zy;
        private double m_Xt;
        private double m_Cw;
        private double m_Au;
        private double m_Av;
        private double m_Per;
        /// <summary>
        /// Shared by AstmGrp and the Get/SetAstmGroup overrides.
        /// </summary>
        private Int16 m_AstmGrp;
        private double m_Ared;
        private double m_Wx;
        private double m_Wy;
        private double m_L0;
        /// <summary>
        /// Set to "" by the constructor and never carried in the block.
        /// </summary>
        private string m_KccFilePath;

        /// <summary>
        /// ViewAttribute first arguments run 1 to 28. H uses byte 8 and CmFactor.
        /// </summary>
        [Srt.ViewAttribute(1, 182), Units("Cross Section", "Dimensions")]
        public double H
        {
            get
            {
                return m_H;
            }
            set
            {
                m_H = value;
            }
        }

        /// <summary>
        /// Byte 12 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(2, 203), Units("Cross Section", "Dimensions")]
        public double Bf
        {
            get
            {
                return m_Bf;
            }
            set
            {
                m_Bf = value;
            }
        }

        /// <summary>
        /// Byte 24 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(3, 279), Units("Cross Section", "Dimensions")]
        public double T
        {
            get
            {
                return m_T;
            }
            set
            {
                m_T = value;
            }
        }

        /// <summary>
        /// Byte 44 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(4, 211), Units("Cross Section", "Dimensions")]
        public double R
        {
            get
            {
                return m_R;
            }
            set
            {
                m_R = value;
            }
        }

        /// <summary>
        /// Byte 112 with CmFactor. Its ViewAttribute carries an extra string argument, "a".
        /// </summary>
        [Srt.ViewAttribute(5, 278, "a"), Units("Cross Section", "Dimensions")]
        public double WebDepth
        {
            get
            {
                return m_WebDepth;
            }
            set
            {
                m_WebDepth = value;
            }
        }

        /// <summary>
        /// Byte 68 with Cm2Factor.
        /// </summary>
        [Srt.ViewAttribute(6, 217), Units("Cross Section", "Properties2")]
        public double A
        {
            get
            {
                return m_A;
            }
            set
            {
                m_A = value;
            }
        }

        /// <summary>
        /// Byte 0 with KNcmFactor.
        /// </summary>
        [Srt.ViewAttribute(7, 200), Units("Cross Section", "LinearWt")]
        public double Wt
        {
            get
            {
                return m_Wt;
            }
            set
            {
                m_Wt = value;
            }
        }

        /// <summary>
        /// Byte 80 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(8, 262), Units("Cross Section", "Properties1")]
        public double Xo
        {
            get
            {
                return m_Xo;
            }
            set
            {
                m_Xo = value;
            }
        }

        /// <summary>
        /// Byte 72 with Cm4Factor.
        /// </summary>
        [Srt.ViewAttribute(9, 218), Units("Cross Section", "Properties4")]
        public double Ix
        {
            get
            {
                return m_Ix;
            }
            set
            {
                m_Ix = value;
            }
        }

        /// <summary>
        /// Byte 76 with Cm4Factor.
        /// </summary>
        [Srt.ViewAttribute(10, 219), Units("Cross Section", "Properties4")]
        public double Iy
        {
            get
            {
                return m_Iy;
            }
            set
            {
                m_Iy = value;
            }
        }

        /// <summary>
        /// Byte 120 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(11, 263), Units("Cross Section", "Properties1")]
        public double ShearCentreOffset
        {
            get
            {
                return m_ShearCentreOffset;
            }
            set
            {
                m_ShearCentreOffset = value;
            }
        }

        /// <summary>
        /// Byte 128 with Cm4Factor.
        /// </summary>
        [Srt.ViewAttribute(12, 256), Units("Cross Section", "Properties4")]
        public double J
        {
            get
            {
                return m_J;
            }
            set
            {
                m_J = value;
            }
        }

        /// <summary>
        /// Byte 88 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(13, 222), Units("Cross Section", "Properties3")]
        public double S
        {
            get
            {
                return m_S;
            }
            set
            {
                m_S = value;
            }
        }

        /// <summary>
        /// Byte 92 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(14, 223), Units("Cross Section", "Properties3")]
        public double Sy
        {
            get
            {
                return m_Sy;
            }
            set
            {
                m_Sy = value;
            }
        }

        /// <summary>
        /// Byte 96 with Cm3Factor, with the extra "Sf" argument.
        /// </summary>
        [Srt.ViewAttribute(15, 224, "Sf"), Units("Cross Section", "Properties3")]
        public double Svp
        {
            get
            {
                return m_Svp;
            }
            set
            {
                m_Svp = value;
            }
        }

        /// <summary>
        /// Byte 104 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(16, 226), Units("Cross Section", "Properties3")]
        public double Zx
        {
            get
            {
                return m_Zx;
            }
            set
            {
                m_Zx = value;
            }
        }

        /// <summary>
        /// Byte 108 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(17, 227), Units("Cross Section", "Properties3")]
        public double Zy
        {
            get
            {
                return m_Zy;
            }
            set
            {
                m_Zy = value;
            }
        }

        /// <summary>
        /// Byte 132 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(18, 318), Units("Cross Section", "Properties1")]
        public double Xt
        {
            get
            {
                return m_Xt;
            }
            set
            {
                m_Xt = value;
            }
        }

        /// <summary>
        /// Byte 140 with Cm6Factor.
        /// </summary>
        [Srt.ViewAttribute(19, 257), Units("Cross Section", "Properties6")]
        public double Cw
        {
            get
            {
                return m_Cw;
            }
            set
            {
                m_Cw = value;
            }
        }

        /// <summary>
        /// Byte 180 with Cm2Factor.
        /// </summary>
        [Srt.ViewAttribute(20, 316), Units("Cross Section", "Properties2")]
        public double Au
        {
            get
            {
                return m_Au;
            }
            set
            {
                m_Au = value;
            }
        }

        /// <summary>
        /// Byte 184 with Cm2Factor.
        /// </summary>
        [Srt.ViewAttribute(21, 317), Units("Cross Section", "Properties2")]
        public double Av
        {
            get
            {
                return m_Av;
            }
            set
            {
                m_Av = value;
            }
        }

        /// <summary>
        /// Byte 4 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(22, 0, 258), Units("Cross Section", "Properties1")]
        public double Per
        {
            get
            {
                return m_Per;
            }
            set
            {
                m_Per = value;
            }
        }

        /// <summary>
        /// A raw short at byte 148.
        /// </summary>
        [Srt.ViewAttribute(23, 259, 260)]
        public Int16 AstmGrp
        {
            get
            {
                return m_AstmGrp;
            }
            set
            {
                m_AstmGrp = value;
            }
        }

        /// <summary>
        /// Byte 152 with Cm2Factor. Ared, Wx, Wy and L0 occupy consecutive slots 152, 156, 160 and
        /// 164.
        /// </summary>
        [Srt.ViewAttribute(24, 304), Units("Cross Section", "Properties2")]
        public double Ared
        {
            get
            {
                return m_Ared;
            }
            set
            {
                m_Ared = value;
            }
        }

        /// <summary>
        /// Byte 156 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(25, 305), Units("Cross Section", "Properties3")]
        public double Wx
        {
            get
            {
                return m_Wx;
            }
            set
            {
                m_Wx = value;
            }
        }

        /// <summary>
        /// Byte 160 with Cm3Factor.
        /// </summary>
        [Srt.ViewAttribute(26, 306), Units("Cross Section", "Properties3")]
        public double Wy
        {
            get
            {
                return m_Wy;
            }
            set
            {
                m_Wy = value;
            }
        }

        /// <summary>
        /// Byte 164 with CmFactor.
        /// </summary>
        [Srt.ViewAttribute(27, 307), Units("Cross Section", "Properties1")]
        public double L0
        {
            get
            {
                return m_L0;
            }
            set
            {
                m_L0 = value;
            }
        }

        /// <summary>
        /// Not mapped to the block.
        /// </summary>
        [Srt.ViewAttribute(28, 425, 426)]
        public string KccFilePath
        {
            get
            {
                return m_KccFilePath;
            }
            set
            {
                m_KccFilePath = value;
            }
        }
        

        /// <summary>
        /// Reads the field behind AstmGrp.
        /// </summary>
        public override Int16 GetAstmGroup()
        {
            return m_AstmGrp;
        }

        /// <summary>
        /// Writes the field behind AstmGrp with no range check.
        /// </summary>
        public override void SetAstmGroup(Int16 g)
        {
            m_AstmGrp = g;
        }
        
        /// <summary>
        /// Returns "" for a new record, or null if null was stored.
        /// </summary>
        public override string GetKccFile()
        {
            return m_KccFilePath;
        }

        /// <summary>
        /// Stores the path as given.
        /// </summary>
        public override void SetKccFile(string path)
        {
            m_KccFilePath = path;
        }

        /// <summary>
        /// Only the path is initialized; every double and AstmGrp start at zero.
        /// </summary>
        public SrtProfileClike()
        {
            this.m_KccFilePath = "";
        }
        
    }
    


    /// <summary>
    /// Database class for Clike records. It maps the most slots of the four classes.
    /// </summary>
    internal class SrtDbStdClike : SrtDbStdBaseNoRope
    {
        
        /// <summary>
        /// Tags the database with SrtProfEnum.Clike. Dispose(true) runs only if the assignment
        /// throws.
        /// </summary>
        public SrtDbStdClike()
        {
            bool flag = false;
            try
            {
                Notes.eProfType = SrtProfEnum.Clike;
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    this.Dispose(true);
                }
            }
        }
        
        /// <summary>
        /// Must return a SrtProfileClike to satisfy the cast in ConvertToProf.
        /// </summary>
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileClike();
        }
        
        /// <summary>
        /// Element type kept in step with CreateNewProf and GetProfType.
        /// </summary>
        protected override void CreateNewProfContainer()
        {
            this.m_Profs = new Srt.SortableBindingList<SrtProfileClike>(this.bAllowEdit.Ref);
        }
        
        /// <summary>
        /// GC.KeepAlive(this) only keeps this instance reachable until the return.
        /// </summary>
        protected override Type GetProfType()
        {
            Type result = typeof(SrtProfileClike);
            GC.KeepAlive(this);
            return result;
        }
        
        /// <summary>
        /// Fixed integer distinct from the other classes here.
        /// </summary>
        protected override int GetPicIdb()
        {
            return 345;
        }
        
        /// <summary>
        /// Overwrites every mapped property of To except KccFilePath. The reads do not follow
        /// property order, but each one is independent, so the order has no effect. The highest
        /// read covers bytes 184 to 187, so the block must span at least 188 bytes.
        /// </summary>
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            SrtProfileClike srtProfileClike = (SrtProfileClike)To;
            // The offsets below count bytes.
            byte* data = (byte*)From;
            // Example: an eyo result of 20 with CmFactor 10 gives H = 200, and ConvertFromProf
            // stores 20 back at byte 8.
            double num = Module1.eyo(*(float*)(data + 8));
            srtProfileClike.H = SrtDbStdBase.CmFactor * num;
            double num2 = Module1.eyo(*(float*)(data + 12));
            srtProfileClike.Bf = SrtDbStdBase.CmFactor * num2;
            double num3 = Module1.eyo(*(float*)(data + 24));
            srtProfileClike.T = SrtDbStdBase.CmFactor * num3;
            double num4 = Module1.eyo(*(float*)(data + 44));
            srtProfileClike.R = SrtDbStdBase.CmFactor * num4;
            double num5 = Module1.eyo(*(float*)(data + 112));
            srtProfileClike.WebDepth = SrtDbStdBase.CmFactor * num5;
            double num6 = Module1.eyo(*(float*)(data + 0));
            srtProfileClike.Wt = SrtDbStdBase.KNcmFactor * num6;
            double num7 = Module1.eyo(*(float*)(data + 68));
            srtProfileClike.A = SrtDbStdBase.Cm2Factor * num7;
            double num8 = Module1.eyo(*(float*)(data + 72));
            srtProfileClike.Ix = SrtDbStdBase.Cm4Factor * num8;
            double num9 = Module1.eyo(*(float*)(data + 76));
            srtProfileClike.Iy = SrtDbStdBase.Cm4Factor * num9;
            double num10 = Module1.eyo(*(float*)(data + 128));
            srtProfileClike.J = SrtDbStdBase.Cm4Factor * num10;
            double num11 = Module1.eyo(*(float*)(data + 88));
            srtProfileClike.S = SrtDbStdBase.Cm3Factor * num11;
            double num12 = Module1.eyo(*(float*)(data + 92));
            srtProfileClike.Sy = SrtDbStdBase.Cm3Factor * num12;
            double num13 = Module1.eyo(*(float*)(data + 96));
            srtProfileClike.Svp = SrtDbStdBase.Cm3Factor * num13;
            double num14 = Module1.eyo(*(float*)(data + 104));
            srtProfileClike.Zx = SrtDbStdBase.Cm3Factor * num14;
            double num15 = Module1.eyo(*(float*)(data + 108));
            srtProfileClike.Zy = SrtDbStdBase.Cm3Factor * num15;
            double num16 = Module1.eyo(*(float*)(data + 132));
            srtProfileClike.Xt = SrtDbStdBase.CmFactor * num16;
            double num17 = Module1.eyo(*(float*)(data + 140));
            srtProfileClike.Cw = SrtDbStdBase.Cm6Factor * num17;
            double num18 = Module1.eyo(*(float*)(data + 4));
            srtProfileClike.Per = SrtDbStdBase.CmFactor * num18;
            double num19 = Module1.eyo(*(float*)(data + 80));
            srtProfileClike.Xo = SrtDbStdBase.CmFactor * num19;
            double num20 = Module1.eyo(*(float*)(data + 120));
            srtProfileClike.ShearCentreOffset = SrtDbStdBase.CmFactor * num20;
            // Copied raw, with no eyo call or factor.
            srtProfileClike.AstmGrp = *(short*)(data + 148);
            double num21 = Module1.eyo(*(float*)(data + 152));
            srtProfileClike.Ared = SrtDbStdBase.Cm2Factor * num21;
            double num22 = Module1.eyo(*(float*)(data + 156));
            srtProfileClike.Wx = SrtDbStdBase.Cm3Factor * num22;
            double num23 = Module1.eyo(*(float*)(data + 160));
            srtProfileClike.Wy = SrtDbStdBase.Cm3Factor * num23;
            double num24 = Module1.eyo(*(float*)(data + 164));
            srtProfileClike.L0 = SrtDbStdBase.CmFactor * num24;
            double num25 = Module1.eyo(*(float*)(data + 180));
            srtProfileClike.Au = SrtDbStdBase.Cm2Factor * num25;
            double num26 = Module1.eyo(*(float*)(data + 184));
            srtProfileClike.Av = SrtDbStdBase.Cm2Factor * num26;
            // Keeps this instance reachable until the reads finish.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The inverse of ConvertToProf: same offsets, same factors.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            // Throws InvalidCastException for any other record type. Each value is divided by its
            // factor and narrowed to float, losing digits past about seven. Byte 28, which only
            // TubeRc maps, is left unchanged.
            SrtProfileClike p = (SrtProfileClike)From;
            *(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 12) = (float)(p.Bf / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 24) = (float)(p.T / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 44) = (float)(p.R / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 112) = (float)(p.WebDepth / SrtDbStdBase.CmFactor);
            *(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
            *(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 72) = (float)(p.Ix / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 76) = (float)(p.Iy / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 128) = (float)(p.J / SrtDbStdBase.Cm4Factor);
            *(float*)((byte*)To + 88) = (float)(p.S / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 92) = (float)(p.Sy / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 96) = (float)(p.Svp / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 104) = (float)(p.Zx / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 108) = (float)(p.Zy / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 132) = (float)(p.Xt / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 140) = (float)(p.Cw / SrtDbStdBase.Cm6Factor);
            *(float*)((byte*)To + 4) = (float)(p.Per / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 80) = (float)(p.Xo / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 120) = (float)(p.ShearCentreOffset / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 152) = (float)(p.Ared / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 156) = (float)(p.Wx / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 160) = (float)(p.Wy / SrtDbStdBase.Cm3Factor);
            *(float*)((byte*)To + 164) = (float)(p.L0 / SrtDbStdBase.CmFactor);
            *(float*)((byte*)To + 180) = (float)(p.Au / SrtDbStdBase.Cm2Factor);
            *(float*)((byte*)To + 184) = (float)(p.Av / SrtDbStdBase.Cm2Factor);
            *(short*)((byte*)To + 148) = p.AstmGrp;
            // Keeps this instance reachable until the writes finish.
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Fixed index distinct from the other database classes here.
        /// </summary>
        protected override int GetImgListIcon()
        {
            return 12;
        }
    }
}
