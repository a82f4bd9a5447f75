/*
 * Drives the main window through its commands (adding, deleting, clearing, copying, pasting,
 * filling, finding, sorting, menu entries and refused input) and checks each result against the
 * document's tables and the undo history. Every test starts from Open, which creates the window
 * without showing it and sets names by writing grid cells, so the values pass through the grid
 * into the table. Undo counts are compared with the count taken just before the command, because
 * Open has already recorded states. Tests that raise message boxes close them from a WinForms
 * Timer, which ticks on the same thread while the box's modal loop pumps messages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Srt;
using Xunit;

namespace Tests.Srt
{
	// MainForm, which joins GridCtlHandler on its grid, the database and UndoManager
	public class StartTests
	{
		// a hidden main window with a new I-beam database, editing allowed, one steel grade and
		// the profiles named in strNames
		static MainForm Open(params string[] strNames)
		{
			MainForm F = new MainForm();
			// Reading Handle creates the native window without showing the form; the value itself
			// is not used.
			IntPtr h = F.Handle;
			F.NewDoc(300);
			F.AllowEdit(true);
			F.SetMode(TableEnum.TeMaterials);
			F.AddRow();
			F.SetMode(TableEnum.TeProfiles);
			foreach (string strName in strNames)
			{
				F.AddRow();
				// AddRow leaves the new row's cell in edit mode, so the edit is committed before
				// the name is written.
				F.m_Grid.EndEdit();
				// The row just added is the last grid row.
				Cell(F, "Name", F.m_Grid.RowCount - 1).Value = strName;
			}
			return F;
		}

		static DataGridViewCell Cell(MainForm F, string strCol, int iRow)
		{
			// Columns[strCol] returns null for an unknown name, so a misspelt column fails here
			// with a NullReferenceException.
			return F.m_Grid[F.m_Grid.Columns[strCol].Index, iRow];
		}

		static string[] Names(MainForm F)
		{
			// Reads the document's table rather than the grid, so checks see the stored names in
			// table order.
			return F.m_Doc.GetTable(TableEnum.TeProfiles).Cast<SrtProfileStdBase>().Select(p => p.Name).ToArray();
		}

		[Fact]
		public void NewDatabaseShowsItsProfilesAndPicture()
		{
			using (MainForm F = Open())
			{
				Assert.IsType<SrtDbStdI>(F.m_Doc);
				Assert.Same(F.m_Doc.GetTable(TableEnum.TeProfiles), F.m_Grid.DataSource);
				Assert.NotNull(F.m_Pic.Image);
				Assert.Equal("Srt - I (new) - Profiles", F.Text);
			}
		}

		[Fact]
		public void AddRowIsOneUndoState()
		{
			using (MainForm F = Open())
			{
				int iStates = F.m_Undo.GetUndoStateCount();
				F.AddRow();
				F.m_Grid.EndEdit();
				Assert.Equal(iStates + 1, F.m_Undo.GetUndoStateCount());
				// Index 0 names the newest state; UndoToState(0) in the later tests therefore
				// undoes only the last command.
				Assert.Equal("Add row", F.m_Undo.GetUndoStateName(0));
			}
		}

		[Fact]
		public void AllowEditingOpensTheGrid()
		{
			using (MainForm F = Open())
			{
				F.AllowEdit(false);
				Assert.True(F.m_Grid.ReadOnly);
				F.AllowEdit(true);
				Assert.False(F.m_Grid.ReadOnly);
				Assert.Equal(DataGridViewEditMode.EditOnKeystrokeOrF2, F.m_Grid.EditMode);
			}
		}

		[Fact]
		public void AddedProfilesGetTheirCombinations()
		{
			using (MainForm F = Open("I10"))
			{
				F.AddRow();
				Assert.Equal(2, F.m_Grid.RowCount);
				Assert.True(F.m_Grid.IsCurrentCellInEditMode);
				F.SetMode(TableEnum.TeCombs);
				Assert.Same(F.m_Doc.GetTable(TableEnum.TeCombs), F.m_Grid.DataSource);
				// With two profiles the combinations table also has two rows.
				Assert.Equal(2, F.m_Grid.RowCount);
				Assert.NotNull(F.m_Pic.Image);
			}
		}

		[Fact]
		public void EditIsUndoneAndRedone()
		{
			using (MainForm F = Open("I10"))
			{
				Cell(F, "Name", 0).Value = "I12";
				F.UndoToState(0);
				Assert.Equal(new[] { "I10" }, Names(F));
				Assert.Same(F.m_Doc.GetTable(TableEnum.TeProfiles), F.m_Grid.DataSource);
				F.RedoToState(0);
				Assert.Equal(new[] { "I12" }, Names(F));
			}
		}

		[Fact]
		public void DeletedRowsComeBackWithUndo()
		{
			using (MainForm F = Open("I10", "I20", "I30"))
			{
				F.m_Grid.CurrentCell = Cell(F, "Name", 1);
				// DeleteRows removes the row of the current cell, I20, and the combinations table
				// drops to two rows with it.
				F.DeleteRows();
				Assert.Equal(new[] { "I10", "I30" }, Names(F));
				Assert.Equal(2, F.m_Doc.GetTable(TableEnum.TeCombs).Count);
				F.UndoToState(0);
				Assert.Equal(new[] { "I10", "I20", "I30" }, Names(F));
			}
		}

		[Fact]
		public void ClearEmptiesTheSelectedCells()
		{
			using (MainForm F = Open("I10"))
			{
				Cell(F, "H", 0).Value = 100.0;
				F.m_Grid.CurrentCell = Cell(F, "Name", 0);
				Cell(F, "H", 0).Selected = true;
				// The current Name cell and the selected H cell are both emptied: the name becomes
				// "" and H becomes 0.0; ClearCells returns false on this successful run.
				Assert.False(F.ClearCells());
				Assert.Equal(new[] { "" }, Names(F));
				Assert.Equal(0.0, ((SrtProfileI)F.m_Doc.GetTable(TableEnum.TeProfiles)[0]).H);
			}
		}

		// the name and H of the first row copied into the second, then undone
		[Fact]
		public void CopiedCellsArePastedIntoAnotherRowAndUndone()
		{
			using (MainForm F = Open("I10", "I20"))
			{
				Cell(F, "H", 0).Value = 100.0;
				F.m_Grid.CurrentCell = Cell(F, "Name", 0);
				Cell(F, "H", 0).Selected = true;
				F.Copy();
				F.m_Grid.CurrentCell = Cell(F, "Name", 1);
				// The copied block, Name and H of row 0, lands in row 1 starting at the current
				// cell, and one undo step takes both values back.
				Assert.False(F.Paste());
				Assert.Equal(new[] { "I10", "I10" }, Names(F));
				Assert.Equal(100.0, ((SrtProfileI)F.m_Doc.GetTable(TableEnum.TeProfiles)[1]).H);
				F.UndoToState(0);
				Assert.Equal(new[] { "I10", "I20" }, Names(F));
				Assert.Equal(0.0, ((SrtProfileI)F.m_Doc.GetTable(TableEnum.TeProfiles)[1]).H);
			}
		}

		[Fact]
		public void CutEmptiesTheCellsItCopied()
		{
			using (MainForm F = Open("I10"))
			{
				F.m_Grid.CurrentCell = Cell(F, "Name", 0);
				Assert.False(F.Cut());
				// TrimEnd drops the line break that follows the copied text.
				Assert.Equal("I10", Clipboard.GetText().TrimEnd());
				Assert.Equal(new[] { "" }, Names(F));
				Assert.Equal("Cut", F.m_Undo.GetUndoStateName(0));
			}
		}

		[Fact]
		public void FillDownCopiesTheCurrentValue()
		{
			using (MainForm F = Open("I10", "I20", "I30"))
			{
				Cell(F, "H", 0).Value = 100.0;
				F.m_Grid.CurrentCell = Cell(F, "H", 0);
				Cell(F, "H", 2).Selected = true;
				int iStates = F.m_Undo.GetUndoStateCount();
				// Only the selected H cell of row 2 receives 100.0; row 1 lies between but is not
				// selected, and the whole fill is one undo state.
				F.FillDown();
				Assert.Equal(100.0, ((SrtProfileI)F.m_Doc.GetTable(TableEnum.TeProfiles)[2]).H);
				Assert.Equal(0.0, ((SrtProfileI)F.m_Doc.GetTable(TableEnum.TeProfiles)[1]).H);
				Assert.Equal(iStates + 1, F.m_Undo.GetUndoStateCount());
			}
		}

		[Fact]
		public void FindGoesToTheNextMatch()
		{
			using (MainForm F = Open("I10", "I20", "I100"))
			{
				F.m_Grid.CurrentCell = Cell(F, "Name", 0);
				// The search starts after the current cell: from row 0, "10" first matches "I100"
				// in row 2; from row 2, "i10" with the flag set is found in row 0, so the search
				// wraps past the end.
				Assert.True(F.Find("10", false));
				Assert.Equal(2, F.m_Grid.CurrentCellAddress.Y);
				Assert.True(F.Find("i10", true));
				Assert.Equal(0, F.m_Grid.CurrentCellAddress.Y);
			}
		}

		[Fact]
		public void FindWithoutCurrentCellShowsTheMessage()
		{
			using (MainForm F = Open("I10"))
			{
				F.m_Grid.CurrentCell = null;
				bool bShown = false;
				using (Timer T = new Timer { Interval = 200 })
				{
					// closes the message box that FindTextW shows
					T.Tick += (s, e) =>
					{
						// ToList copies the matching forms first, because closing a box changes
						// Application.OpenForms while it is being enumerated.
						foreach (Form Box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
						{
							bShown = true;
							Box.Close();
						}
					};
					T.Start();
					Assert.False(F.Find("I10", false));
				}
				Assert.True(bShown);
			}
		}

		// a value that the cell refuses is told, the cell keeps its value and Save as runs after it
		[Fact]
		public void RefusedValueIsToldAndTheNextCommandRuns()
		{
			// A unique temporary file name keeps runs apart; the finally block deletes it even
			// when an assertion fails, and File.Delete does nothing if the file was never written.
			string strPath = Path.Combine(Path.GetTempPath(), "SrtRefused" + Guid.NewGuid().ToString("N") + ".srt");
			try
			{
				using (MainForm F = Open("I10"))
				{
					Cell(F, "H", 0).Value = 100.0;
					F.m_Grid.CurrentCell = Cell(F, "H", 0);
					F.m_Grid.BeginEdit(true);
					// "many" is not a number, so EndEdit returns false, the cell keeps 100.0 and
					// the refusal message box is raised.
					F.m_Grid.EditingControl.Text = "many";
					Form Box = null;
					using (Timer T = new Timer { Interval = 200 })
					{
						// closes the message box of the refused value
						T.Tick += (s, e) =>
						{
							// The box is remembered after it is first found, so the check after
							// EndEdit still sees it once it has been closed.
							Box = Box ?? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name.Contains("MessageBox"));
							if (Box != null && Box.Visible)
								Box.Close();
						};
						T.Start();
						Assert.False(F.m_Grid.EndEdit());
					}
					Assert.NotNull(Box);
					Assert.Equal(100.0, ((SrtProfileI)F.m_Doc.GetTable(TableEnum.TeProfiles)[0]).H);
					Assert.True(F.SaveAs(strPath));
					Assert.True(File.Exists(strPath));
				}
			}
			finally
			{
				File.Delete(strPath);
			}
		}

		[Fact]
		public void GoToSelectsTheNamedRow()
		{
			using (MainForm F = Open("I10", "I20", "I30"))
			{
				F.GoTo("I20");
				Assert.Equal(1, F.m_Grid.CurrentCellAddress.Y);
			}
		}

		[Fact]
		public void SelectedCombinationsAreAllowedAndForbidden()
		{
			using (MainForm F = Open("I10", "I20"))
			{
				F.SetMode(TableEnum.TeCombs);
				// Column 0 of row 1 is the second combination; AllowCombs changes only the
				// combination of the current cell, so the first stays false.
				F.m_Grid.CurrentCell = F.m_Grid[0, 1];
				F.AllowCombs(true);
				IBindingList Combs = F.m_Doc.GetTable(TableEnum.TeCombs);
				Assert.Equal(new[] { false, true }, Combs.Cast<SrtCombination>().Select(c => c.Allowed));
				F.AllowCombs(false);
				Assert.False(((SrtCombination)Combs[1]).Allowed);
			}
		}

		[Fact]
		public void SteelPropertyCountChangesTheGradesAndIsUndone()
		{
			using (MainForm F = Open("I10"))
			{
				F.SetMode(TableEnum.TeMaterials);
				// Changing the property count from 4 to 2 swaps the materials list from SrtSteelT4
				// to SrtSteelT2 rows, and one undo restores both the row type and the count of 4.
				F.SetSteelPropCount(2);
				Assert.IsType<SortableBindingList<SrtSteelT2>>(F.m_Grid.DataSource);
				F.UndoToState(0);
				Assert.IsType<SortableBindingList<SrtSteelT4>>(F.m_Grid.DataSource);
				Assert.Equal(4, F.m_Doc.Notes.iSteelPropCount);
			}
		}

		[Fact]
		public void ModulusTakesPositiveValuesOnly()
		{
			using (MainForm F = Open())
			{
				// SetValue parses the text and hands the number to the setter; the modulus setter
				// refuses -5, so false comes back, while 5e10 is stored and read back by GetG.
				Assert.False(MainForm.SetValue("-5", F.m_Doc.SetE));
				Assert.True(MainForm.SetValue("5e10", F.m_Doc.SetG));
				Assert.Equal(5e10, F.m_Doc.GetG());
			}
		}

		[Fact]
		public void FontGoesToTheGrid()
		{
			using (MainForm F = Open())
			{
				F.SetFont(new Font("Tahoma", 20));
				// Precision 0 rounds both sides to whole points before comparing.
				Assert.Equal(20, F.m_Grid.Font.SizeInPoints, 0);
			}
		}

		[Fact]
		public void HeaderSortOrdersTheRowsAndIsNoted()
		{
			using (MainForm F = Open("I30", "I10", "I20"))
			{
				F.m_Grid.EndEdit();
				int iStates = F.m_Undo.GetUndoStateCount();
				// Sorting by the header reorders the document's table, records the column name in
				// Notes.Sort and adds one undo state.
				F.m_Grid.Sort(F.m_Grid.Columns["Name"], ListSortDirection.Ascending);
				Assert.Equal(new[] { "I10", "I20", "I30" }, Names(F));
				Assert.Equal("Name", F.m_Doc.Notes.Sort);
				Assert.Equal(iStates + 1, F.m_Undo.GetUndoStateCount());
			}
		}

		[Fact]
		public void PostedTableChangeIsRecorded()
		{
			using (MainForm F = Open())
			{
				int iStates = F.m_Undo.GetUndoStateCount();
				unsafe
				{
					Module1.PostMessageW(F.m_Handler.hWndSink, 1058U, 0U, 0);
				}
				// PostMessageW only queues the message, so DoEvents is needed to dispatch it to
				// the handler's sink window before the count is read.
				Application.DoEvents();
				Assert.Equal(iStates + 1, F.m_Undo.GetUndoStateCount());
			}
		}

		// clicks the entry of the Data menu
		static void DataMenu(MainForm F, string strItem)
		{
			// Menu texts keep their & mnemonic marker, and Single throws unless exactly one entry
			// matches.
			ToolStripMenuItem Data = F.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(I => I.Text == "Da&ta");
			Data.DropDownItems.OfType<ToolStripMenuItem>().Single(I => I.Text == strItem).PerformClick();
		}

		[Fact]
		public void DataAutocompleteComputesTheSelectedRows()
		{
			using (MainForm F = Open("I20", "I20a"))
			{
				for (int i = 0; i < 2; i++)
				{
					Cell(F, "H", i).Value = 0.2;
					Cell(F, "Bf", i).Value = 0.1;
					Cell(F, "Tw", i).Value = 0.0056;
					Cell(F, "Tf", i).Value = 0.0085;
				}
				// Only row 1 holds the current cell, so only it is autocompleted: A = 0.0017 +
				// 0.183 × 0.0056 = 0.0027248, while row 0 keeps 0.0 despite the same dimensions.
				F.m_Grid.CurrentCell = Cell(F, "A", 1);
				DataMenu(F, "&Autocomplete selected rows");
				Assert.Equal(2 * 0.1 * 0.0085 + (0.2 - 2 * 0.0085) * 0.0056, (double)Cell(F, "A", 1).Value, 12);
				Assert.Equal(0.0, Cell(F, "A", 0).Value);
			}
		}

		[Fact]
		public void DataValidateMarksTheWrongCellsOfTheSelectedRows()
		{
			using (MainForm F = Open("I20"))
			{
				Cell(F, "H", 0).Value = 0.2;
				Cell(F, "Tw", 0).Value = -0.001;
				F.m_Grid.CurrentCell = Cell(F, "Tw", 0);
				DataMenu(F, "&Validate selected rows");
				// The error text ends with a line break; H in the same row holds a positive 0.2
				// and gets no text.
				Assert.Equal("The value must be positive.\n", Cell(F, "Tw", 0).ErrorText);
				Assert.Equal("", Cell(F, "H", 0).ErrorText);
			}
		}
	}
}
