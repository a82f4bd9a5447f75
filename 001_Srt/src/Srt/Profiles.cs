/*
 * Pairs five serializable profile classes with five database classes that move section values
 * between a raw SrtProfData3 record and those profile objects. The record is read and written
 * through fixed byte offsets. ConvertToProf takes each float at its offset, passes it through
 * Module1.eyo and multiplies it by a unit factor from SrtDbStdBase; ConvertFromProf divides each
 * value by the same factor and narrows it back to float. Each database class names one concrete
 * profile class through CreateNewProf, CreateNewProfContainer and GetProfType, and stores its
 * shape kind in Notes.eProfType when it is built. Offsets are shared across shapes: in all five
 * conversions H is at 8, weight at 0 and area at 68.
 */
using System;
using System.Windows.Forms;
using Srt;

namespace Srt
{
	/// <summary>
	/// Holds one square section in the scaled units that SrtDbStdSquare.ConvertToProf produces,
	/// which fills every field except m_KccFilePath. Each Units category matches the factor used
	/// for its value: Dimensions and Properties1 with CmFactor, Properties2 with Cm2Factor,
	/// Properties3 with Cm3Factor, Properties4 with Cm4Factor, Properties6 with Cm6Factor and
	/// LinearWt with KNcmFactor.
	/// </summary>
	[Serializable]
	internal class SrtProfileSquare : SrtProfileStdBase
	{
		private double m_H;

		private double m_A;

		private double m_Wt;

		private double m_I;

		private double m_J;

		private double m_S;

		private double m_Z;

		private double m_Cw;

		private double m_Au;

		private double m_Per;

		/// <summary>
		/// Copied as a raw 16-bit value from offset 148 of the record, with no Module1.eyo call and
		/// no factor, unlike every double field.
		/// </summary>
		private short m_AstmGrp;

		/// <summary>
		/// Not part of the raw record, since neither conversion reads or writes it; it changes only
		/// through the constructor, the property or SetKccFile.
		/// </summary>
		private string m_KccFilePath;

		/// <summary>
		/// The first View argument runs 1 through 12 in declaration order in this class.
		/// </summary>
		[Units("Cross Section", "Dimensions")]
		[View(1, 182)]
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

		[Units("Cross Section", "Properties2")]
		[View(2, 217)]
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

		[Units("Cross Section", "LinearWt")]
		[View(3, 200)]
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

		[Units("Cross Section", "Properties4")]
		[View(4, 218)]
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

		[Units("Cross Section", "Properties4")]
		[View(5, 256)]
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

		[View(6, 222)]
		[Units("Cross Section", "Properties3")]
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

		[View(7, 226)]
		[Units("Cross Section", "Properties3")]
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

		[View(8, 257)]
		[Units("Cross Section", "Properties6")]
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

		[Units("Cross Section", "Properties2")]
		[View(9, 316)]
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
		/// Converted with CmFactor like H, although its Units category is Properties1 rather than
		/// Dimensions; its View attribute takes three numbers instead of two.
		/// </summary>
		[View(10, 0, 258)]
		[Units("Cross Section", "Properties1")]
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
		/// Carries no Units attribute, as its value is a group number taken unscaled from the
		/// record rather than a measured quantity.
		/// </summary>
		[View(11, 259, 260)]
		public short AstmGrp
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

		[View(12, 425, 426)]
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
		/// These overrides read and write m_AstmGrp directly, so they agree with the AstmGrp
		/// property at all times.
		/// </summary>
		public override short GetAstmGroup()
		{
			return m_AstmGrp;
		}

		public override void SetAstmGroup(short g)
		{
			m_AstmGrp = g;
		}

		/// <summary>
		/// Returns m_KccFilePath, the field that KccFilePath also exposes; it is an empty string
		/// for a new profile unless set later.
		/// </summary>
		public override string GetKccFile()
		{
			return m_KccFilePath;
		}

		public override void SetKccFile(string path)
		{
			m_KccFilePath = path;
		}

		/// <summary>
		/// Sets the path to an empty string rather than null; the numeric fields keep their default
		/// of zero until a conversion fills them.
		/// </summary>
		public SrtProfileSquare()
		{
			m_KccFilePath = "";
		}
	}

	/// <summary>
	/// Database of square profiles. Its conversions use byte offsets 0, 4, 8, 68, 72, 88, 104, 128,
	/// 140, 148 and 180 of the raw record.
	/// </summary>
	internal class SrtDbStdSquare : SrtDbStdBaseNoRope
	{
		public SrtDbStdSquare()
		{
			// flag becomes true only after the Notes assignment succeeds. If that assignment
			// throws, the finally block disposes the partly built object and the exception still
			// leaves the constructor.
			bool flag = false;
			try
			{
				// The profile type is set in this instance's Notes.
				Notes.eProfType = SrtProfEnum.ePstSquare;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Must return the same class that CreateNewProfContainer lists and GetProfType reports.
		/// Both conversions cast their profile argument to SrtProfileSquare and throw
		/// InvalidCastException on any other class.
		/// </summary>
		protected override SrtProfileStdBase CreateNewProf()
		{
			return new SrtProfileSquare();
		}

		protected override void CreateNewProfContainer()
		{
			// Replaces m_Profs with a new list typed to SrtProfileSquare and built from
			// bAllowEdit.Ref; its element type has to match CreateNewProf.
			this.m_Profs = new SortableBindingList<SrtProfileSquare>(this.bAllowEdit.Ref);
		}

		protected override Type GetProfType()
		{
			Type typeFromHandle = typeof(SrtProfileSquare);
			// GC.KeepAlive keeps this instance reachable up to this point; both conversions end
			// with the same call.
			GC.KeepAlive(this);
			return typeFromHandle;
		}

		/// <summary>
		/// Fixed picture number. The five databases here return 346, 347, 348, 349 and 3155, one
		/// each.
		/// </summary>
		protected override int GetPicIdb()
		{
			return 346;
		}

		/// <summary>
		/// Each value goes through three steps: read the float at a byte offset from From, pass it
		/// through Module1.eyo, then multiply by the factor for its kind. For example, the float at
		/// offset 8 becomes H = CmFactor × eyo(raw). From must point at a record of at least 184
		/// bytes, because Au is read as a float from offset 180.
		/// </summary>
		protected unsafe override void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
		{
			SrtProfileSquare srtProfileSquare = (SrtProfileSquare)To;
			float x = *(float*)((byte*)From + 8);
			double num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileSquare.H = num;
			// Offset 0 is read through From with no byte offset and holds the weight, scaled by
			// KNcmFactor.
			x = *(float*)From;
			num = SrtDbStdBase.KNcmFactor * (double)Module1.eyo(x);
			srtProfileSquare.Wt = num;
			x = *(float*)((byte*)From + 68);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileSquare.A = num;
			x = *(float*)((byte*)From + 72);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileSquare.I = num;
			x = *(float*)((byte*)From + 128);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileSquare.J = num;
			// Offsets 88 and 104 feed S and Z here; SrtDbStdP reads its S and Zx from the same two
			// offsets.
			x = *(float*)((byte*)From + 88);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileSquare.S = num;
			x = *(float*)((byte*)From + 104);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileSquare.Z = num;
			x = *(float*)((byte*)From + 4);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileSquare.Per = num;
			// Read as a short, not a float, and stored with no Module1.eyo call and no factor.
			srtProfileSquare.AstmGrp = *(short*)((byte*)From + 148);
			x = *(float*)((byte*)From + 180);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileSquare.Au = num;
			// Cw is the only value in this method scaled by Cm6Factor; SrtDbStdRound reads nothing
			// from offset 140.
			x = *(float*)((byte*)From + 140);
			num = SrtDbStdBase.Cm6Factor * (double)Module1.eyo(x);
			srtProfileSquare.Cw = num;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The inverse of ConvertToProf: same offsets, same factors.
		/// </summary>
		protected unsafe override void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
		{
			// Writes only the offsets that ConvertToProf reads and leaves every other byte of To
			// as it was. Each double is divided by its factor and cast to float, so precision
			// beyond float is lost on a round trip.
			SrtProfileSquare p = (SrtProfileSquare)From;
			*(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
			*(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
			*(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 72) = (float)(p.I / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 128) = (float)(p.J / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 88) = (float)(p.S / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 104) = (float)(p.Z / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 4) = (float)(p.Per / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 180) = (float)(p.Au / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 140) = (float)(p.Cw / SrtDbStdBase.Cm6Factor);
			*(short*)((byte*)To + 148) = p.AstmGrp;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Fixed icon index. The five databases here use 13, 15, 16, 17 and 18.
		/// </summary>
		protected override int GetImgListIcon()
		{
			return 13;
		}
	}

	/// <summary>
	/// Same layout as SrtProfileSquare without Cw. The View numbers therefore run 1 to 11, and Au,
	/// Per, AstmGrp and KccFilePath each sit one position earlier than in the square class.
	/// </summary>
	[Serializable]
	internal class SrtProfileRound : SrtProfileStdBase
	{
		private double m_H;

		private double m_A;

		private double m_Wt;

		private double m_I;

		private double m_J;

		private double m_S;

		private double m_Z;

		private double m_Au;

		private double m_Per;

		/// <summary>
		/// Holds the short from offset 148, unscaled, as in the square profile.
		/// </summary>
		private short m_AstmGrp;

		private string m_KccFilePath;

		[Units("Cross Section", "Dimensions")]
		[View(1, 182)]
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

		[Units("Cross Section", "Properties2")]
		[View(2, 217)]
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

		[Units("Cross Section", "LinearWt")]
		[View(3, 200)]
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

		[View(4, 218)]
		[Units("Cross Section", "Properties4")]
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

		[View(5, 256)]
		[Units("Cross Section", "Properties4")]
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

		[View(6, 222)]
		[Units("Cross Section", "Properties3")]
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

		[View(7, 226)]
		[Units("Cross Section", "Properties3")]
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

		[View(8, 316)]
		[Units("Cross Section", "Properties2")]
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

		[View(9, 0, 258)]
		[Units("Cross Section", "Properties1")]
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

		[View(10, 259, 260)]
		public short AstmGrp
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

		[View(11, 425, 426)]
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
		/// Returns and stores m_AstmGrp directly, so these overrides match the AstmGrp property.
		/// </summary>
		public override short GetAstmGroup()
		{
			return m_AstmGrp;
		}

		public override void SetAstmGroup(short g)
		{
			m_AstmGrp = g;
		}

		public override string GetKccFile()
		{
			return m_KccFilePath;
		}

		public override void SetKccFile(string path)
		{
			m_KccFilePath = path;
		}

		/// <summary>
		/// The path starts as an empty string; the numeric fields stay zero until
		/// SrtDbStdRound.ConvertToProf fills them.
		/// </summary>
		public SrtProfileRound()
		{
			m_KccFilePath = "";
		}
	}

	/// <summary>
	/// Round counterpart of SrtDbStdSquare. It uses the same offsets and factors except 140, which
	/// it neither reads nor writes because its profile has no Cw.
	/// </summary>
	internal class SrtDbStdRound : SrtDbStdBaseNoRope
	{
		public SrtDbStdRound()
		{
			// Same guard as in SrtDbStdSquare: if Notes cannot be set, the object is disposed and
			// the exception propagates.
			bool flag = false;
			try
			{
				Notes.eProfType = SrtProfEnum.ePstRound;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Returns a SrtProfileRound, the class that both conversions cast to and that the list and
		/// GetProfType name.
		/// </summary>
		protected override SrtProfileStdBase CreateNewProf()
		{
			return new SrtProfileRound();
		}

		protected override void CreateNewProfContainer()
		{
			this.m_Profs = new SortableBindingList<SrtProfileRound>(this.bAllowEdit.Ref);
		}

		protected override Type GetProfType()
		{
			Type typeFromHandle = typeof(SrtProfileRound);
			GC.KeepAlive(this);
			return typeFromHandle;
		}

		protected override int GetPicIdb()
		{
			return 347;
		}

		/// <summary>
		/// Fills ten fields: nine doubles through read, Module1.eyo and factor, plus AstmGrp as an
		/// unscaled short from 148. Offset 180 is still read, so From must span at least 184 bytes.
		/// </summary>
		protected unsafe override void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
		{
			SrtProfileRound srtProfileRound = (SrtProfileRound)To;
			float x = *(float*)((byte*)From + 8);
			double num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileRound.H = num;
			x = *(float*)From;
			num = SrtDbStdBase.KNcmFactor * (double)Module1.eyo(x);
			srtProfileRound.Wt = num;
			x = *(float*)((byte*)From + 68);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileRound.A = num;
			x = *(float*)((byte*)From + 72);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileRound.I = num;
			x = *(float*)((byte*)From + 128);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileRound.J = num;
			x = *(float*)((byte*)From + 88);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileRound.S = num;
			x = *(float*)((byte*)From + 104);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileRound.Z = num;
			x = *(float*)((byte*)From + 4);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileRound.Per = num;
			srtProfileRound.AstmGrp = *(short*)((byte*)From + 148);
			x = *(float*)((byte*)From + 180);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileRound.Au = num;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The inverse of ConvertToProf: same offsets, same factors.
		/// </summary>
		protected unsafe override void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
		{
			// Mirrors ConvertToProf field for field. Offset 140 of To is left untouched, as are
			// all offsets this class does not list.
			SrtProfileRound p = (SrtProfileRound)From;
			*(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
			*(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
			*(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 72) = (float)(p.I / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 128) = (float)(p.J / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 88) = (float)(p.S / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 104) = (float)(p.Z / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 4) = (float)(p.Per / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 180) = (float)(p.Au / SrtDbStdBase.Cm2Factor);
			*(short*)((byte*)To + 148) = p.AstmGrp;
			GC.KeepAlive(this);
		}

		protected override int GetImgListIcon()
		{
			return 15;
		}
	}

	/// <summary>
	/// Smallest profile class: it holds only H, A, Wt, E and the path. It has no group field, so
	/// GetAstmGroup reports 0 and SetAstmGroup discards its argument.
	/// </summary>
	[Serializable]
	internal class SrtProfileRope : SrtProfileStdBase
	{
		private double m_H;

		private double m_A;

		private double m_Wt;

		private double m_E;

		private string m_KccFilePath;

		[Units("Cross Section", "Dimensions")]
		[View(1, 182)]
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

		[Units("Cross Section", "Properties2")]
		[View(2, 217)]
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

		[View(3, 200)]
		[Units("Cross Section", "LinearWt")]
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
		/// The only property in this file with the Material properties category. SrtDbStdRope fills
		/// it from offset 144 scaled by KNPerCm2Factor.
		/// </summary>
		[Units("Material properties", "StressLimit")]
		[View(4, 285)]
		public double E
		{
			get
			{
				return m_E;
			}
			set
			{
				m_E = value;
			}
		}

		[View(5, 425, 426)]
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
		/// Returns 0 because this class stores no group, so a caller cannot tell it apart from a
		/// stored group of 0.
		/// </summary>
		public override short GetAstmGroup()
		{
			return 0;
		}

		/// <summary>
		/// Ignores g; a later GetAstmGroup still returns 0.
		/// </summary>
		public override void SetAstmGroup(short g)
		{
		}

		public override string GetKccFile()
		{
			return m_KccFilePath;
		}

		public override void SetKccFile(string path)
		{
			m_KccFilePath = path;
		}

		public SrtProfileRope()
		{
			m_KccFilePath = "";
		}
	}

	/// <summary>
	/// Derives from SrtDbStdBaseRope, while the other four databases derive from
	/// SrtDbStdBaseNoRope. Its conversions touch only offsets 0, 8, 68 and 144.
	/// </summary>
	internal class SrtDbStdRope : SrtDbStdBaseRope
	{
		/// <summary>
		/// Same dispose-on-failure guard as the other constructors, recording the rope kind in
		/// Notes.
		/// </summary>
		public SrtDbStdRope()
		{
			bool flag = false;
			try
			{
				Notes.eProfType = SrtProfEnum.ePstRope;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		protected override SrtProfileStdBase CreateNewProf()
		{
			return new SrtProfileRope();
		}

		protected override void CreateNewProfContainer()
		{
			this.m_Profs = new SortableBindingList<SrtProfileRope>(this.bAllowEdit.Ref);
		}

		protected override Type GetProfType()
		{
			Type typeFromHandle = typeof(SrtProfileRope);
			GC.KeepAlive(this);
			return typeFromHandle;
		}

		protected override int GetPicIdb()
		{
			return 348;
		}

		/// <summary>
		/// Offset 144 is read by this class alone among the five, giving E = KNPerCm2Factor ×
		/// eyo(raw). No short is read from 148, which fits the missing group field.
		/// </summary>
		protected unsafe override void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
		{
			SrtProfileRope srtProfileRope = (SrtProfileRope)To;
			float x = *(float*)((byte*)From + 8);
			double num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileRope.H = num;
			x = *(float*)From;
			num = SrtDbStdBase.KNcmFactor * (double)Module1.eyo(x);
			srtProfileRope.Wt = num;
			x = *(float*)((byte*)From + 68);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileRope.A = num;
			x = *(float*)((byte*)From + 144);
			num = SrtDbStdBase.KNPerCm2Factor * (double)Module1.eyo(x);
			srtProfileRope.E = num;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The inverse of ConvertToProf: same offsets, same factors.
		/// </summary>
		protected unsafe override void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
		{
			// Writes just the four offsets ConvertToProf reads and leaves offset 148 and the rest
			// of To as found.
			SrtProfileRope p = (SrtProfileRope)From;
			*(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
			*(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
			*(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 144) = (float)(p.E / SrtDbStdBase.KNPerCm2Factor);
			GC.KeepAlive(this);
		}

		protected override int GetImgListIcon()
		{
			return 16;
		}
	}

	/// <summary>
	/// Z section with 25 numeric values plus group and path. ConvertToProf derives three of them,
	/// Bf, EccentricityX and EccentricityY, from sums of several raw values rather than from one
	/// offset.
	/// </summary>
	[Serializable]
	internal class SrtProfileZ : SrtProfileStdBase
	{
		private double m_H;

		private double m_Bf;

		private double m_Bfn;

		private double m_Tw;

		private double m_Lt;

		private double m_Lb;

		private double m_R;

		private double m_A;

		private double m_Wt;

		private double m_Xo;

		private double m_Yo;

		private double m_Ix;

		private double m_Iy;

		private double m_Iv;

		private double m_J;

		private double m_Zx;

		private double m_Zy;

		private double m_Xt;

		private double m_Yt;

		private double m_Cw;

		private double m_EccentricityX;

		private double m_EccentricityY;

		private double m_Au;

		private double m_Av;

		private double m_Per;

		private short m_AstmGrp;

		private string m_KccFilePath;

		[Units("Cross Section", "Dimensions")]
		[View(1, 182)]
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
		/// Bf and Bfn share the second View argument 203; in the same way Lt and Lb share 278, Xt
		/// and Yt share 318, and the two eccentricities share 320.
		/// </summary>
		[View(2, 203)]
		[Units("Cross Section", "Dimensions")]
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

		[Units("Cross Section", "Dimensions")]
		[View(3, 203)]
		public double Bfn
		{
			get
			{
				return m_Bfn;
			}
			set
			{
				m_Bfn = value;
			}
		}

		[View(4, 279)]
		[Units("Cross Section", "Dimensions")]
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

		[Units("Cross Section", "Dimensions")]
		[View(5, 278)]
		public double Lt
		{
			get
			{
				return m_Lt;
			}
			set
			{
				m_Lt = value;
			}
		}

		[Units("Cross Section", "Dimensions")]
		[View(6, 278)]
		public double Lb
		{
			get
			{
				return m_Lb;
			}
			set
			{
				m_Lb = value;
			}
		}

		[Units("Cross Section", "Dimensions")]
		[View(7, 211)]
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

		[Units("Cross Section", "Properties2")]
		[View(8, 217)]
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

		[Units("Cross Section", "LinearWt")]
		[View(9, 200)]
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
		/// Xo also feeds EccentricityX in both conversions, so its value affects what is written to
		/// offset 120.
		/// </summary>
		[View(10, 262)]
		[Units("Cross Section", "Properties1")]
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

		[View(11, 271)]
		[Units("Cross Section", "Properties1")]
		public double Yo
		{
			get
			{
				return m_Yo;
			}
			set
			{
				m_Yo = value;
			}
		}

		[View(12, 218)]
		[Units("Cross Section", "Properties4")]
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

		[View(13, 219)]
		[Units("Cross Section", "Properties4")]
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

		[View(14, 266)]
		[Units("Cross Section", "Properties4")]
		public double Iv
		{
			get
			{
				return m_Iv;
			}
			set
			{
				m_Iv = value;
			}
		}

		[Units("Cross Section", "Properties4")]
		[View(15, 256)]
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

		[Units("Cross Section", "Properties3")]
		[View(16, 226)]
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

		[Units("Cross Section", "Properties3")]
		[View(17, 227)]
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

		[Units("Cross Section", "Properties1")]
		[View(18, 318)]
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

		[Units("Cross Section", "Properties1")]
		[View(19, 318)]
		public double Yt
		{
			get
			{
				return m_Yt;
			}
			set
			{
				m_Yt = value;
			}
		}

		[View(20, 257)]
		[Units("Cross Section", "Properties6")]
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
		/// Holds a value that already includes Xo: ConvertToProf adds the raw value at 80 to the
		/// raw value at 120, and ConvertFromProf subtracts Xo again. Changing Xo alone therefore
		/// changes what is written to offset 120.
		/// </summary>
		[Units("Cross Section", "Properties1")]
		[View(21, 320)]
		public double EccentricityX
		{
			get
			{
				return m_EccentricityX;
			}
			set
			{
				m_EccentricityX = value;
			}
		}

		/// <summary>
		/// Paired with Yo in the same way: the raw values at 188 and 60 are added on read, and Yo
		/// is subtracted on write.
		/// </summary>
		[View(22, 320)]
		[Units("Cross Section", "Properties1")]
		public double EccentricityY
		{
			get
			{
				return m_EccentricityY;
			}
			set
			{
				m_EccentricityY = value;
			}
		}

		[Units("Cross Section", "Properties2")]
		[View(23, 316)]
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

		[Units("Cross Section", "Properties2")]
		[View(24, 317)]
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

		[View(25, 0, 258)]
		[Units("Cross Section", "Properties1")]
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

		[View(26, 259, 260)]
		public short AstmGrp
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

		[View(27, 425, 426)]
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

		public override short GetAstmGroup()
		{
			return m_AstmGrp;
		}

		public override void SetAstmGroup(short g)
		{
			m_AstmGrp = g;
		}

		public override string GetKccFile()
		{
			return m_KccFilePath;
		}

		public override void SetKccFile(string path)
		{
			m_KccFilePath = path;
		}

		public SrtProfileZ()
		{
			m_KccFilePath = "";
		}
	}

	/// <summary>
	/// Z database. Besides the field conversions, it overrides ConvertProfToDims to put two raw
	/// values into the dimensions record after the base method runs.
	/// </summary>
	internal class SrtDbStdZ : SrtDbStdBaseNoRope
	{
		public SrtDbStdZ()
		{
			bool flag = false;
			try
			{
				Notes.eProfType = SrtProfEnum.ePstZ;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		protected override SrtProfileStdBase CreateNewProf()
		{
			return new SrtProfileZ();
		}

		protected override void CreateNewProfContainer()
		{
			this.m_Profs = new SortableBindingList<SrtProfileZ>(this.bAllowEdit.Ref);
		}

		protected override Type GetProfType()
		{
			Type typeFromHandle = typeof(SrtProfileZ);
			GC.KeepAlive(this);
			return typeFromHandle;
		}

		protected override int GetPicIdb()
		{
			return 349;
		}

		/// <summary>
		/// Most fields follow the plain read, Module1.eyo and factor steps. For Bf, EccentricityX
		/// and EccentricityY, several raw floats are first added in double and the sum is cast to
		/// float before Module1.eyo.
		/// </summary>
		protected unsafe override void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
		{
			SrtProfileZ srtProfileZ = (SrtProfileZ)To;
			float x = *(float*)((byte*)From + 8);
			double num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.H = num;
			x = *(float*)((byte*)From + 24);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Tw = num;
			// Bf is built from the raw value at 12, minus the raw Bfn at 16, plus the raw Tw at
			// 24. For example, 10 − 4 + 0.5 gives 6.5 before eyo and CmFactor.
			x = (float)((double)(*(float*)((byte*)From + 12)) - (double)(*(float*)((byte*)From + 16)) + (double)(*(float*)((byte*)From + 24)));
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Bf = num;
			x = *(float*)((byte*)From + 16);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Bfn = num;
			x = *(float*)((byte*)From + 112);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Lt = num;
			x = *(float*)((byte*)From + 116);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Lb = num;
			// R comes from offset 44, the same offset SrtDbStdP uses for its R.
			x = *(float*)((byte*)From + 44);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.R = num;
			x = *(float*)From;
			num = SrtDbStdBase.KNcmFactor * (double)Module1.eyo(x);
			srtProfileZ.Wt = num;
			x = *(float*)((byte*)From + 68);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileZ.A = num;
			// Xo and Yo come from offsets 80 and 60; SrtDbStdP reads its Yo from 56 instead.
			x = *(float*)((byte*)From + 80);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Xo = num;
			x = *(float*)((byte*)From + 60);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Yo = num;
			x = *(float*)((byte*)From + 72);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileZ.Ix = num;
			x = *(float*)((byte*)From + 76);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileZ.Iy = num;
			// Offset 124, which holds Iv, is read by this class alone among the five.
			x = *(float*)((byte*)From + 124);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileZ.Iv = num;
			x = *(float*)((byte*)From + 128);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileZ.J = num;
			x = *(float*)((byte*)From + 104);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileZ.Zx = num;
			x = *(float*)((byte*)From + 108);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileZ.Zy = num;
			x = *(float*)((byte*)From + 132);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Xt = num;
			x = *(float*)((byte*)From + 136);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Yt = num;
			x = *(float*)((byte*)From + 140);
			num = SrtDbStdBase.Cm6Factor * (double)Module1.eyo(x);
			srtProfileZ.Cw = num;
			// EccentricityX is the raw value at 120 plus the raw Xo at 80. For example, 1.2 + 0.8
			// gives 2.0 before eyo and CmFactor.
			x = (float)((double)(*(float*)((byte*)From + 120)) + (double)(*(float*)((byte*)From + 80)));
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.EccentricityX = num;
			// EccentricityY is the raw value at 188 plus the raw Yo at 60; SrtDbStdP keeps its
			// Eccentricity at 188 without any such addition.
			x = (float)((double)(*(float*)((byte*)From + 188)) + (double)(*(float*)((byte*)From + 60)));
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.EccentricityY = num;
			x = *(float*)((byte*)From + 180);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileZ.Au = num;
			x = *(float*)((byte*)From + 184);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileZ.Av = num;
			x = *(float*)((byte*)From + 4);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileZ.Per = num;
			// Copied as a short from 148 with no scaling.
			srtProfileZ.AstmGrp = *(short*)((byte*)From + 148);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The inverse of ConvertToProf: same offsets, same factors. Offset 12 gets Bf + Bfn - Tw,
		/// offsets 120 and 188 what the eccentricities add to Xo and Yo.
		/// </summary>
		protected unsafe override void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
		{
			// Each derived offset is written by undoing its sum with the profile's current
			// properties. With CmFactor at 1, Bf = 6.5, Tw = 0.5 and Bfn = 4 give 6.5 − 0.5 + 4 =
			// 10 at offset 12, which matches the read example. Those lines use whatever Tw, Bfn,
			// Xo and Yo hold at write time.
			SrtProfileZ p = (SrtProfileZ)From;
			*(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 24) = (float)(p.Tw / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 12) = (float)((p.Bf - p.Tw + p.Bfn) / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 16) = (float)(p.Bfn / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 112) = (float)(p.Lt / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 116) = (float)(p.Lb / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 44) = (float)(p.R / SrtDbStdBase.CmFactor);
			*(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
			*(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 80) = (float)(p.Xo / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 60) = (float)(p.Yo / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 72) = (float)(p.Ix / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 76) = (float)(p.Iy / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 124) = (float)(p.Iv / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 128) = (float)(p.J / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 104) = (float)(p.Zx / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 108) = (float)(p.Zy / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 132) = (float)(p.Xt / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 136) = (float)(p.Yt / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 140) = (float)(p.Cw / SrtDbStdBase.Cm6Factor);
			*(float*)((byte*)To + 120) = (float)((p.EccentricityX - p.Xo) / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 188) = (float)((p.EccentricityY - p.Yo) / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 180) = (float)(p.Au / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 184) = (float)(p.Av / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 4) = (float)(p.Per / SrtDbStdBase.CmFactor);
			*(short*)((byte*)To + 148) = p.AstmGrp;
			GC.KeepAlive(this);
		}

		protected override int GetImgListIcon()
		{
			return 17;
		}

		/// <summary>
		/// Calls the base method first, then writes offsets 32 and 28 of Dst from the raw Bfn at 16
		/// and the raw Lb at 116, each times 10, with no eyo and no unit factor; for example, a raw
		/// 4.0 becomes 40.0. Because these writes come after the base call, they replace anything
		/// the base method put at those two offsets.
		/// </summary>
		protected unsafe override void ConvertProfToDims(SrtProfData3* Src, SrtProfDims3* Dst)
		{
			base.ConvertProfToDims(Src, Dst);
			*(float*)((byte*)Dst + 32) = *(float*)((byte*)Src + 16) * 10f;
			*(float*)((byte*)Dst + 28) = *(float*)((byte*)Src + 116) * 10f;
		}
	}

	/// <summary>
	/// P section with 21 numeric values plus group and path. Here H and B have 0 as their second
	/// View argument, and Depth has an extra string argument.
	/// </summary>
	[Serializable]
	internal class SrtProfileP : SrtProfileStdBase
	{
		private double m_H;

		private double m_B;

		private double m_Depth;

		private double m_T;

		private double m_R;

		private double m_Wt;

		private double m_A;

		private double m_Ix;

		private double m_Iy;

		private double m_J;

		private double m_Yo;

		private double m_S;

		private double m_Sy;

		private double m_Zx;

		private double m_Zy;

		private double m_Yt;

		/// <summary>
		/// Filled from offset 188 alone, unlike the Z profile's eccentricities, which add a
		/// centroid offset.
		/// </summary>
		private double m_Eccentricity;

		private double m_Cw;

		private double m_Au;

		private double m_Av;

		private double m_Per;

		private short m_AstmGrp;

		private string m_KccFilePath;

		[View(1, 0)]
		[Units("Cross Section", "Dimensions")]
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

		[Units("Cross Section", "Dimensions")]
		[View(2, 0)]
		public double B
		{
			get
			{
				return m_B;
			}
			set
			{
				m_B = value;
			}
		}

		/// <summary>
		/// Read from offset 112, the offset SrtDbStdZ uses for Lt.
		/// </summary>
		[Units("Cross Section", "Dimensions")]
		[View(3, 0, "a")]
		public double Depth
		{
			get
			{
				return m_Depth;
			}
			set
			{
				m_Depth = value;
			}
		}

		/// <summary>
		/// Read from offset 24, where SrtDbStdZ keeps Tw.
		/// </summary>
		[View(4, 279)]
		[Units("Cross Section", "Dimensions")]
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

		[Units("Cross Section", "Dimensions")]
		[View(5, 211)]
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

		[View(6, 200)]
		[Units("Cross Section", "LinearWt")]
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

		[View(7, 217)]
		[Units("Cross Section", "Properties2")]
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

		[View(8, 218)]
		[Units("Cross Section", "Properties4")]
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

		[View(9, 219)]
		[Units("Cross Section", "Properties4")]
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

		[View(10, 256)]
		[Units("Cross Section", "Properties4")]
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
		/// Read from offset 56, not from 60 as in the Z profile.
		/// </summary>
		[Units("Cross Section", "Properties1")]
		[View(11, 271)]
		public double Yo
		{
			get
			{
				return m_Yo;
			}
			set
			{
				m_Yo = value;
			}
		}

		[Units("Cross Section", "Properties3")]
		[View(12, 222)]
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

		[View(13, 223)]
		[Units("Cross Section", "Properties3")]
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

		[View(14, 226)]
		[Units("Cross Section", "Properties3")]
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

		[Units("Cross Section", "Properties3")]
		[View(15, 227)]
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

		[View(16, 318)]
		[Units("Cross Section", "Properties1")]
		public double Yt
		{
			get
			{
				return m_Yt;
			}
			set
			{
				m_Yt = value;
			}
		}

		/// <summary>
		/// A single value from offset 188 scaled by CmFactor, with nothing added on read or
		/// subtracted on write.
		/// </summary>
		[Units("Cross Section", "Properties1")]
		[View(17, 320)]
		public double Eccentricity
		{
			get
			{
				return m_Eccentricity;
			}
			set
			{
				m_Eccentricity = value;
			}
		}

		[View(18, 257)]
		[Units("Cross Section", "Properties6")]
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

		[View(19, 316)]
		[Units("Cross Section", "Properties2")]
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

		[View(20, 317)]
		[Units("Cross Section", "Properties2")]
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

		[Units("Cross Section", "Properties1")]
		[View(21, 0, 258)]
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

		[View(22, 259, 260)]
		public short AstmGrp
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

		[View(23, 425, 426)]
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

		public override short GetAstmGroup()
		{
			return m_AstmGrp;
		}

		public override void SetAstmGroup(short g)
		{
			m_AstmGrp = g;
		}

		public override string GetKccFile()
		{
			return m_KccFilePath;
		}

		public override void SetKccFile(string path)
		{
			m_KccFilePath = path;
		}

		public SrtProfileP()
		{
			m_KccFilePath = "";
		}
	}

	/// <summary>
	/// Database for SrtProfileP. It has no ConvertProfToDims override, so the inherited version is
	/// used.
	/// </summary>
	internal class SrtDbStdP : SrtDbStdBaseNoRope
	{
		/// <summary>
		/// Same dispose-on-failure guard as the other constructors, recording the P kind in Notes.
		/// </summary>
		public SrtDbStdP()
		{
			bool flag = false;
			try
			{
				Notes.eProfType = SrtProfEnum.ePstP;
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					base.Dispose(true);
				}
			}
		}

		protected override SrtProfileStdBase CreateNewProf()
		{
			return new SrtProfileP();
		}

		protected override void CreateNewProfContainer()
		{
			this.m_Profs = new SortableBindingList<SrtProfileP>(this.bAllowEdit.Ref);
		}

		protected override Type GetProfType()
		{
			Type typeFromHandle = typeof(SrtProfileP);
			GC.KeepAlive(this);
			return typeFromHandle;
		}

		/// <summary>
		/// Picture number 3155, the only one of the five outside the range 346 to 349.
		/// </summary>
		protected override int GetPicIdb()
		{
			return 3155;
		}

		/// <summary>
		/// Fills 21 doubles through read, Module1.eyo and factor, plus AstmGrp as an unscaled short
		/// from 148. No value here is derived from a sum, so each property maps to exactly one
		/// offset.
		/// </summary>
		protected unsafe override void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To)
		{
			SrtProfileP srtProfileP = (SrtProfileP)To;
			float x = *(float*)((byte*)From + 8);
			double num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.H = num;
			x = *(float*)((byte*)From + 12);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.B = num;
			x = *(float*)((byte*)From + 112);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.Depth = num;
			x = *(float*)((byte*)From + 24);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.T = num;
			x = *(float*)((byte*)From + 44);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.R = num;
			x = *(float*)From;
			num = SrtDbStdBase.KNcmFactor * (double)Module1.eyo(x);
			srtProfileP.Wt = num;
			x = *(float*)((byte*)From + 68);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileP.A = num;
			x = *(float*)((byte*)From + 72);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileP.Ix = num;
			x = *(float*)((byte*)From + 76);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileP.Iy = num;
			x = *(float*)((byte*)From + 128);
			num = SrtDbStdBase.Cm4Factor * (double)Module1.eyo(x);
			srtProfileP.J = num;
			x = *(float*)((byte*)From + 56);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.Yo = num;
			x = *(float*)((byte*)From + 88);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileP.S = num;
			// Offset 92, which holds Sy, is read by this class alone among the five.
			x = *(float*)((byte*)From + 92);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileP.Sy = num;
			x = *(float*)((byte*)From + 104);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileP.Zx = num;
			x = *(float*)((byte*)From + 108);
			num = SrtDbStdBase.Cm3Factor * (double)Module1.eyo(x);
			srtProfileP.Zy = num;
			x = *(float*)((byte*)From + 136);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.Yt = num;
			// Eccentricity is taken straight from 188, so the inverse write below stores it back
			// unchanged apart from the factor.
			x = *(float*)((byte*)From + 188);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.Eccentricity = num;
			x = *(float*)((byte*)From + 140);
			num = SrtDbStdBase.Cm6Factor * (double)Module1.eyo(x);
			srtProfileP.Cw = num;
			x = *(float*)((byte*)From + 180);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileP.Au = num;
			x = *(float*)((byte*)From + 184);
			num = SrtDbStdBase.Cm2Factor * (double)Module1.eyo(x);
			srtProfileP.Av = num;
			x = *(float*)((byte*)From + 4);
			num = SrtDbStdBase.CmFactor * (double)Module1.eyo(x);
			srtProfileP.Per = num;
			srtProfileP.AstmGrp = *(short*)((byte*)From + 148);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The inverse of ConvertToProf: same offsets, same factors.
		/// </summary>
		protected unsafe override void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To)
		{
			// Writes exactly the offsets ConvertToProf reads, each divided by its factor and
			// narrowed to float; the remaining bytes of To keep their previous contents.
			SrtProfileP p = (SrtProfileP)From;
			*(float*)((byte*)To + 8) = (float)(p.H / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 12) = (float)(p.B / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 112) = (float)(p.Depth / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 24) = (float)(p.T / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 44) = (float)(p.R / SrtDbStdBase.CmFactor);
			*(float*)To = (float)(p.Wt / SrtDbStdBase.KNcmFactor);
			*(float*)((byte*)To + 68) = (float)(p.A / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 72) = (float)(p.Ix / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 76) = (float)(p.Iy / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 128) = (float)(p.J / SrtDbStdBase.Cm4Factor);
			*(float*)((byte*)To + 56) = (float)(p.Yo / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 88) = (float)(p.S / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 92) = (float)(p.Sy / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 104) = (float)(p.Zx / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 108) = (float)(p.Zy / SrtDbStdBase.Cm3Factor);
			*(float*)((byte*)To + 136) = (float)(p.Yt / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 188) = (float)(p.Eccentricity / SrtDbStdBase.CmFactor);
			*(float*)((byte*)To + 140) = (float)(p.Cw / SrtDbStdBase.Cm6Factor);
			*(float*)((byte*)To + 180) = (float)(p.Au / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 184) = (float)(p.Av / SrtDbStdBase.Cm2Factor);
			*(float*)((byte*)To + 4) = (float)(p.Per / SrtDbStdBase.CmFactor);
			*(short*)((byte*)To + 148) = p.AstmGrp;
			GC.KeepAlive(this);
		}

		protected override int GetImgListIcon()
		{
			return 18;
		}
	}
}
