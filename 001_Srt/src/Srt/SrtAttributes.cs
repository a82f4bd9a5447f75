using System;

namespace Srt
{
	/// <summary>
	/// Display data of a table column: its order and the string-table ids of its name and
	/// description, or a caption given as plain text.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class ViewAttribute : Attribute
	{
		private int m_iOrder;
		private int m_iNameId;
		private int m_iDescrId;
		private string m_strCaption;

		public ViewAttribute(int iOrder, int iNameId)
		{
			m_iOrder = iOrder;
			m_iNameId = iNameId;
		}
		public ViewAttribute(int iOrder, int iNameId, int iDescrId)
			: this(iOrder, iNameId)
		{
			m_iDescrId = iDescrId;
		}
		public ViewAttribute(int iOrder, int iNameId, string strCaption)
			: this(iOrder, iNameId)
		{
			m_strCaption = strCaption;
		}

		// first ViewAttribute among the attributes, or null
		public static ViewAttribute Find(object[] Atrs)
		{
			foreach (object A in Atrs)
				if (A is ViewAttribute)
					return (ViewAttribute)A;
			return null;
		}

		// display order of the column
		public int GetOrder()
		{
			return m_iOrder;
		}
		// the caption where one is given; the texts behind the ids are not in this part
		public string GetName()
		{
			return m_strCaption;
		}
		public string GetDescr()
		{
			return null;
		}
	}

	/// <summary>
	/// Unit family of a value: a category ("Cross Section", "Material properties") and a kind in
	/// it ("Dimensions", "Properties2", "StressLimit", ...).
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	internal class UnitsAttribute : Attribute
	{
		public readonly string Category;
		public readonly string Kind;

		public UnitsAttribute(string strCategory, string strKind)
		{
			Category = strCategory;
			Kind = strKind;
		}

		// first UnitsAttribute among the attributes, or null
		public static UnitsAttribute Find(object[] Atrs)
		{
			foreach (object A in Atrs)
				if (A is UnitsAttribute)
					return (UnitsAttribute)A;
			return null;
		}
	}
}
