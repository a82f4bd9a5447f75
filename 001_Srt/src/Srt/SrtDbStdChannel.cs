using System;

namespace Srt
{
    class SrtDbStdChannel : SrtDbStdBaseNoRope
    {
        public SrtDbStdChannel()
            : base()
        {
            // If setting the sign or the profile type throws, base.Dispose runs before the
            // exception is rethrown, so the partly built database is disposed rather than
            // abandoned.
            try
            {
                RegistrySign = "Steel TMZ2 .Sv3";
                Notes.eProfType = SrtProfEnum.C;
            }
            catch
            {
                base.Dispose();
                throw;
            }
        }
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileChannel();
        }
        /// <summary>
        /// The element type agrees with CreateNewProf and GetProfType, which all use
        /// SrtProfileChannel.
        /// </summary>
        protected override void CreateNewProfContainer()
        {
            this.m_Profs = new SortableBindingList<SrtProfileChannel>(bAllowEdit.Ref);
        }
        protected override Type GetProfType()
        {
            var result = typeof(SrtProfileChannel);
            GC.KeepAlive(this);
            return result;
        }
        protected override Int32 GetPicIdb()
        {
            return 337;
        }

        /// <summary>
        /// Each factor follows the Units group on the target property. Dimensions and Properties1
        /// use CmFactor, Properties2 uses Cm2Factor, Properties3 Cm3Factor, Properties4 Cm4Factor,
        /// Properties6 Cm6Factor and LinearWt KNcmFactor. To must be an SrtProfileChannel, or the
        /// cast throws.
        /// </summary>
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            SrtProfileChannel TProf = (SrtProfileChannel)To;

            // Slot numbers do not follow property order. For example, if CmFactor were 10, a
            // stored 2.5 in slot 2 would give H = 25.
            var tmp = Module1.ToDouble(From->Float[2]);
            TProf.H = SrtDbStdBase.CmFactor * tmp;

            var tmp2 = Module1.ToDouble(From->Float[3]);
            TProf.Bf = SrtDbStdBase.CmFactor * tmp2;
            var tmp3 = Module1.ToDouble(From->Float[6]);
            TProf.Tw = SrtDbStdBase.CmFactor * tmp3;
            var tmp4 = Module1.ToDouble(From->Float[7]);
            TProf.Tf = SrtDbStdBase.CmFactor * tmp4;
            var tmp5 = Module1.ToDouble(From->Float[11]);
            TProf.R = SrtDbStdBase.CmFactor * tmp5;
            var tmp6 = Module1.ToDouble(From->Float[12]);
            TProf.Rbf = SrtDbStdBase.CmFactor * tmp6;
            var tmp7 = Module1.ToDouble(From->Float[0]);
            TProf.Wt = SrtDbStdBase.KNcmFactor * tmp7;
            var tmp8 = Module1.ToDouble(From->Float[17]);
            TProf.A = SrtDbStdBase.Cm2Factor * tmp8;
            var tmp9 = Module1.ToDouble(From->Float[18]);
            TProf.Ix = SrtDbStdBase.Cm4Factor * tmp9;
            var tmp10 = Module1.ToDouble(From->Float[19]);
            TProf.Iy = SrtDbStdBase.Cm4Factor * tmp10;
            var tmp11 = Module1.ToDouble(From->Float[32]);
            TProf.J = SrtDbStdBase.Cm4Factor * tmp11;
            var tmp12 = Module1.ToDouble(From->Float[22]);
            TProf.S = SrtDbStdBase.Cm3Factor * tmp12;
            var tmp13 = Module1.ToDouble(From->Float[23]);
            TProf.Sy = SrtDbStdBase.Cm3Factor * tmp13;
            var tmp14 = Module1.ToDouble(From->Float[24]);
            TProf.Svp = SrtDbStdBase.Cm3Factor * tmp14;
            var tmp15 = Module1.ToDouble(From->Float[26]);
            TProf.Zx = SrtDbStdBase.Cm3Factor * tmp15;
            var tmp16 = Module1.ToDouble(From->Float[27]);
            TProf.Zy = SrtDbStdBase.Cm3Factor * tmp16;
            var tmp17 = Module1.ToDouble(From->Float[35]);
            TProf.Cw = SrtDbStdBase.Cm6Factor * tmp17;
            var tmp18 = Module1.ToDouble(From->Float[1]);
            TProf.Per = SrtDbStdBase.CmFactor * tmp18;
            var tmp19 = Module1.ToDouble(From->Float[20]);
            // Xo, ShearCenterOffset, Ared, Wx, Wy, L0 and Xt use slots 20, 30, 38 to 41 and 33,
            // which the I-beam converter does not read.
            TProf.Xo = SrtDbStdBase.CmFactor * tmp19;
            var tmp20 = Module1.ToDouble(From->Float[30]);
            TProf.ShearCenterOffset = SrtDbStdBase.CmFactor * tmp20;
            // AstmGrp is its own field of the record rather than a Float slot, and it is copied
            // without conversion.
            TProf.AstmGrp = From->AstmGrp;
            var tmp21 = Module1.ToDouble(From->Float[38]);
            TProf.Ared = SrtDbStdBase.Cm2Factor * tmp21;
            var tmp22 = Module1.ToDouble(From->Float[39]);
            TProf.Wx = SrtDbStdBase.Cm3Factor * tmp22;
            var tmp23 = Module1.ToDouble(From->Float[40]);
            TProf.Wy = SrtDbStdBase.Cm3Factor * tmp23;
            var tmp24 = Module1.ToDouble(From->Float[41]);
            TProf.L0 = SrtDbStdBase.CmFactor * tmp24;
            // Slope has no Units attribute and is read without any factor.
            TProf.Slope = Module1.ToDouble(From->Float[42]);
            var tmp25 = Module1.ToDouble(From->Float[45]);
            TProf.Au = SrtDbStdBase.Cm2Factor * tmp25;
            var tmp26 = Module1.ToDouble(From->Float[46]);
            TProf.Av = SrtDbStdBase.Cm2Factor * tmp26;
            var tmp27 = Module1.ToDouble(From->Float[33]);
            TProf.Xt = SrtDbStdBase.CmFactor * tmp27;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Writes a channel into a record: the inverse of ConvertToProf, same slots, same factors.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            SrtProfileChannel TProf = (SrtProfileChannel)From;
            // Division undoes the multiplication on read, so with CmFactor 10 an H of 25 writes
            // 2.5f back to slot 2. The float narrowing means that with a factor of 1, a value of
            // 0.1 would read back as 0.100000001490116.
            To->Float[2] = (float)(TProf.H / SrtDbStdBase.CmFactor);
            To->Float[3] = (float)(TProf.Bf / SrtDbStdBase.CmFactor);
            To->Float[6] = (float)(TProf.Tw / SrtDbStdBase.CmFactor);
            To->Float[7] = (float)(TProf.Tf / SrtDbStdBase.CmFactor);
            To->Float[11] = (float)(TProf.R / SrtDbStdBase.CmFactor);
            To->Float[12] = (float)(TProf.Rbf / SrtDbStdBase.CmFactor);
            To->Float[0] = (float)(TProf.Wt / SrtDbStdBase.KNcmFactor);
            To->Float[17] = (float)(TProf.A / SrtDbStdBase.Cm2Factor);
            To->Float[18] = (float)(TProf.Ix / SrtDbStdBase.Cm4Factor);
            To->Float[19] = (float)(TProf.Iy / SrtDbStdBase.Cm4Factor);
            To->Float[32] = (float)(TProf.J / SrtDbStdBase.Cm4Factor);
            To->Float[22] = (float)(TProf.S / SrtDbStdBase.Cm3Factor);
            To->Float[23] = (float)(TProf.Sy / SrtDbStdBase.Cm3Factor);
            To->Float[24] = (float)(TProf.Svp / SrtDbStdBase.Cm3Factor);
            To->Float[26] = (float)(TProf.Zx / SrtDbStdBase.Cm3Factor);
            To->Float[27] = (float)(TProf.Zy / SrtDbStdBase.Cm3Factor);
            To->Float[35] = (float)(TProf.Cw / SrtDbStdBase.Cm6Factor);
            To->Float[1] = (float)(TProf.Per / SrtDbStdBase.CmFactor);
            To->Float[20] = (float)(TProf.Xo / SrtDbStdBase.CmFactor);
            To->Float[30] = (float)(TProf.ShearCenterOffset / SrtDbStdBase.CmFactor);
            To->AstmGrp = TProf.AstmGrp;
            To->Float[38] = (float)(TProf.Ared / SrtDbStdBase.Cm2Factor);
            To->Float[39] = (float)(TProf.Wx / SrtDbStdBase.Cm3Factor);
            To->Float[40] = (float)(TProf.Wy / SrtDbStdBase.Cm3Factor);
            To->Float[41] = (float)(TProf.L0 / SrtDbStdBase.CmFactor);
            // Slope is written without a factor, matching how it is read.
            To->Float[42] = (float)TProf.Slope;
            To->Float[45] = (float)(TProf.Au / SrtDbStdBase.Cm2Factor);
            To->Float[46] = (float)(TProf.Av / SrtDbStdBase.Cm2Factor);
            To->Float[33] = (float)(TProf.Xt / SrtDbStdBase.CmFactor);
            // Only the 28 Float slots and the AstmGrp field named above are written. Any other
            // slot in To keeps whatever it held.
            GC.KeepAlive(this);
        }

        protected override Int32 GetImgListIcon()
        {
            return 4;
        }
    } // class SrtDbStdChannel
} // namespace Srt
