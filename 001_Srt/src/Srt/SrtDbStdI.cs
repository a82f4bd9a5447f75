using System;

namespace Srt
{
    /// <summary>
    /// Database of standard I-beams.
    /// </summary>
    class SrtDbStdI : SrtDbStdBaseNoRope
    {
        public SrtDbStdI()
            : base()
        {
            try
            {
                // Key under which this database is recorded; it differs per section database.
                RegistrySign = "Steel TMZ2 .Ts3";
                Notes.eProfType = SrtProfEnum.I;
            }
            catch
            {
                // If setup throws after the base constructor finished, the base resources are
                // released before the exception leaves, since the caller never gets an object to
                // dispose.
                base.Dispose();
                throw;
            }
        }
        protected override SrtProfileStdBase CreateNewProf()
        {
            return new SrtProfileI();
        }
        protected override void CreateNewProfContainer()
        {
            // Element type must match GetProfType and CreateNewProf.
            this.m_Profs = new SortableBindingList<SrtProfileI>(bAllowEdit.Ref);
        }
        protected override Type GetProfType()
        {
            var result = typeof(SrtProfileI);
            GC.KeepAlive(this);
            return result;
        }
        /// <summary>
        /// Picture resource id for this section shape.
        /// </summary>
        protected override Int32 GetPicIdb()
        {
            return 335;
        }

        /// <summary>
        /// Fills an I-beam from a stored record; each slot is a float in centimetre units scaled by
        /// the factor for its power: Cm for lengths, Cm2 for areas, Cm3 for moduli, Cm4 for
        /// inertias, Cm6 for Cw.
        /// </summary>
        protected override unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
        {
            SrtProfileI TProf = (SrtProfileI)To;
            var tmp = Srt.Module1.ToDouble(From->Float[2]);
            TProf.H = SrtDbStdBase.CmFactor * tmp;

            var tmp2 = Srt.Module1.ToDouble(From->Float[3]);
            TProf.Bf = SrtDbStdBase.CmFactor * tmp2;
            var tmp3 = Srt.Module1.ToDouble(From->Float[6]);
            TProf.Tw = SrtDbStdBase.CmFactor * tmp3;
            var tmp4 = Srt.Module1.ToDouble(From->Float[7]);
            TProf.Tf = SrtDbStdBase.CmFactor * tmp4;
            var tmp5 = Srt.Module1.ToDouble(From->Float[11]);
            TProf.R = SrtDbStdBase.CmFactor * tmp5;
            var tmp6 = Srt.Module1.ToDouble(From->Float[12]);
            TProf.Rbf = SrtDbStdBase.CmFactor * tmp6;
            // main properties
            var tmp7 = Srt.Module1.ToDouble(From->Float[0]);
            // Weight per length uses KNcmFactor, not a length factor.
            TProf.Wt = SrtDbStdBase.KNcmFactor * tmp7;
            var tmp8 = Srt.Module1.ToDouble(From->Float[17]);
            TProf.A = SrtDbStdBase.Cm2Factor * tmp8;
            var tmp9 = Srt.Module1.ToDouble(From->Float[18]);
            TProf.Ix = SrtDbStdBase.Cm4Factor * tmp9;
            var tmp10 = Srt.Module1.ToDouble(From->Float[19]);
            TProf.Iy = SrtDbStdBase.Cm4Factor * tmp10;
            // Slot 32 feeds J; slots are not in property order, so check the slot index when
            // adding a property.
            var tmp11 = Srt.Module1.ToDouble(From->Float[32]);
            TProf.J = SrtDbStdBase.Cm4Factor * tmp11;
            var tmp12 = Srt.Module1.ToDouble(From->Float[22]);
            TProf.S = SrtDbStdBase.Cm3Factor * tmp12;
            var tmp13 = Srt.Module1.ToDouble(From->Float[23]);
            TProf.Sy = SrtDbStdBase.Cm3Factor * tmp13;
            var tmp14 = Srt.Module1.ToDouble(From->Float[24]);
            TProf.Svp = SrtDbStdBase.Cm3Factor * tmp14;
            var tmp15 = Srt.Module1.ToDouble(From->Float[26]);
            TProf.Zx = SrtDbStdBase.Cm3Factor * tmp15;
            var tmp16 = Srt.Module1.ToDouble(From->Float[27]);
            TProf.Zy = SrtDbStdBase.Cm3Factor * tmp16;
            var tmp17 = Srt.Module1.ToDouble(From->Float[35]);
            TProf.Cw = SrtDbStdBase.Cm6Factor * tmp17;
            var tmp18 = Srt.Module1.ToDouble(From->Float[45]);
            TProf.Au = SrtDbStdBase.Cm2Factor * tmp18;
            var tmp19 = Srt.Module1.ToDouble(From->Float[46]);
            TProf.Av = SrtDbStdBase.Cm2Factor * tmp19;
            var tmp20 = Srt.Module1.ToDouble(From->Float[1]);
            TProf.Per = SrtDbStdBase.CmFactor * tmp20;
            // Slope is copied without a unit factor.
            TProf.Slope = Srt.Module1.ToDouble(From->Float[42]);
            TProf.AstmGrp = From->AstmGrp;

            GC.KeepAlive(this);
        }
        /// <summary>
        /// Icon index in the shared image list.
        /// </summary>
        protected override Int32 GetImgListIcon()
        {
            return 3;
        }
    } // class SrtDbStdI
} // namespace Srt
