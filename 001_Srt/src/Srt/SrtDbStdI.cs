/*
 * Adapts the standard non-rope steel database to SrtProfileI rows in the same way as the channel
 * database. The constructor records the registry sign and profile type, and rows are kept in a
 * sortable binding list. ConvertToProf and ConvertFromProf move values between those rows and the
 * Float slots of a native SrtProfData3 record. Reading widens each float and multiplies by a unit
 * factor, and writing divides by that factor and narrows back to float, so the two methods must
 * stay paired slot for slot.
 */
using System;

namespace Srt
{
    class SrtDbStdI : SrtDbStdBaseNoRope
    {
        public SrtDbStdI()
            : base()
        {
            // If setting the sign or the profile type throws, base.Dispose runs before the
            // exception is rethrown, so the partly built database is disposed.
            try
            {
                RegistrySign = "Steel TMZ2 .Ts3";
                Notes.eProfType = SrtProfEnum.I;
            }
            catch
            {
                base.Dispose();
                throw;
            }
        }
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileI();
        }
        /// <summary>
        /// The element type agrees with CreateNewProf and GetProfType, which all use SrtProfileI.
        /// </summary>
        protected override void CreateNewProfContainer()
        {
            this.m_Profs = new SortableBindingList<SrtProfileI>(bAllowEdit.Ref);
        }
        protected override Type GetProfType()
        {
            var result = typeof(SrtProfileI);
            GC.KeepAlive(this);
            return result;
        }
        protected override Int32 GetPicIdb()
        {
            return 335;
        }

        /// <summary>
        /// Factors follow each property's Units group, exactly as in the channel converter:
        /// CmFactor for lengths in Dimensions and Properties1, Cm2Factor to Cm6Factor for
        /// Properties2 to Properties6, and KNcmFactor for Wt. To must be an SrtProfileI, or the
        /// cast throws.
        /// </summary>
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            SrtProfileI TProf = (SrtProfileI)To;
            // If CmFactor were 10, a stored 30.0 in slot 2 would give H = 300.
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
            // main properties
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
            // Au and Av use slots 45 and 46, the same slots the channel converter uses for them.
            var tmp18 = Module1.ToDouble(From->Float[45]);
            TProf.Au = SrtDbStdBase.Cm2Factor * tmp18;
            var tmp19 = Module1.ToDouble(From->Float[46]);
            TProf.Av = SrtDbStdBase.Cm2Factor * tmp19;
            var tmp20 = Module1.ToDouble(From->Float[1]);
            TProf.Per = SrtDbStdBase.CmFactor * tmp20;
            // Slope is unscaled, and AstmGrp comes straight from the record's own field rather
            // than a Float slot.
            TProf.Slope = Module1.ToDouble(From->Float[42]);
            TProf.AstmGrp = From->AstmGrp;

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Writes an I-beam into a record: the inverse of ConvertToProf, same slots, same factors.
        /// </summary>
        protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
        {
            // Divides by the factor each property was multiplied by on read. Narrowing to float
            // means a round trip keeps values only to single precision.
            SrtProfileI TProf = (SrtProfileI)From;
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
            To->Float[45] = (float)(TProf.Au / SrtDbStdBase.Cm2Factor);
            To->Float[46] = (float)(TProf.Av / SrtDbStdBase.Cm2Factor);
            To->Float[1] = (float)(TProf.Per / SrtDbStdBase.CmFactor);
            To->Float[42] = (float)TProf.Slope;
            To->AstmGrp = TProf.AstmGrp;

            // Only 21 Float slots and AstmGrp are written. The channel-only slots, and any others
            // in To, keep whatever they held.
            GC.KeepAlive(this);
        }
        protected override Int32 GetImgListIcon()
        {
            return 3;
        }
    } // class SrtDbStdI
} // namespace Srt
