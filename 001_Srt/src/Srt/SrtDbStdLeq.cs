using System;

namespace Srt
{
	// table of Leq (Equal Leg) profiles
	internal class SrtDbStdLeq : SrtDbStdBaseNoRope
	{
		// constructor
		public SrtDbStdLeq()
		{
			// Tags the table as Leq so the shared base code knows which profile kind its rows
			// hold.
			Notes.eProfType = SrtProfEnum.Leq; 
		}

		// overridable to create a new profile
		protected override SrtProfileStdBase CreateNewProf() { return new SrtProfileLeq(); }

		// overridable to create a new profile container
		protected override void CreateNewProfContainer()
		{
			// The list is created with the current edit permission from bAllowEdit, so editing
			// rights are fixed when the container is built.
			m_Profs = (SortableBindingList<SrtProfileLeq>) new SortableBindingList<SrtProfileLeq>( bAllowEdit.Ref );
		}

		// overridable to return the profile type
		protected override Type GetProfType() { return typeof(SrtProfileLeq); }
		protected override int  GetPicIdb()	{ return 338; }

		// overridable to convert between data structure and dialog/ptofile types
		protected override unsafe void ConvertToProf(SrtProfData3 *From, SrtProfileStdBase To)
		{
			SrtProfileLeq s = (SrtProfileLeq)To;
			double F;

			// Each field is passed through eyo before scaling; the scale factor matches the unit
			// kind of the target property: length, area, inertia, modulus, warping or weight per
			// length.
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
			// The x1 offset alone goes to Zo; it is also the first term of the shear centre sum
			// below.
			F = eyo(ProfData(From)->x1);  s.Zo= SrtDbStdBase.CmFactor*F;
			// The group index is copied as a raw value with no eyo or scale factor, narrowed to
			// short.
			s.AstmGrp = (short)ProfData(From)->ig;
			F = eyo(ProfData(From)->x2);  s.Xt= SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->ww);  s.Cw= SrtDbStdBase.Cm6Factor *F;
			// The shear centre distance is the sum of the two stored offsets x1 and x3, added
			// before eyo and scaled as a length.
			F = eyo(ProfData(From)->x1+ProfData(From)->x3);  s.ShearCenterDistance= SrtDbStdBase.CmFactor*F;
			F = eyo(ProfData(From)->de);  s.Au= SrtDbStdBase.Cm2Factor*F;
			F = eyo(ProfData(From)->dt);  s.Av= SrtDbStdBase.Cm2Factor*F;
		}

		// overridable to obtain icon index 
		protected override int GetImgListIcon()	{ return 5; }
	}
}
