/*
 * Plugs the Leq profile kind into the shared standard-profile table base. The constructor records
 * the Leq type in Notes, and the overrides supply the profile object, a sortable bindable
 * container, the profile Type and fixed picture and icon indices. ConvertToProf reads each field
 * of a raw SrtProfData3 record through eyo, scales it by a per-quantity factor from SrtDbStdBase
 * and stores it on an SrtProfileLeq. ConvertFromProf divides by the same factors and narrows each
 * value to float, so a round trip can lose precision.
 */
using System;
using static Module1;

namespace Srt
{
	// table of Leq (Equal Leg) profiles
	internal class SrtDbStdLeq : SrtDbStdBaseNoRope
	{
		// constructor
		public SrtDbStdLeq()
		{
			// Set at construction, so the profile type in Notes is already fixed before the base
			// class uses it.
			Notes.eProfType = SrtProfEnum.Leq; 
		}

		// overridable to create a new profile
		protected override SrtProfileStdBase CreateNewProf() { return new SrtProfileLeq(); }

		// overridable to create a new profile container
		protected override void CreateNewProfContainer()
		{
			// Whether rows can be edited comes from bAllowEdit.Ref as read when the container is
			// created.
			m_Profs = (SortableBindingList<SrtProfileLeq>) new SortableBindingList<SrtProfileLeq>( bAllowEdit.Ref );
		}

		// overridable to return the profile type
		protected override Type GetProfType() { return typeof(SrtProfileLeq); }
		protected override int  GetPicIdb()	{ return 338; }

		// overridable to convert between data structure and dialog/ptofile types
		protected override unsafe void ConvertToProf(SrtProfData3 *From, SrtProfileStdBase To)
		{
			// Throws InvalidCastException if the base hands over any profile other than
			// SrtProfileLeq.
			SrtProfileLeq s = (SrtProfileLeq)To;
			double F;

			// Each step reads one raw field, passes it through eyo and multiplies by the factor
			// for its dimension: CmFactor for lengths, Cm2Factor for areas, Cm3Factor for moduli,
			// Cm4Factor for inertias and J, Cm6Factor for ww and KNcmFactor for wt.
			F = eyo(ProfData(From)->bf);  s.Bf  = SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->tf);  s.Tf = SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->rm);  s.R = SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->rb);  s.Rbf = SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->wt);  s.Wt = SrtDbStdBase.KNcmFactor*F;
			F = eyo(ProfData(From)->a);   s.A = SrtDbStdBase.Cm2Factor*F;
			F = eyo(ProfData(From)->ix);  s.MomentOfInertia  = SrtDbStdBase.Cm4Factor*F;
			F = eyo(ProfData(From)->iv);  s.Iv = SrtDbStdBase.Cm4Factor*F;
			F = eyo(ProfData(From)->j);   s.J  = SrtDbStdBase.Cm4Factor*F;	
			F = eyo(ProfData(From)->sx);  s.S  = SrtDbStdBase.Cm3Factor*F;
			F = eyo(ProfData(From)->zx);  s.Snp= SrtDbStdBase.Cm3Factor*F;
			F = eyo(ProfData(From)->zy);  s.Z  = SrtDbStdBase.Cm3Factor*F;
			F = eyo(ProfData(From)->ht);  s.Per= SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->x1);  s.Zo= SrtDbStdBase.CmFactor*F;
			// ig is copied with only a cast to short, with no eyo call and no scaling.
			s.AstmGrp = (short)ProfData(From)->ig;
			F = eyo(ProfData(From)->x2);  s.Xt= SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->ww);  s.Cw= SrtDbStdBase.Cm6Factor *F;
			// The two raw fields are added before eyo and scaling, so x3 holds only the part
			// beyond x1: for example, x1 = 1.2 and x3 = 0.8 give eyo(2.0) × CmFactor.
			F = eyo(ProfData(From)->x1+ProfData(From)->x3);  s.ShearCenterDistance= SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->de);  s.Au= SrtDbStdBase.Cm2Factor*F;
			F = eyo(ProfData(From)->dt);  s.Av= SrtDbStdBase.Cm2Factor*F;
		}

		// inverse of ConvertToProf: same fields, same factors; x3 takes what the shear centre
		// distance adds to x1
		protected override unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3 *To)
		{
			SrtProfileLeq s = (SrtProfileLeq)From;

			// On write, values only go through division and a float cast, without the eyo call
			// used on read.
			ProfData(To)->bf = (float)(s.Bf/SrtDbStdBase.CmFactor);
			ProfData(To)->tf = (float)(s.Tf/SrtDbStdBase.CmFactor);
			ProfData(To)->rm = (float)(s.R/SrtDbStdBase.CmFactor);
			ProfData(To)->rb = (float)(s.Rbf/SrtDbStdBase.CmFactor);
			ProfData(To)->wt = (float)(s.Wt/SrtDbStdBase.KNcmFactor);
			ProfData(To)->a  = (float)(s.A/SrtDbStdBase.Cm2Factor);
			ProfData(To)->ix = (float)(s.MomentOfInertia/SrtDbStdBase.Cm4Factor);
			ProfData(To)->iv = (float)(s.Iv/SrtDbStdBase.Cm4Factor);
			ProfData(To)->j  = (float)(s.J/SrtDbStdBase.Cm4Factor);
			ProfData(To)->sx = (float)(s.S/SrtDbStdBase.Cm3Factor);
			ProfData(To)->zx = (float)(s.Snp/SrtDbStdBase.Cm3Factor);
			ProfData(To)->zy = (float)(s.Z/SrtDbStdBase.Cm3Factor);
			ProfData(To)->ht = (float)(s.Per/SrtDbStdBase.CmFactor);
			ProfData(To)->x1 = (float)(s.Zo/SrtDbStdBase.CmFactor);
			// Written back unscaled, matching the plain copy on read.
			ProfData(To)->ig = s.AstmGrp;
			ProfData(To)->x2 = (float)(s.Xt/SrtDbStdBase.CmFactor);
			ProfData(To)->ww = (float)(s.Cw/SrtDbStdBase.Cm6Factor);
			// Subtracting Zo keeps the read side consistent: a ShearCenterDistance of 2.0 with Zo
			// of 1.2 stores 0.8 / CmFactor here and 1.2 / CmFactor in x1, and their sum read back
			// gives 2.0 again.
			ProfData(To)->x3 = (float)((s.ShearCenterDistance - s.Zo)/SrtDbStdBase.CmFactor);
			ProfData(To)->de = (float)(s.Au/SrtDbStdBase.Cm2Factor);
			ProfData(To)->dt = (float)(s.Av/SrtDbStdBase.Cm2Factor);
		}

		// overridable to obtain icon index 
		protected override int GetImgListIcon()	{ return 5; }
	}
}
