using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Srt
{
	/// <summary>
	/// Database whose tables have user-defined columns (SortableBindingListCust): CreateNew makes
	/// it for every code that is not a standard kind, and its files keep code 0. Column numbers
	/// (iOrder, iCol) count the grid's columns: the fixed properties of the row first, then the
	/// added columns. It has no dimensions, so no sketch, autocomplete or validation rules.
	/// </summary>
	internal unsafe class SrtDbCust : SrtDbBase
	{
		// tags of the container blocks that hold the columns and the rows of each table
		static readonly string[] s_strTags = { "CustProfiles", "CustMaterials", "CustCombinations" };

		ITableCust Cust(TableEnum eT)
		{
			return (ITableCust)GetTable(eT);
		}

		// the added column of that name, or null for a fixed property
		PropertyData ColData(TableEnum eT, string Col)
		{
			PropertyListItemDescriptor D = Cust(eT).GetPropertyData(Col);
			return D == null ? null : D.m_Data;
		}

		// units are kept as their category and kind, so the column definition stays serializable
		static UnitsAttribute Units(PropertyData D)
		{
			string[] A = D.XData as string[];
			return A == null ? null : new UnitsAttribute(A[0], A[1]);
		}
		static object UnitsData(UnitsAttribute Atrs)
		{
			return Atrs == null ? null : new string[] { Atrs.Category, Atrs.Kind };
		}

		public override Type GetColumnType(TableEnum eT, string Col)
		{
			PropertyData D = ColData(eT, Col);
			return D != null ? PropertyListItemDescriptor.GetValueType(D.eType) : GetRowType(eT).GetProperty(Col).PropertyType;
		}
		public override ViewAttribute GetViewAttributes(TableEnum eT, string Col)
		{
			PropertyData D = ColData(eT, Col);
			return D != null ? new ViewAttribute(D.Order, 0, D.Name) : ViewAttribute.Find(GetRowType(eT).GetProperty(Col).GetCustomAttributes(false));
		}
		public override UnitsAttribute GetUnitsAttribute(TableEnum eT, string Col)
		{
			PropertyData D = ColData(eT, Col);
			return D != null ? Units(D) : UnitsAttribute.Find(GetRowType(eT).GetProperty(Col).GetCustomAttributes(false));
		}

		public override bool AllowChangeMatPropCnt()
		{
			return false;
		}
		public override void SetNewSteelPropCount(int iNewCnt)
		{
			throw new InvalidOperationException();
		}
		// the combinations have no permission flag
		public override bool CanCombBeAllowed()
		{
			return false;
		}
		public override void AllowComb(int iRow, bool bAllow)
		{
			throw new InvalidOperationException();
		}
		// the columns of the tables are made by the user
		public override bool SupportConstructorMode()
		{
			return true;
		}

		// the picture pasted for the table, if any
		public override Image GetPicture(TableEnum eT)
		{
			return m_Img[(int)eT];
		}
		public override Image CreateDefIcon()
		{
			return new Bitmap(SystemInformation.SmallIconSize.Width, SystemInformation.SmallIconSize.Height);
		}
		// the clipboard's image becomes the table's picture; Mono's clipboard carries no image
		// format, only an image under its type's name and within one process
		public override bool SetPictureFromClipboard(TableEnum eT)
		{
			Image Img = Clipboard.GetImage() ?? Clipboard.GetData(typeof(Bitmap).FullName) as Image;
			if (Img == null)
				return false;
			m_Img[(int)eT] = Img;
			return true;
		}
		public override List<List<SrtPoint>> GetSketch(object Prof)
		{
			return new List<List<SrtPoint>>();
		}
		public override void GetSketchMaxRect(double* pXneg, double* pYneg, double* pXpos, double* pYpos)
		{
			*pXneg = *pYneg = *pXpos = *pYpos = 0.0;
		}
		public override void AutocompleteProf(int iRow)
		{
		}
		public override void Validate(TableEnum eT, int iRow, List<Error> Errs)
		{
		}
		public override void ValidationOptionsDlg()
		{
		}

		// the native script view is not in this part: answered as SrtDbStdBase does
		public override string GetScript(ScriptEnum eScr)
		{
			return null;
		}
		public override void SetScript(ScriptEnum eScr, string Scr)
		{
		}
		public override void ScriptsCompile(ref string CompileErrors)
		{
		}
		public override void ScriptOptionsDlg()
		{
		}

		public override void OnFontChanged(tagLOGFONTW* NewFont)
		{
			SetFontFromLogFont(NewFont);
		}

#region Columns
		// iOrder may be the column count, which appends the column
		public override void InsertColumn(TableEnum eT, string Title, string Descr, ColumnEnum eType, int iOrder, UnitsAttribute Atrs)
		{
			ITableCust T = Cust(eT);
			T.InsertProperty(new PropertyData(Title, Descr, eType, iOrder - T.GetElemBasePropertyCount(), iOrder, UnitsData(Atrs)));
		}
		// only added columns can be edited or deleted
		public override bool CanEditCol(TableEnum eT, int iOrder)
		{
			ITableCust T = Cust(eT);
			int i = iOrder - T.GetElemBasePropertyCount();
			return i >= 0 && i < T.GetPropertyCount();
		}
		public override void GetColumnData(TableEnum eT, int iCol, ref string Title, ref string Descr, ColumnEnum* eCol, ref UnitsAttribute Atrs)
		{
			PropertyData D = Cust(eT).GetPropertyData(iCol).m_Data;
			Title = D.Name;
			Descr = D.Descr;
			*eCol = D.eType;
			Atrs = Units(D);
		}
		// a new type converts the values of the column
		public override void SetColumnData(TableEnum eT, int iCol, string Title, string Descr, ColumnEnum eCol, UnitsAttribute Atrs)
		{
			ITableCust T = Cust(eT);
			PropertyData D = new PropertyData(T.GetPropertyData(iCol).m_Data);
			D.Name = Title;
			D.Descr = Descr;
			D.eType = eCol;
			D.XData = UnitsData(Atrs);
			T.SetPropertyData(D);
		}
		public override void DeleteColumn(TableEnum eT, int iCol)
		{
			ITableCust T = Cust(eT);
			T.DeleteProperty(T.GetPropertyData(iCol).m_Data.Index);
		}
#endregion

#region Tables
		protected override void CreateNewProfContainer()
		{
			m_Profs = new SortableBindingListCust<SrtProfileCust>(bAllowEdit.Ref);
		}
		protected override void CreateNewMatContainer()
		{
			m_Mats = new SortableBindingListCust<SrtMaterialCust>(bAllowEdit.Ref);
		}
		protected override void CreateNewCombContainer()
		{
			m_Combs = new SortableBindingListCust<SrtCombinationCust>(bAllowEdit.Ref);
		}
		protected override object CreateCombObj(int iProf, int iMat)
		{
			SrtCombinationCust C = ((SortableBindingListCust<SrtCombinationCust>)m_Combs).NewElem();
			C.m_Prof = (SrtProfileBase)m_Profs[iProf];
			C.m_Mat = (SrtMaterialBase)m_Mats[iMat];
			return C;
		}
		protected override Type GetProfType()
		{
			return typeof(SrtProfileCust);
		}
		protected override Type GetMatType()
		{
			return typeof(SrtMaterialCust);
		}
		protected override Type GetCombType()
		{
			return typeof(SrtCombinationCust);
		}

		// the rows come back without their column list, which the tables hand them again
		public override void LoadState(Stream Name, BinaryFormatter Fmt, BinaryReader Br)
		{
			base.LoadState(Name, Fmt, Br);
			for (TableEnum eT = TableEnum.TeProfiles; eT <= TableEnum.TeCombs; eT++)
				Cust(eT).RestoreDescriptions();
		}
#endregion

#region File
		/// <summary>
		/// Code 0 and the notes, then a block per table: int n, n x (string title, string
		/// description, int ColumnEnum, string units category, string units kind); int rows, per
		/// row the material's name or the combination's profile and material indices, then the
		/// values of the columns; and a block of the table's picture (PNG), when it has one.
		/// </summary>
		public override void SaveToFile(char* szPath)
		{
			ISrtWriter5 Wr = new SrtContainer(0);
			WriteNotes(Wr);
			for (TableEnum eT = TableEnum.TeProfiles; eT <= TableEnum.TeCombs; eT++)
			{
				ITableCust T = Cust(eT);
				MemoryStream S = new MemoryStream();
				using (BinaryWriter Bw = new BinaryWriter(S))
				{
					Bw.Write(T.GetPropertyCount());
					for (int i = 0; i < T.GetPropertyCount(); i++)
					{
						PropertyData D = T.GetProperty(i).m_Data;
						string[] U = D.XData as string[] ?? new string[] { "", "" };
						Bw.Write(D.Name);
						Bw.Write(D.Descr ?? "");
						Bw.Write((int)D.eType);
						Bw.Write(U[0] ?? "");
						Bw.Write(U[1] ?? "");
					}
					Bw.Write(GetTable(eT).Count);
					foreach (IPropertyList Row in GetTable(eT))
					{
						if (Row is SrtMaterialBase)
							Bw.Write(((SrtMaterialBase)Row).m_Name ?? "");
						if (Row is SrtCombinationBase)
						{
							Bw.Write(m_Profs.IndexOf(((SrtCombinationBase)Row).m_Prof));
							Bw.Write(m_Mats.IndexOf(((SrtCombinationBase)Row).m_Mat));
						}
						for (int i = 0; i < T.GetPropertyCount(); i++)
						{
							object V = Row.GetPropertyList(i);
							if (V is int)
								Bw.Write((int)V);
							else if (V is double)
								Bw.Write((double)V);
							else
								Bw.Write(V.ToString());
						}
					}
				}
				Wr.SetBlock(s_strTags[(int)eT], S.ToArray());
				if (m_Img[(int)eT] != null)
				{
					MemoryStream P = new MemoryStream();
					m_Img[(int)eT].Save(P, ImageFormat.Png);
					Wr.SetBlock(s_strTags[(int)eT] + "Picture", P.ToArray());
				}
			}
			Wr.Save(new string(szPath));
		}

		// fills the new database from a file SaveToFile wrote
		internal void ReadFile(ISrtReader5 Rd)
		{
			ReadNotes(Rd);
			for (TableEnum eT = TableEnum.TeProfiles; eT <= TableEnum.TeCombs; eT++)
			{
				byte[] Pic = Rd.GetBlock(s_strTags[(int)eT] + "Picture");
				if (Pic != null)
					m_Img[(int)eT] = new Bitmap(new MemoryStream(Pic));
				byte[] Data = Rd.GetBlock(s_strTags[(int)eT]);
				if (Data == null)
					continue;
				using (BinaryReader Br = new BinaryReader(new MemoryStream(Data)))
				{
					int iBase = Cust(eT).GetElemBasePropertyCount();
					List<ColumnEnum> Types = new List<ColumnEnum>();
					for (int i = 0, n = Br.ReadInt32(); i < n; i++)
					{
						string Title = Br.ReadString(), Descr = Br.ReadString();
						ColumnEnum eType = (ColumnEnum)Br.ReadInt32();
						string Cat = Br.ReadString(), Kind = Br.ReadString();
						InsertColumn(eT, Title, Descr, eType, iBase + i, Cat.Length == 0 ? null : new UnitsAttribute(Cat, Kind));
						Types.Add(eType);
					}
					IBindingList L = GetTable(eT);
					for (int r = 0, n = Br.ReadInt32(); r < n; r++)
					{
						IPropertyList Row;
						if (eT == TableEnum.TeCombs)
						{
							int iProf = Br.ReadInt32();
							Row = (IPropertyList)CreateCombObj(iProf, Br.ReadInt32());
							L.Add(Row);
						}
						else
						{
							Row = (IPropertyList)L.AddNew();
							((ICancelAddNew)L).EndNew(L.Count - 1);
							if (Row is SrtMaterialBase)
								((SrtMaterialBase)Row).m_Name = Br.ReadString();
						}
						for (int i = 0; i < Types.Count; i++)
							Row.SetPropertyList(i, Types[i] == ColumnEnum.CE_Int ? Br.ReadInt32() : Types[i] == ColumnEnum.CE_Double ? (object)Br.ReadDouble() : Br.ReadString());
					}
				}
			}
			NormalizeCombs();
		}
#endregion
	}
}
