/*
 * Exercises the custom database kind, where the user defines the columns, both on SrtDbCust
 * directly and through MainForm. Rows expose user columns as properties of their type descriptor,
 * which is why Value and SetValue go through TypeDescriptor. Columns are addressed by index, so
 * inserting or deleting one shifts the ones after it. Files go to unique temp paths and are
 * deleted in finally.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Srt;
using Xunit;

namespace Tests.Srt
{
	// custom databases (SrtDbCust): user-defined columns, undo and .srt files
	public class CustTests
	{
		static object Value(IList Table, int iRow, string strCol)
		{
			// Throws NullReferenceException if the row has no column of that name, since the
			// collection's indexer then gives null.
			return TypeDescriptor.GetProperties(Table[iRow])[strCol].GetValue(Table[iRow]);
		}
		static void SetValue(IList Table, int iRow, string strCol, object Val)
		{
			TypeDescriptor.GetProperties(Table[iRow])[strCol].SetValue(Table[iRow], Val);
		}

		[Fact]
		public unsafe void ColumnsAreInsertedChangedAndDeletedWithTheRows()
		{
			using (SrtDbBase Db = SrtDbBase.CreateNew(0, true))
			{
				Assert.IsType<SrtDbCust>(Db);
				// The two rows are added first, so the columns inserted later must give values to
				// rows that already exist.
				Db.AddRows(TableEnum.TeMaterials, 2);
				IList Mats = Db.GetTable(TableEnum.TeMaterials);
				// the material's name is column 0, so the added columns start at 1
				Assert.False(Db.CanEditCol(TableEnum.TeMaterials, 0));
				Db.InsertColumn(TableEnum.TeMaterials, "Ry", "yield", ColumnEnum.CE_Double, 1, new UnitsAttribute("Material properties", "StressLimit"));
				SetValue(Mats, 0, "Ry", 3.0);
				SetValue(Mats, 1, "Ry", 2.5);
				// inserted before Ry, which keeps its values
				Db.InsertColumn(TableEnum.TeMaterials, "Grade", "", ColumnEnum.CE_String, 1, null);
				Assert.Equal("", Value(Mats, 0, "Grade"));
				Assert.Equal(3.0, Value(Mats, 0, "Ry"));
				// A second column named Ry is refused, even with another type.
				Assert.Throws<Exception>(() => Db.InsertColumn(TableEnum.TeMaterials, "Ry", "", ColumnEnum.CE_Int, 1, null));

				// Ry is column 2 now; a whole-number type converts its values
				string strTitle = null, strDescr = null;
				ColumnEnum eType;
				UnitsAttribute Units = null;
				Db.GetColumnData(TableEnum.TeMaterials, 2, ref strTitle, ref strDescr, &eType, ref Units);
				Assert.Equal(new object[] { "Ry", "yield", ColumnEnum.CE_Double, "StressLimit" }, new object[] { strTitle, strDescr, eType, Units.Kind });
				// Renamed and retyped at once: the asserts below expect 3.0 to become 3 and 2.5 to
				// become 0.
				Db.SetColumnData(TableEnum.TeMaterials, 2, "Ry2", strDescr, ColumnEnum.CE_Int, Units);
				Assert.Equal(3, Value(Mats, 0, "Ry2"));
				Assert.Equal(0, Value(Mats, 1, "Ry2"));

				// Index 1 is Grade, so only Name and the renamed Ry2 remain.
				Db.DeleteColumn(TableEnum.TeMaterials, 1);
				Assert.Equal(new[] { "Name", "Ry2" }, TypeDescriptor.GetProperties(Mats[0]).Cast<PropertyDescriptor>().Select(p => p.Name));
				Assert.Equal(3, Value(Mats, 0, "Ry2"));
				// With two columns left, index 2 no longer exists.
				Assert.False(Db.CanEditCol(TableEnum.TeMaterials, 2));
			}
		}

		// a picture pasted into the profiles table is shown, saved and there again after opening
		[Fact]
		public void PastedPictureIsShownSavedAndOpened()
		{
			string strPath = Path.Combine(Path.GetTempPath(), "SrtPic" + Guid.NewGuid().ToString("N") + ".srt");
			try
			{
				using (MainForm F = new MainForm())
				using (Bitmap Pic = new Bitmap(8, 6))
				{
					// Reading Handle creates the form's window without showing it.
					IntPtr h = F.Handle;
					F.NewDoc(MainForm.c_iCustKind);
					// One red pixel at (2, 3) of the 8×6 bitmap is what must survive the save and
					// the reopen.
					Pic.SetPixel(2, 3, Color.Red);
					// under the image's type name, which Mono's clipboard carries and .NET's maps to
					// the image format
					Clipboard.SetData(typeof(Bitmap).FullName, Pic);
					F.PastePicture();
					Assert.Equal(Pic.Size, F.m_Pic.Image.Size);
					Assert.True(F.SaveAs(strPath));
					// The pixel check comes after the reopen, so it tests what the file kept.
					F.OpenFile(strPath);
					Assert.Equal(Color.Red.ToArgb(), ((Bitmap)F.m_Pic.Image).GetPixel(2, 3).ToArgb());
				}
			}
			finally
			{
				File.Delete(strPath);
			}
		}

		// two columns of different types, rows with values, saved, opened again, a column
		// deleted and the deletion undone
		[Fact]
		public unsafe void CustomDatabaseIsSavedOpenedAndItsColumnDeletionUndone()
		{
			string strPath = Path.Combine(Path.GetTempPath(), "SrtCust" + Guid.NewGuid().ToString("N") + ".srt");
			try
			{
				using (MainForm F = new MainForm())
				{
					IntPtr h = F.Handle;
					F.NewDoc(MainForm.c_iCustKind);
					F.AllowEdit(true);
					F.InsertColumn("Name", "", ColumnEnum.CE_String, 0, null);
					F.InsertColumn("H", "height", ColumnEnum.CE_Double, 1, new UnitsAttribute("Cross Section", "Dimensions"));
					Assert.Equal(new[] { "Name", "H" }, F.m_Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
					F.AddRow();
					F.AddRow();
					F.m_Grid.EndEdit();
					// Cells are indexed [column, row]. Row 0 gets A and H 0.2; row 1 gets only B,
					// so its H reads 0.0 after reopening.
					F.m_Grid[0, 0].Value = "A";
					F.m_Grid[1, 0].Value = 0.2;
					F.m_Grid[0, 1].Value = "B";
					// With one material row, the combinations table lists one row for each
					// profile.
					F.SetMode(TableEnum.TeMaterials);
					F.AddRow();
					F.SetMode(TableEnum.TeCombs);
					// a custom profile goes by its first column
					Assert.Equal(new[] { "A", "B" }, F.m_Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Profile"].Value));
					F.SetMode(TableEnum.TeProfiles);
					// SaveToFile takes a char pointer, so the path string is pinned with fixed for
					// the call.
					fixed (char* p = strPath)
						F.m_Doc.SaveToFile(p);

					F.SetDoc(SrtDbBase.OpenFile(strPath), strPath);
					IList Profs = F.m_Doc.GetTable(TableEnum.TeProfiles);
					Assert.Equal(new object[] { "A", 0.2, "B", 0.0 }, new[] { Value(Profs, 0, "Name"), Value(Profs, 0, "H"), Value(Profs, 1, "Name"), Value(Profs, 1, "H") });
					Assert.Equal("Dimensions", F.m_Doc.GetUnitsAttribute(TableEnum.TeProfiles, "H").Kind);

					// A current cell in column 0 makes DeleteColumn remove Name and leave H.
					F.m_Grid.CurrentCell = F.m_Grid[0, 1];
					F.DeleteColumn();
					Assert.Equal(new[] { "H" }, F.m_Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
					// Undoing to state 0 brings back the Name column and both rows' values.
					F.UndoToState(0);
					Profs = F.m_Doc.GetTable(TableEnum.TeProfiles);
					Assert.Equal(new[] { "Name", "H" }, F.m_Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
					Assert.Equal("B", F.m_Grid[0, 1].Value);
					Assert.Equal(0.2, Value(Profs, 0, "H"));
				}
			}
			finally
			{
				File.Delete(strPath);
			}
		}
	}
}
