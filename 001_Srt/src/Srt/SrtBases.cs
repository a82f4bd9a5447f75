using System;
using System.Drawing;

namespace Srt
{
	// base of every profile row
	[Serializable]
	internal class SrtProfileBase
	{
	}

	/// <summary>
	/// Profile row of a standard database. The ASTM group and the KCC file path live in the
	/// derived classes, which override the four accessors; KccData holds the file's bytes when
	/// there is no path.
	/// </summary>
	[Serializable]
	internal class SrtProfileStdBase : SrtProfileBase
	{
		public string Name { get; set; }
		public byte[] KccData;

		public virtual short GetAstmGroup()
		{
			return 0;
		}
		public virtual void SetAstmGroup(short g)
		{
		}
		public virtual string GetKccFile()
		{
			return null;
		}
		public virtual void SetKccFile(string path)
		{
		}
	}

	// base of every material row
	[Serializable]
	internal class SrtMaterialBase
	{
		public string m_Name;
	}

	// base of every combination row: the profile and the material it combines
	[Serializable]
	internal class SrtCombinationBase
	{
		public SrtProfileBase m_Prof;
		public SrtMaterialBase m_Mat;

		// the name of the profile; a custom profile, which has no name, goes by its first column
		[View(0, 0, "Profile")]
		public string Profile
		{
			get
			{
				SrtProfileStdBase P = m_Prof as SrtProfileStdBase;
				IPropertyList L = m_Prof as IPropertyList;
				return P != null ? P.Name : L != null ? L.GetPropertyList(0).ToString() : null;
			}
		}

		[View(1, 0, "Material")]
		public string Material
		{
			get { return m_Mat == null ? null : m_Mat.m_Name; }
		}
	}

	// point of a profile sketch
	[Serializable]
	internal struct SrtPoint
	{
		public double X, Y;
	}

	/// <summary>
	/// General data of a database document, saved with its tables.
	/// </summary>
	[Serializable]
	internal class SrtDocNotes
	{
		// material norm id; "" when no norm is set
		public string MatId = "";
		// number of thickness ranges of a steel (1-4)
		public short iSteelPropCount;
		public SrtProfEnum eProfType;
		// name of the column the profiles (or the combinations by cost) were sorted by
		public string Sort;
		public bool bSortCost;
		public Font Font;
		public Image SmallIcon;
	}
}
