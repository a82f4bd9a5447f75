/*
 * Connects a Windows Forms DataGridView to an SrtDbBase document for the one table chosen by
 * eMode. It provides clipboard and fill-down editing, adding and deleting rows, text search, row
 * validation and control of the current cell, and it forwards some mouse and key input to hWndSink
 * as posted window messages. Most edit operations first call EndEdit on the grid and give up when
 * it fails, so a pending cell edit is committed before the grid or the document changes. Row
 * operations gather the selected row indices into a RowIndexCollection and pass each index to Doc
 * or to ValidateRow. Most failures are caught and shown in a MessageBox rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Srt
{
	// .NET Grid control handler
	partial class GridCtlHandler
	{
		/// <summary>
		/// Window that receives the messages posted by AddProfs and by the mouse and key handlers.
		/// </summary>
		public unsafe WindowHandle* hWndSink;
		public SrtDbBase Doc;
		/// <summary>
		/// Selects which of the document's tables this grid shows. It is passed to Doc for row
		/// counts, adding rows, validation and column deletion, and AllowSelectedCombs checks it.
		/// </summary>
		public TableEnum eMode;
		private DataGridView m_Ctl;
		/// <summary>
		/// Remembered column index: SetCurrentCol(int) stores and clamps it, and AddProfs puts the
		/// new current cell in this column.
		/// </summary>
		private int m_iCurCol;
		/// <summary>
		/// Row index that SetCurrentCol clamps to the last row and then moves to.
		/// </summary>
		private int m_iCurRow;
		public GridCtlHandler()
		{
			eMode = default(TableEnum);
			m_iCurCol = 0;
			m_iCurRow = 0;
		}
		/// <summary>
		/// Runs Doc.AutocompleteProf on each selected row index in the order the collection yields
		/// them, then repaints so the changed values show; unlike most operations here it does not
		/// call EndEdit first.
		/// </summary>
		public void AutoCompleteSelectedRows()
		{
			using (cliext.RowIndexCollection Rows = new cliext.RowIndexCollection())
			{
				Module1.InsertSelectedRowIndices(m_Ctl, Rows);
				cliext.CellIterator itEnd = Rows.make_iterator(Rows._Myhead);
				for (cliext.CellIterator it = Rows.begin(); !it.equal_to(ref itEnd); it = cliext.CellIterator.op_Increment(ref it))
				{
					int iRow = it._Mynode._Value;
					Doc.AutocompleteProf(iRow);
				}
				m_Ctl.Refresh();
			}
			GC.KeepAlive(this);
		}
		public void OnEditModeChanged()
		{
			// When editing is allowed, typing or F2 opens a cell editor; otherwise only code can
			// start an edit, so the user cannot change cells.
			if (Doc.bAllowEdit.op_Implicit())
				m_Ctl.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			else
				m_Ctl.EditMode = DataGridViewEditMode.EditProgrammatically;
			GC.KeepAlive(this);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CanCopy()
		{
			bool b = m_Ctl.SelectedCells.Count > 0;
			GC.KeepAlive(this);
			return b;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CanPaste()
		{
			if (Doc.bAllowEdit.op_Implicit())
			{
				// CurrentCellAddress is (-1, -1) when there is no current cell, so both checks
				// together require one.
				if (m_Ctl.CurrentCellAddress.Y >= 0 && m_Ctl.CurrentCellAddress.X >= 0)
				{
					bool b = Clipboard.ContainsText();
					GC.KeepAlive(this);
					return b;
				}
			}
			GC.KeepAlive(this);
			return false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CanCut()
		{
			if (Doc.bAllowEdit.op_Implicit())
			{
				if (m_Ctl.CurrentCellAddress.Y >= 0 && m_Ctl.CurrentCellAddress.X >= 0)
				{
					return true;
				}
			}
			GC.KeepAlive(this);
			return false;
		}
		public void FillDown()
		{
			try
			{
				// EndEdit commits the current cell's pending edit first, so the value copied below
				// is the committed one; if EndEdit fails, nothing is filled.
				if (CanFillDown() && m_Ctl.EndEdit())
				{
					using (SwitchOffBool t = new SwitchOffBool(Doc.bHandleModified))
					{
						object value = m_Ctl.CurrentCell.Value;
						System.Windows.Forms.DataGridViewSelectedCellCollection cells = m_Ctl.SelectedCells;
						bool bErr = false;
						int curCol = m_Ctl.CurrentCellAddress.X;
						int iCurRow = m_Ctl.CurrentCellAddress.Y;
						foreach (DataGridViewCell cell in cells)
						{
							try
							{
								// Only cells in the current column but another row are written,
								// above as well as below: with the current cell at column 2, row 3
								// and a selection over rows 1 to 6 of columns 1 and 2, rows 1, 2,
								// 4, 5 and 6 of column 2 get its value and column 1 is untouched.
								if (cell.ColumnIndex == curCol && cell.RowIndex != iCurRow)
								{
									cell.Value = value;
								}
							}
							catch (Exception)
							{
								bErr = true;
							}
						}
						// Cells that refused the value are skipped, and they are reported together
						// in one message after the loop.
						if (bErr)
						{
							MessageBox.Show(Module1.Str(230));
						}
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			GC.KeepAlive(this);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool CanFillDown()
		{
			if (m_Ctl.CurrentCell == null)
			{
				GC.KeepAlive(this);
				return false;
			}
			// This is the same test FillDown applies. A true result means FillDown will try to
			// write at least one cell.
			foreach (DataGridViewCell cell in m_Ctl.SelectedCells)
			{
				int icolCur = m_Ctl.CurrentCellAddress.X;
				int irowCur = m_Ctl.CurrentCellAddress.Y;
				if (icolCur == cell.ColumnIndex && irowCur != cell.RowIndex)
				{
					GC.KeepAlive(this);
					return true;
				}
			}
			GC.KeepAlive(this);
			return false;
		}
		public void ValidateSelectedRows()
		{
			// Commits any pending edit first so rows are validated against their current values;
			// if that fails, no row is checked.
			if (!m_Ctl.EndEdit())
			{
				GC.KeepAlive(this);
				return;
			}
			using (cliext.RowIndexCollection Rows = new cliext.RowIndexCollection())
			{
				Module1.InsertSelectedRowIndices(m_Ctl, Rows);
				cliext.CellIterator itEnd = Rows.make_iterator(Rows._Myhead);
				for (cliext.CellIterator it = Rows.begin(); !it.equal_to(ref itEnd); it = cliext.CellIterator.op_Increment(ref it))
				{
					int i = it._Mynode._Value;
					ValidateRow(i);
				}
				m_Ctl.Refresh();
			}
			GC.KeepAlive(this);
		}
		/// <summary>
		/// szText is read up to its terminating null. Rows of the column FirstColumn returns are
		/// scanned from the top, and the first whose formatted text equals it exactly
		/// (case-sensitive) becomes current and is made the first displayed cell. With no match or
		/// no such column, nothing changes.
		/// </summary>
		public unsafe void SelectInFirstColumn(char* szText)
		{
			String value = new String(szText);
			DataGridViewColumn col = FirstColumn();
			if (col == null)
			{
				GC.KeepAlive(this);
				return;
			}
			int iCol = col.Index;
			int iRow = 0;
			for (int iCnt = m_Ctl.Rows.Count; iRow < iCnt; iRow++)
			{
				DataGridViewCell C = m_Ctl[iCol, iRow];
				if (C != null && C.FormattedValue != null && C.FormattedValue.ToString() == value)
				{
					m_Ctl.CurrentCell = C;
					m_Ctl.FirstDisplayedCell = m_Ctl.CurrentCell;
					break;
				}
			}
			GC.KeepAlive(this);
		}
		public void AllowSelectedCombs([MarshalAs(UnmanagedType.U1)] bool bAllow)
		{
			// Only the combs table is affected; in any other mode the call does nothing.
			if (eMode == TableEnum.TeCombs)
			{
				if (! m_Ctl.EndEdit())
				{
					GC.KeepAlive(this);
					return;
				}
				using (SwitchOffBool _sob_0 = new SwitchOffBool(Doc.bHandleModified))
				{
					using (cliext.RowIndexCollection Indices = new cliext.RowIndexCollection())
					{
						Module1.InsertSelectedRowIndices(m_Ctl, Indices);
						cliext.CellIterator itEnd = Indices.make_iterator(Indices._Myhead);
						for (cliext.CellIterator it = Indices.begin(); !it.equal_to(ref itEnd); it = cliext.CellIterator.op_Increment(ref it))
						{
							int Index = it._Mynode._Value;
							Doc.AllowComb(Index, bAllow);
						}
					}
				}
				m_Ctl.Refresh();
				GC.KeepAlive(this);
			}
			return;
		}
		public void UpdateFont()
		{
			// The result of EndEdit is ignored here, so the font changes even when a pending edit
			// could not be committed.
			m_Ctl.EndEdit();
			m_Ctl.Font = Doc.Notes.Font;
			m_Ctl.ColumnHeadersDefaultCellStyle.Font = Doc.Notes.Font;
			m_Ctl.Refresh();
			GC.KeepAlive(this);
			return;
		}
		public void Refresh()
		{
			if (!m_Ctl.EndEdit())
			{
				GC.KeepAlive(this);
				return;
			}
			m_Ctl.Refresh();
			GC.KeepAlive(this);
		}
		public void SetFocus()
		{
			if (m_Ctl != null)
				m_Ctl.Focus();
			GC.KeepAlive(this);
		}
		public String GetSortedCol()
		{
			DataGridViewColumn colSort = m_Ctl.SortedColumn;
			String res = null;
			if (colSort != null)
				res = colSort.Name;
			GC.KeepAlive(this);
			return res;
		}
		public int GetCurrentRow()
		{
			int res = m_Ctl.CurrentCellAddress.Y;
			GC.KeepAlive(this);
			return res;
		}
		public int GetCurrentColumn()
		{
			int iCol = m_Ctl.CurrentCellAddress.X;
			// Returns the column's display position rather than its index; the two differ once
			// columns are reordered, and ColumnDelete hands this value to Doc.DeleteColumn. It
			// needs a current cell: with none, X is -1 and the Columns indexer throws.
			int res = m_Ctl.Columns[iCol].DisplayIndex;
			GC.KeepAlive(this);
			return res;
		}
		private void SetCurrentCol()
		{
			// Clamps the remembered position to the grid, so m_iCurCol 7 with 5 columns becomes 4.
			// With no columns or no rows the clamp gives -1 and the current cell is left alone, as
			// it is for a negative column passed to SetCurrentCol(int).
			if (m_iCurCol >= m_Ctl.ColumnCount)
				m_iCurCol = m_Ctl.ColumnCount - 1;
			if (m_iCurRow >= m_Ctl.RowCount)
				m_iCurRow = m_Ctl.RowCount - 1;
			if (m_iCurCol > -1 && m_iCurRow > -1)
				m_Ctl.CurrentCell = m_Ctl[m_iCurCol, m_iCurRow];
			GC.KeepAlive(this);
			return;
		}
		public void SetCurrentCol(int iCol)
		{
			m_iCurCol = iCol;
			SetCurrentCol();
			return;
		}
		public void DeleteSelectedRows()
		{
			try
			{
				// Rows are deleted only when editing is allowed and the document allows adding
				// rows to this table.
				if (Doc.bAllowEdit.op_Implicit() && Doc.AllowAddRows(eMode))
				{
					using (SwitchOffBool _sob_0 = new SwitchOffBool(Doc.bHandleModified))
					{
						if (m_Ctl.EndEdit())
						{
							using (cliext.RowIndexCollection iRows = new cliext.RowIndexCollection())
							{
								Module1.InsertSelectedRowIndices(m_Ctl, iRows);
								// Walks the indices from the back so that, with them held in
								// ascending order, removing a row does not shift the indices still
								// to be removed; the end iterator is fetched again on each pass.
								for (cliext.ReverseCellIterator it = iRows.rbegin(); ; it.next())
								{
									cliext.ReverseCellIterator itEnd = iRows.rend();
									if (it.op_Equality(ref itEnd))
										break;
									int iRow = it.get_ref();
									m_Ctl.Rows.RemoveAt(iRow);
								}
								// Called once after all removals, not once per row.
								Doc.OnRowsCountChanged(eMode);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			GC.KeepAlive(this);
		}
		public unsafe void ClearSelectedCells(bool* bErrs)
		{
			bErrs[0] = false;
			if (Doc.bAllowEdit.op_Implicit())
			{
				if (m_Ctl.EndEdit())
				{
					// A cell whose Value is null throws in GetType and counts as a failure, and
					// pointer types are left as they are. Convert.ChangeType turns 0 into 0.0 for
					// a double but throws for a type such as DateTime, which also sets the flag.
					foreach (DataGridViewCell cell in m_Ctl.SelectedCells)
					{
						try
						{
							// The cleared value depends on the cell's current type: strings become
							// empty, bools become false, and other non-pointer types get their type's 0. A
							// failing cell sets bErrs[0] and the rest are still cleared.
							Type Tp = cell.Value.GetType();
							if (Tp == typeof(String))
							{
								cell.Value = "";
							}
							else if (Tp == typeof(bool))
							{
								cell.Value = false;
							}
							else if (!Tp.IsPointer)
							{
								cell.Value = Convert.ChangeType(0, Tp);
							}
						}
						catch (Exception)
						{
							bErrs[0] = true;
						}
					}
					GC.KeepAlive(this);
					return;
				}
			}
			GC.KeepAlive(this);
			return;
		}
		/// <summary>
		/// Writes the clipboard's text, lines of tab-separated values, into the cells from the
		/// current one on: a line a row down, its values rightwards in display order; what falls
		/// outside the grid is dropped. Each value is parsed as the grid parses a typed one, and
		/// a cell that refuses its value (or is read-only) sets bErrs[0] while the others still
		/// take theirs.
		/// </summary>
		public unsafe void Paste(bool* bErrs)
		{
			bErrs[0] = false;
			if (!CanPaste() || !m_Ctl.EndEdit())
			{
				GC.KeepAlive(this);
				return;
			}
			// Line endings are normalized and trailing newlines trimmed, so a final newline adds
			// no empty row. For example, "a\tb\r\nc\r\n" gives the lines "a\tb" and "c"; with the
			// current cell at column X, row 5, row 5 gets a in X and b in the next column, and row
			// 6 gets c in X.
			string[] Lines = Clipboard.GetText().Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
			int iRow = m_Ctl.CurrentCellAddress.Y;
			// Lines past the last grid row are dropped, and each line starts again at the current
			// cell's column.
			for (int i = 0; i < Lines.Length && iRow + i < m_Ctl.RowCount; i++)
			{
				DataGridViewColumn Col = m_Ctl.CurrentCell.OwningColumn;
				foreach (string Value in Lines[i].Split('\t'))
				{
					if (Col == null)
						break;
					DataGridViewCell C = m_Ctl[Col.Index, iRow + i];
					try
					{
						if (C.ReadOnly)
							bErrs[0] = true;
						else
							C.Value = C.ParseFormattedValue(Value, C.InheritedStyle, null, null);
					}
					catch (Exception)
					{
						bErrs[0] = true;
					}
					Col = NextColumn(Col);
				}
				// Each row that received a line goes through AfterRowEdit, even when all of its
				// cells failed.
				AfterRowEdit(iRow + i);
			}
			m_Ctl.Refresh();
			GC.KeepAlive(this);
		}
		public void NewLine()
		{
			try
			{
				if (Doc.bAllowEdit.op_Implicit() && Doc.AllowAddRows(eMode))
				{
					if (m_Ctl.EndEdit())
					{
						// With columns present, the last grid row in the first column becomes
						// current and visible, and an edit starts in it with its text selected.
						// With no columns, a record is added straight to the table and the grid is
						// rebound through SetMode after its DataSource was cleared.
						if (m_Ctl.Columns.Count != 0)
						{
							int iCol = FirstColumn().Index;
							m_Ctl.FirstDisplayedCell = m_Ctl[iCol, m_Ctl.RowCount - 1];
							m_Ctl.CurrentCell = m_Ctl[iCol, m_Ctl.RowCount - 1];
							m_Ctl.BeginEdit(true);
						}
						else
						{
							using (SwitchOffBool _sob_0 = new SwitchOffBool(Doc.bHandleModified))
							{
								m_Ctl.DataSource=null;
								Doc.GetTable(eMode).AddNew();
								Doc.OnRowsCountChanged(eMode);
								SetMode(eMode);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			GC.KeepAlive(this);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool FindTextW(char* szText, [MarshalAs(UnmanagedType.U1)] bool bFullWord)
		{
			try
			{
				if (!m_Ctl.EndEdit())
				{
					return false;
				}
				// Case is ignored by lowering both sides. With bFullWord the whole cell text must
				// equal the search text; otherwise the search text may occur anywhere in it.
				string value = new String(szText);
				value = value.ToLower();
				int curCol = m_Ctl.CurrentCellAddress.X;
				int curRow = m_Ctl.CurrentCellAddress.Y;
				// Scanning starts on the row after the current one, wrapping to row 0. It runs
				// down the current column and then through the following columns, wrapping from
				// the last to FirstColumn, for ColumnCount times RowCount cells. With 4 rows and
				// row 1 current, each column is read in the order 2, 3, 0, 1, so the current cell
				// itself is checked last.
				curRow = (curRow + 1 < m_Ctl.RowCount) ? (curRow + 1) : 0;
				for (int j = 0, cols=m_Ctl.ColumnCount; j < cols; ++j)
				{
					for (int i = 0, rows = m_Ctl.RowCount; i < rows; ++i)
					{
						DataGridViewCell C = m_Ctl[curCol, curRow];
						if (C != null && C.FormattedValue != null)
						{
							String Value = C.FormattedValue.ToString().ToLower();
							bool res;
							if (bFullWord)
								res = Value == value;
							else
								res = Value.Contains(value);
							if (res)
							{
								m_Ctl.CurrentCell = C;
								m_Ctl.FirstDisplayedCell = m_Ctl.CurrentCell;
								return true;
							}
						}
						curRow = (curRow + 1 < m_Ctl.RowCount) ? (curRow + 1) : 0;
					}
					DataGridViewColumn col = m_Ctl.Columns[curCol];
					col = NextColumn(col);
					if(col == null)
						col = FirstColumn();
					curCol = col.Index;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
			GC.KeepAlive(this);
			return false;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool ColumnDelete()
		{
			if (!m_Ctl.EndEdit())
			{
				GC.KeepAlive(this);
				return false;
			}
			Doc.DeleteColumn(eMode, GetCurrentColumn());
			GC.KeepAlive(this);
			return true;
		}
		public unsafe WindowHandle* GetHwnd()
		{
			// Reading Handle creates the control's window if it does not exist yet.
			void* ptr = (void*)m_Ctl.Handle;
			GC.KeepAlive(this);
			return (WindowHandle*)ptr;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool EndEdit()
		{
			bool b = m_Ctl.EndEdit();
			GC.KeepAlive(this);
			return b;
		}
		public unsafe void AddProfs(System.Collections.IList Profs)
		{
			try
			{
				if (! m_Ctl.EndEdit())
				{
					GC.KeepAlive(this);
					return;
				}
				System.ComponentModel.IBindingList Tbl = Doc.GetTable(eMode);
				// If the current cell is in the last grid row, the pending new row at that index
				// is cancelled first, when the table supports ICancelAddNew.
				if (GetCurrentRow() == m_Ctl.RowCount - 1)
				{
					object obj = Tbl as System.ComponentModel.ICancelAddNew;
					if (obj != null)
						((System.ComponentModel.ICancelAddNew)obj).CancelNew(GetCurrentRow());
				}
				using (SwitchOffBool _sob_0= new SwitchOffBool(Doc.bHandleModified))
				{
					Doc.AddProfs(Profs);
					Doc.OnRowsCountChanged(eMode);
					// The new current cell is the table's last row in the remembered column
					// m_iCurCol.
					m_Ctl.CurrentCell = m_Ctl[m_iCurCol, Tbl.Count - 1];
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString());
			}
			finally
			{
				m_Ctl.Refresh();
			}
			// Posted, with eMode as wParam, whenever EndEdit succeeded, even after an exception
			// was caught and shown.
			Module1.PostMessageW(hWndSink, 1058U, (uint)eMode, 0);
			GC.KeepAlive(this);
		}
		unsafe void Grid_MouseClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
				Module1.PostMessageW(hWndSink, 1059U, 0U, 0);
			GC.KeepAlive(this);
			return;
		}
		unsafe void Grid_KeyDown(System.Object sender, KeyEventArgs e)
		{
			// Shift+F10 without Alt or Ctrl and the Apps key with no modifiers are forwarded as
			// two different messages; the event is not marked handled, so the grid still sees the
			// key.
			if (e.KeyCode == Keys.F10 && e.Shift && !e.Alt && !e.Control)
			{
				Module1.PostMessageW(hWndSink, 1060U, 0U, 0);
			}
			else if (e.KeyCode == Keys.Apps && e.Modifiers == Keys.None)
			{
				Module1.PostMessageW(hWndSink, 1061U, 0U, 0);
			}
			GC.KeepAlive(this);
			return;
		}
		private void ValidateRow(int iRow)
		{
			// Old error texts on the row and on all its cells are cleared first, so only what
			// Doc.Validate reports now is shown.
			List<SrtDbBase.Error> Errors = new List<SrtDbBase.Error>();
			Doc.Validate(eMode, iRow, Errors);
			System.Windows.Forms.DataGridViewRow Row = m_Ctl.Rows[iRow];
			Row.ErrorText = "";
			foreach (System.Windows.Forms.DataGridViewCell C in Row.Cells)
			{
				C.ErrorText = "";
			}
			bool bCellErrs = false;
			foreach (SrtDbBase.Error error in Errors)
			{
				string field = error.Field;
				// An error that names a field goes to the cell of the column with that name, and
				// any other error goes to the row; each text ends with a newline. For example, one
				// error on "Name" and one with no field give the Name cell "msg1\n" and the row
				// "msg2\n" followed by Str(186), which is appended only when some cell got an
				// error.
				if (field != null && field.Length > 0)
				{
					System.Windows.Forms.DataGridViewCell Cell = Row.Cells[field];
					Cell.ErrorText += (error.Text + "\n");
					bCellErrs = true;
				}
				else
				{
					Row.ErrorText += (error.Text + "\n");
				}
			}
			if (bCellErrs)
			{
				Row.ErrorText += Module1.Str(186);
			}
			GC.KeepAlive(this);
			return;
		}
	}
}
