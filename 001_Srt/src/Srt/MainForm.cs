using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Srt
{
	/// <summary>
	/// Main window in place of the MFC frame and views: the menu, the grid of the current table
	/// (driven by GridCtlHandler), the picture of the table and the undo history of the database.
	/// </summary>
	internal unsafe class MainForm : Form, IMessageSink
	{
		// codes of the standard kinds of SrtDbBase.CreateNew
		internal static readonly int[] s_iStdKinds = { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200, 1300, 1400, 1500 };
		static readonly string[] s_strTables = { "Profiles", "Steel grades", "Combinations" };
		const long c_iMaxUndoFileSize = 64L << 20;

		internal SrtDbBase m_Doc;
		internal UndoManager m_Undo;
		internal readonly GridCtlHandler m_Handler = new GridCtlHandler();
		internal readonly DataGridView m_Grid = new SrtGrid();
		internal readonly PictureBox m_Pic = new PictureBox();
		internal readonly Panel m_Sketch = new Panel();
		internal readonly ContextMenuStrip m_GridMenu = new ContextMenuStrip();
		readonly MenuStrip m_Menu = new MenuStrip();
		readonly List<Action> m_Updates = new List<Action>();
		ToolStripMenuItem m_FileMenu, m_NewMenu, m_UndoMenu, m_RedoMenu;
		string m_strPath;
		string m_strFind = "";
		bool m_bFullWord;
		// the formatted value of the cell whose editor is open, as the editor began
		object m_EditValue;

		public MainForm()
		{
			Size = new Size(1200, 640);
			m_Grid.Dock = DockStyle.Fill;
			// rows are added and deleted through the menu: Mono's new-row line and Delete key lose
			// or double the bound rows
			m_Grid.AllowUserToAddRows = false;
			m_Grid.AllowUserToDeleteRows = false;
			// Copy puts the selected cells alone on the clipboard, as Paste reads them
			m_Grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			m_Grid.CellValueChanged += Grid_CellValueChanged;
			m_Grid.CellBeginEdit += (s, e) => m_EditValue = m_Grid[e.ColumnIndex, e.RowIndex].FormattedValue;
			m_Grid.DataError += Grid_DataError;
			m_Grid.Sorted += Grid_Sorted;
			m_Pic.Dock = DockStyle.Right;
			m_Pic.Width = 260;
			m_Pic.SizeMode = PictureBoxSizeMode.Zoom;
			m_Pic.BorderStyle = BorderStyle.Fixed3D;
			// the sketch of the current profile, beside the picture
			m_Sketch.Dock = DockStyle.Right;
			m_Sketch.Width = 260;
			m_Sketch.BorderStyle = BorderStyle.Fixed3D;
			m_Sketch.BackColor = Color.White;
			m_Sketch.Paint += Sketch_Paint;
			m_Grid.CurrentCellChanged += (s, e) => m_Sketch.Invalidate();
			m_Handler.Attach(m_Grid);
			BuildMenu();
			Controls.Add(m_Grid);
			Controls.Add(m_Pic);
			Controls.Add(m_Sketch);
			Controls.Add(m_Menu);
			MainMenuStrip = m_Menu;
			UpdateView();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			m_Handler.hWndSink = (WindowHandle*)Handle.ToPointer();
		}

		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
				CloseDoc();
			base.Dispose(bDisposing);
		}

#region Menus
		// adds an item running f; fEnabled and fChecked are asked again each time a menu opens or
		// a Ctrl key is pressed; eKeys is set before the item is added, as Mono takes it then only
		ToolStripMenuItem Item(ToolStripItemCollection Items, string strText, Action f, Func<bool> fEnabled = null, Func<bool> fChecked = null, Keys eKeys = Keys.None)
		{
			ToolStripMenuItem I = new ToolStripMenuItem(strText) { ShortcutKeys = eKeys };
			if (f != null)
				I.Click += (s, e) => f();
			if (fEnabled != null)
				m_Updates.Add(() => I.Enabled = m_Doc != null && fEnabled());
			if (fChecked != null)
				m_Updates.Add(() => I.Checked = m_Doc != null && fChecked());
			Items.Add(I);
			return I;
		}

		ToolStripMenuItem TopMenu(string strText)
		{
			ToolStripMenuItem M = Item(m_Menu.Items, strText, null);
			M.DropDownOpening += (s, e) => UpdateMenus();
			return M;
		}

		void BuildMenu()
		{
			m_FileMenu = TopMenu("&File");
			m_NewMenu = Item(m_FileMenu.DropDownItems, "&New", null);
			foreach (int iCode in s_iStdKinds)
			{
				int i = iCode;
				Item(m_NewMenu.DropDownItems, KindName(iCode), () => NewDoc(i));
			}
			Item(m_NewMenu.DropDownItems, "Custom", () => NewDoc(c_iCustKind));
			Item(m_FileMenu.DropDownItems, "&Open...", () => OpenDlg(OpenFile));
			Item(m_FileMenu.DropDownItems, "&Save", () => Save(), () => true);
			Item(m_FileMenu.DropDownItems, "Save &as...", () => SaveAsDlg(), () => true);
			m_FileMenu.DropDownItems.Add(new ToolStripSeparator());
			Item(m_FileMenu.DropDownItems, "Export &KCC files...", ExportKccDlg, () => m_Doc is SrtDbStdBase && m_Handler.eMode == TableEnum.TeProfiles);
			Item(m_FileMenu.DropDownItems, "Add &profiles...", () => OpenDlg(AddProfs), () => m_Doc.bAllowEdit && m_Handler.eMode == TableEnum.TeProfiles);
			m_FileMenu.DropDownItems.Add(new ToolStripSeparator());
			Item(m_FileMenu.DropDownItems, "E&xit", Close);

			ToolStripItemCollection Edit = TopMenu("&Edit").DropDownItems;
			m_UndoMenu = Item(Edit, "&Undo", null);
			m_RedoMenu = Item(Edit, "&Redo", null);
			Edit.Add(new ToolStripSeparator());
			AddGridItems(Edit);
			AddGridItems(m_GridMenu.Items);
			m_GridMenu.Opening += (s, e) => UpdateMenus();
			// the picture panel's menu: a custom database keeps a picture for each table (Mono's
			// clipboard carries an image only under its type's name)
			ContextMenuStrip PicMenu = new ContextMenuStrip();
			Item(PicMenu.Items, "&Paste picture", PastePicture, () => Clipboard.ContainsImage() || Clipboard.ContainsData(typeof(Bitmap).FullName));
			PicMenu.Opening += (s, e) => UpdateMenus();
			m_Pic.ContextMenuStrip = PicMenu;

			ToolStripItemCollection Table = TopMenu("&Table").DropDownItems;
			for (int i = 0; i < s_strTables.Length; i++)
			{
				TableEnum eT = (TableEnum)i;
				Item(Table, s_strTables[i], () => SetMode(eT), () => true, () => m_Handler.eMode == eT);
			}

			ToolStripItemCollection Db = TopMenu("&Database").DropDownItems;
			ToolStripMenuItem Cnt = Item(Db, "Steel &properties", null, () => m_Doc.AllowChangeMatPropCnt() && m_Doc.bAllowEdit);
			for (int i = 1; i <= 4; i++)
			{
				int iCnt = i;
				Item(Cnt.DropDownItems, iCnt.ToString(), () => SetSteelPropCount(iCnt), null, () => m_Doc.Notes.iSteelPropCount == iCnt);
			}
			Item(Db, "&E...", () => AskValue("E", m_Doc.GetE(), m_Doc.SetE), () => true);
			Item(Db, "&G...", () => AskValue("G", m_Doc.GetG(), m_Doc.SetG), () => true);
			Item(Db, "&Density...", () => AskValue("Density", m_Doc.GetRo(), m_Doc.SetRo), () => true);
			Item(Db, "&Font...", FontDlg, () => true);

			ToolStripItemCollection Data = TopMenu("Da&ta").DropDownItems;
			Item(Data, "&Autocomplete selected rows", AutoComplete, () => m_Doc.bAllowEdit && m_Handler.eMode == TableEnum.TeProfiles);
			Item(Data, "&Validate selected rows", m_Handler.ValidateSelectedRows, () => true);
			Item(Data, "Validation &options...", () => m_Doc.ValidationOptionsDlg(), () => true);
			Item(Data, "Autocomplete &settings...", AutocompleteSettingsDlg, () => true);

			// the columns of a custom database (SupportConstructorMode); Edit and Delete act on the
			// current column
			ToolStripItemCollection Cols = TopMenu("&Columns").DropDownItems;
			Func<bool> fCol = () => m_Doc.bAllowEdit && m_Grid.CurrentCell != null && m_Doc.CanEditCol(m_Handler.eMode, m_Grid.CurrentCell.OwningColumn.DisplayIndex);
			Item(Cols, "&Insert...", () => ColumnDlg(false), () => m_Doc.SupportConstructorMode() && m_Doc.bAllowEdit);
			Item(Cols, "&Edit...", () => ColumnDlg(true), fCol);
			Item(Cols, "&Delete", DeleteColumn, fCol);
		}

		// the grid's entries, in the Edit menu and in the grid's context menu
		void AddGridItems(ToolStripItemCollection Items)
		{
			Func<bool> fEdit = () => m_Doc.bAllowEdit;
			Func<bool> fRows = () => m_Doc.bAllowEdit && m_Doc.AllowAddRows(m_Handler.eMode);
			Func<bool> fCombs = () => m_Handler.eMode == TableEnum.TeCombs && m_Doc.CanCombBeAllowed();
			Item(Items, "Allow &editing", () => AllowEdit(!m_Doc.bAllowEdit), () => true, fEdit);
			Item(Items, "Cu&t", () => ReportCells(Cut()), m_Handler.CanCut, null, Keys.Control | Keys.X);
			Item(Items, "C&opy", Copy, m_Handler.CanCopy, null, Keys.Control | Keys.C);
			Item(Items, "&Paste", () => ReportCells(Paste()), m_Handler.CanPaste, null, Keys.Control | Keys.V);
			Item(Items, "&Add row", AddRow, fRows);
			Item(Items, "&Delete rows", DeleteRows, fRows);
			Item(Items, "&Clear cells", () => ReportCells(ClearCells()), fEdit);
			Item(Items, "Fill do&wn", FillDown, () => m_Doc.bAllowEdit && m_Handler.CanFillDown());
			Item(Items, "&Find...", FindDlg, () => true);
			Item(Items, "&Go to name...", GoToDlg, () => true);
			Item(Items, "Allow com&binations", () => AllowCombs(true), fCombs);
			Item(Items, "Forbid comb&inations", () => AllowCombs(false), fCombs);
		}

		// a Ctrl shortcut runs by the enabled states of now, not of the menus' last opening; the
		// Ctrl key alone asks nothing, as Mono loses the modifier of the next key if the
		// clipboard is asked then
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if ((keyData & Keys.Control) != 0 && (keyData & Keys.KeyCode) != Keys.ControlKey)
				UpdateMenus();
			return base.ProcessCmdKey(ref msg, keyData);
		}

		void UpdateMenus()
		{
			foreach (Action f in m_Updates)
				f();
			FillStates(m_UndoMenu, m_Undo == null ? 0 : m_Undo.GetUndoStateCount(), i => m_Undo.GetUndoStateName(i), UndoToState);
			FillStates(m_RedoMenu, m_Undo == null ? 0 : m_Undo.GetRedoStateCount(), i => m_Undo.GetRedoStateName(i), RedoToState);
		}

		// lists the states to jump to, the nearest first
		void FillStates(ToolStripMenuItem M, int iCnt, Func<int, string> fName, Action<int> fGo)
		{
			M.DropDownItems.Clear();
			for (int i = 0; i < iCnt; i++)
			{
				int j = i;
				Item(M.DropDownItems, fName(i), () => fGo(j));
			}
			M.Enabled = iCnt > 0;
		}

		// offers File → New when the editor starts without a file
		internal void ShowNewMenu()
		{
			m_FileMenu.ShowDropDown();
			m_NewMenu.ShowDropDown();
		}

		static string KindName(int iCode)
		{
			using (SrtDbBase Db = SrtDbBase.CreateNew(iCode, false))
				return iCode + " " + Db.Notes.eProfType;
		}
#endregion

#region Database
		internal void NewDoc(int iCode)
		{
			SetDoc(SrtDbBase.CreateNew(iCode, true), null);
		}

		// asks a .srt file and hands it to fOpen (File → Open, File → Add profiles)
		void OpenDlg(Action<string> fOpen)
		{
			using (OpenFileDialog Dlg = new OpenFileDialog())
			{
				Dlg.Filter = "Srt (*.srt)|*.srt|*.*|*.*";
				if (Dlg.ShowDialog(this) == DialogResult.OK)
					fOpen(Dlg.FileName);
			}
		}

		/// <summary>
		/// The one place that opens a file (command line and File → Open).
		/// </summary>
		internal void OpenFile(string strPath)
		{
			SrtDbBase Db;
			try
			{
				Db = SrtDbBase.OpenFile(strPath);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, strPath + ": " + e.Message, "Srt");
				return;
			}
			SetDoc(Db, strPath);
		}

		// saves to the file the database was opened from or last saved to; asks one if none
		internal bool Save()
		{
			return m_strPath == null ? SaveAsDlg() : SaveAs(m_strPath);
		}

		bool SaveAsDlg()
		{
			using (SaveFileDialog Dlg = new SaveFileDialog())
			{
				Dlg.Filter = "Srt (*.srt)|*.srt|*.*|*.*";
				Dlg.DefaultExt = "srt";
				return Dlg.ShowDialog(this) == DialogResult.OK && SaveAs(Dlg.FileName);
			}
		}

		internal bool SaveAs(string strPath)
		{
			if (!m_Grid.EndEdit())
				return false;
			try
			{
				fixed (char* p = strPath)
					m_Doc.SaveToFile(p);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, strPath + ": " + e.Message, Text);
				return false;
			}
			m_strPath = strPath;
			UpdateView();
			return true;
		}

		void ExportKccDlg()
		{
			using (FolderBrowserDialog Dlg = new FolderBrowserDialog())
			{
				if (Dlg.ShowDialog(this) == DialogResult.OK)
					ExportKcc(Dlg.SelectedPath);
			}
		}

		// writes the KCC files of the profiles in the selected rows into strFolder
		internal void ExportKcc(string strFolder)
		{
			System.Collections.IList Profs = m_Doc.GetTable(TableEnum.TeProfiles);
			using (cliext.RowIndexCollection Rows = new cliext.RowIndexCollection())
			{
				Module1.InsertSelectedRowIndices(m_Grid, Rows);
				cliext.CellIterator itEnd = Rows.end();
				try
				{
					for (cliext.CellIterator it = Rows.begin(); !it.equal_to(ref itEnd); it = cliext.CellIterator.op_Increment(ref it))
						((SrtDbStdBase)m_Doc).SaveKccFile(strFolder, (SrtProfileStdBase)Profs[it._Mynode._Value]);
				}
				catch (Exception e)
				{
					MessageBox.Show(this, e.Message, Text);
				}
			}
		}

		// adds the profiles of the file strPath, a database of the same kind, to the profile
		// table; the combinations with the steel grades follow
		internal void AddProfs(string strPath)
		{
			SrtDbBase Other;
			try
			{
				Other = SrtDbBase.OpenFile(strPath);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, strPath + ": " + e.Message, Text);
				return;
			}
			using (Other)
			{
				if (Other.GetRowType(TableEnum.TeProfiles) != m_Doc.GetRowType(TableEnum.TeProfiles))
				{
					MessageBox.Show(this, strPath + ": the profiles are of another kind.", Text);
					return;
				}
				SetMode(TableEnum.TeProfiles);
				m_Handler.AddProfs(new System.Collections.ArrayList(Other.GetTable(TableEnum.TeProfiles)));
			}
		}

		// shows Doc (read from strPath, or new when strPath is null) in place of the current one
		internal void SetDoc(SrtDbBase Doc, string strPath)
		{
			CloseDoc();
			m_Doc = Doc;
			m_strPath = strPath;
			m_Handler.Doc = Doc;
			m_Undo = new UndoManager(Doc, c_iMaxUndoFileSize);
			NewState(strPath == null ? "New" : "Open");
			Icon = Icon.FromHandle(((Bitmap)Doc.CreateDefIcon()).GetHicon());
			SetMode(TableEnum.TeProfiles);
		}

		void CloseDoc()
		{
			if (m_Doc == null)
				return;
			m_Pic.Image = null;
			m_Grid.DataSource = null;
			m_Undo.Dispose();
			m_Doc.Dispose();
			m_Doc = null;
			m_Undo = null;
		}

		// shows table eMode in the grid; also rebinds the grid after the table was replaced
		internal void SetMode(TableEnum eMode)
		{
			m_Handler.SetMode(eMode);
			UpdateView();
		}

		// picture and title of the current table
		void UpdateView()
		{
			foreach (ToolStripItem I in m_Menu.Items)
				I.Enabled = I == m_FileMenu || m_Doc != null;
			if (m_Doc == null)
			{
				Text = "Srt";
				return;
			}
			TableEnum eMode = m_Handler.eMode;
			Text = "Srt - " + (m_strPath ?? (m_Doc is SrtDbCust ? "Custom" : m_Doc.Notes.eProfType.ToString()) + " (new)") + " - " + s_strTables[(int)eMode];
			// the standard kinds' GetPicture draws profiles and combinations only
			m_Pic.Image = eMode == TableEnum.TeMaterials && !(m_Doc is SrtDbCust) ? null : m_Doc.GetPicture(eMode);
			m_Sketch.Invalidate();
		}

		void NewState(string strName)
		{
			fixed (char* p = strName)
				m_Undo.NewState(p);
		}

		internal void UndoToState(int i)
		{
			m_Grid.CancelEdit();
			m_Undo.UndoToState(i);
			SetMode(m_Handler.eMode);
		}

		internal void RedoToState(int i)
		{
			m_Grid.CancelEdit();
			m_Undo.RedoToState(i);
			SetMode(m_Handler.eMode);
		}

		internal void SetSteelPropCount(int iCnt)
		{
			if (!m_Grid.EndEdit())
				return;
			m_Doc.SetNewSteelPropCount(iCnt);
			SetMode(m_Handler.eMode);
			NewState("Steel properties " + iCnt);
		}

		// asks a new value of E, G or the density and sets it with fSet
		void AskValue(string strName, double fVal, Func<double, bool> fSet)
		{
			bool b = false;
			string str = Ask(strName, fVal.ToString(), null, ref b);
			if (str != null && !SetValue(str, fSet))
				MessageBox.Show(this, strName + ": a positive number is expected.", Text);
		}

		internal static bool SetValue(string str, Func<double, bool> fSet)
		{
			double f;
			return double.TryParse(str, out f) && fSet(f);
		}

		void FontDlg()
		{
			using (FontDialog Dlg = new FontDialog())
			{
				Dlg.Font = m_Doc.Notes.Font;
				if (Dlg.ShowDialog(this) == DialogResult.OK)
					SetFont(Dlg.Font);
			}
		}

		internal void SetFont(Font F)
		{
			SrtLogFont Lf = SrtLogFont.FromFont(F);
			m_Doc.OnFontChanged((tagLOGFONTW*)&Lf);
			m_Handler.UpdateFont();
			NewState("Font");
		}
#endregion

#region Data
		internal void AutoComplete()
		{
			if (!m_Grid.EndEdit())
				return;
			using (new SwitchOffBool(m_Doc.bHandleModified))
				m_Handler.AutoCompleteSelectedRows();
			m_Sketch.Invalidate();
			NewState("Autocomplete");
		}

		void AutocompleteSettingsDlg()
		{
			using (AutocompleteSettingsDlg Dlg = new AutocompleteSettingsDlg(m_Doc))
				Dlg.ShowDialog(this);
			m_Sketch.Invalidate();
		}

		// the sketch of the profile in the current row
		void Sketch_Paint(object sender, PaintEventArgs e)
		{
			if (m_Doc == null || m_Handler.eMode != TableEnum.TeProfiles || m_Grid.CurrentCell == null)
				return;
			System.Collections.IList Table = m_Doc.GetTable(TableEnum.TeProfiles);
			if (m_Grid.CurrentCell.RowIndex < Table.Count)
				SrtSketchPainter.Draw(e.Graphics, m_Sketch.ClientRectangle, m_Doc, Table[m_Grid.CurrentCell.RowIndex]);
		}
#endregion

#region Columns
		// the code CreateNew makes a custom database of: any code that is not a standard kind
		internal const int c_iCustKind = 0;

		// shows the table again with its new columns
		void Rebind()
		{
			m_Grid.DataSource = null;
			SetMode(m_Handler.eMode);
		}

		// iOrder counts the grid's columns; the column count appends
		internal void InsertColumn(string strTitle, string strDescr, ColumnEnum eType, int iOrder, UnitsAttribute Units)
		{
			if (!m_Grid.EndEdit())
				return;
			m_Doc.InsertColumn(m_Handler.eMode, strTitle, strDescr, eType, iOrder, Units);
			Rebind();
			NewState("Insert column " + strTitle);
		}

		// changes the current column
		internal void SetColumn(string strTitle, string strDescr, ColumnEnum eType, UnitsAttribute Units)
		{
			if (!m_Grid.EndEdit())
				return;
			m_Doc.SetColumnData(m_Handler.eMode, m_Handler.GetCurrentColumn(), strTitle, strDescr, eType, Units);
			Rebind();
			NewState("Edit column " + strTitle);
		}

		internal void DeleteColumn()
		{
			if (!m_Handler.ColumnDelete())
				return;
			Rebind();
			NewState("Delete column");
		}

		// title, description, type, order (on insert) and units ("category/kind", empty for none)
		void ColumnDlg(bool bEdit)
		{
			string strTitle = "", strDescr = "";
			ColumnEnum eType = ColumnEnum.CE_String;
			UnitsAttribute Units = null;
			if (bEdit)
				m_Doc.GetColumnData(m_Handler.eMode, m_Handler.GetCurrentColumn(), ref strTitle, ref strDescr, &eType, ref Units);
			using (Form Dlg = new Form())
			{
				TableLayoutPanel P = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoSize = true };
				TextBox Title = new TextBox { Text = strTitle, Width = 200 }, Descr = new TextBox { Text = strDescr, Width = 200 };
				TextBox Unit = new TextBox { Text = Units == null ? "" : Units.Category + "/" + Units.Kind, Width = 200 };
				ComboBox Type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
				Type.Items.AddRange(new object[] { ColumnEnum.CE_String, ColumnEnum.CE_Int, ColumnEnum.CE_Double });
				Type.SelectedItem = eType;
				// the added columns stand after the fixed ones
				int iMin = 0;
				while (iMin < m_Grid.ColumnCount && !m_Doc.CanEditCol(m_Handler.eMode, iMin))
					iMin++;
				NumericUpDown Order = new NumericUpDown { Minimum = iMin, Maximum = m_Grid.ColumnCount, Value = m_Grid.ColumnCount, Enabled = !bEdit, Width = 200 };
				Button Ok = new Button { Text = "OK", DialogResult = DialogResult.OK }, Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
				foreach (Control[] Row in new Control[][] { new Control[] { new Label { Text = "Title" }, Title }, new Control[] { new Label { Text = "Description" }, Descr },
					new Control[] { new Label { Text = "Type" }, Type }, new Control[] { new Label { Text = "Order" }, Order }, new Control[] { new Label { Text = "Units" }, Unit }, new Control[] { Ok, Cancel } })
					P.Controls.AddRange(Row);
				Dlg.Text = bEdit ? "Edit column" : "Insert column";
				Dlg.ClientSize = new Size(320, 190);
				Dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				Dlg.StartPosition = FormStartPosition.CenterParent;
				Dlg.AcceptButton = Ok;
				Dlg.CancelButton = Cancel;
				Dlg.Controls.Add(P);
				if (Dlg.ShowDialog(this) != DialogResult.OK)
					return;
				int iSlash = Unit.Text.IndexOf('/');
				Units = iSlash < 0 ? null : new UnitsAttribute(Unit.Text.Substring(0, iSlash), Unit.Text.Substring(iSlash + 1));
				try
				{
					if (bEdit)
						SetColumn(Title.Text, Descr.Text, (ColumnEnum)Type.SelectedItem, Units);
					else
						InsertColumn(Title.Text, Descr.Text, (ColumnEnum)Type.SelectedItem, (int)Order.Value, Units);
				}
				catch (Exception e)
				{
					MessageBox.Show(this, e.Message, Text);
				}
			}
		}
#endregion

#region Grid
		internal void AllowEdit(bool bAllow)
		{
			m_Grid.EndEdit();
			m_Doc.bAllowEdit.Ref.Value = bAllow;
			m_Handler.OnEditModeChanged();
			SetMode(m_Handler.eMode);
		}

		internal void AddRow()
		{
			if (!m_Grid.EndEdit())
				return;
			IBindingList Table = m_Doc.GetTable(m_Handler.eMode);
			using (new SwitchOffBool(m_Doc.bHandleModified))
				m_Doc.AddRows(m_Handler.eMode, 1);
			((ICancelAddNew)Table).EndNew(Table.Count - 1);
			m_Handler.NewLine();
			NewState("Add row");
		}

		internal void DeleteRows()
		{
			int iCnt = m_Doc.GetTable(m_Handler.eMode).Count;
			m_Handler.DeleteSelectedRows();
			if (m_Doc.GetTable(m_Handler.eMode).Count == iCnt)
				return;
			// puts the current cell back inside the grid
			SetMode(m_Handler.eMode);
			NewState("Delete rows");
		}

		// returns true when some cell could not be cleared; Cut records its own state name
		internal bool ClearCells(string strState = "Clear cells")
		{
			bool bErr;
			using (new SwitchOffBool(m_Doc.bHandleModified))
				m_Handler.ClearSelectedCells(&bErr);
			NewState(strState);
			return bErr;
		}

		// tells that some cells could not take their values (Clear cells, Cut, Paste)
		void ReportCells(bool bErr)
		{
			if (bErr)
				MessageBox.Show(this, Module1.Str(230), Text);
		}

		// puts the selected cells on the clipboard as text (none are selected when the current
		// cell was deselected)
		internal void Copy()
		{
			DataObject Data = m_Grid.GetClipboardContent();
			if (Data != null)
				Clipboard.SetDataObject(Data);
		}

		// copies the selected cells, then clears them; returns true when some cell could not be
		// cleared
		internal bool Cut()
		{
			Copy();
			return ClearCells("Cut");
		}

		// returns true when some cell refused its value
		internal bool Paste()
		{
			bool bErr;
			using (new SwitchOffBool(m_Doc.bHandleModified))
				m_Handler.Paste(&bErr);
			NewState("Paste");
			return bErr;
		}

		// the picture of the current table from the clipboard; it is not part of the undo states
		internal void PastePicture()
		{
			if (m_Doc.SetPictureFromClipboard(m_Handler.eMode))
				UpdateView();
		}

		internal void FillDown()
		{
			m_Handler.FillDown();
			NewState("Fill down");
		}

		internal bool Find(string strText, bool bFullWord)
		{
			fixed (char* p = strText)
				return m_Handler.FindTextW(p, bFullWord);
		}

		void FindDlg()
		{
			string str = Ask("Find", m_strFind, "Whole cell text", ref m_bFullWord);
			if (str != null)
			{
				m_strFind = str;
				Find(str, m_bFullWord);
			}
		}

		internal void GoTo(string strName)
		{
			fixed (char* p = strName)
				m_Handler.SelectInFirstColumn(p);
		}

		void GoToDlg()
		{
			bool b = false;
			string str = Ask("Go to name", "", null, ref b);
			if (str != null)
				GoTo(str);
		}

		internal void AllowCombs(bool bAllow)
		{
			m_Handler.AllowSelectedCombs(bAllow);
			NewState(bAllow ? "Allow combinations" : "Forbid combinations");
		}

		// an edit of the user; changes made with bHandleModified off record their own state, and
		// an editor that ends on the value it began with (Mono's grid reports it too) records none
		void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			bool bSame = m_Grid.IsCurrentCellInEditMode && m_Grid.CurrentCellAddress == new Point(e.ColumnIndex, e.RowIndex) && Equals(m_Grid.CurrentCell.FormattedValue, m_EditValue);
			if (m_Doc != null && m_Doc.bHandleModified && e.RowIndex >= 0 && !bSame)
				NewState("Edit " + m_Grid.Columns[e.ColumnIndex].HeaderText);
			m_Sketch.Invalidate();
		}

		// a value the grid refuses: says why, as .NET's default dialog does, and puts the cell
		// back to its value, so that the editor closes and the next command runs
		void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			MessageBox.Show(this, e.Exception.Message, Text);
			m_Grid.CancelEdit();
		}

		// a click on a column header sorted the table (only while editing is allowed)
		void Grid_Sorted(object sender, EventArgs e)
		{
			if (!m_Doc.bAllowEdit)
				return;
			m_Doc.OnSorted(m_Handler.eMode, m_Grid.SortedColumn.DataPropertyName);
			NewState("Sort " + m_Grid.SortedColumn.HeaderText);
		}

		/// <summary>
		/// Messages GridCtlHandler posts to hWndSink: 1058 rows were added to table wParam;
		/// 1059 right click, 1060 Shift+F10, 1061 Apps key ask for the grid's context menu.
		/// </summary>
		public void OnPostedMessage(uint msg, uint wParam, int lParam)
		{
			if (m_Doc == null)
				return;
			if (msg == 1058)
			{
				NewState("Add profiles");
				UpdateView();
			}
			else if (msg >= 1059 && msg <= 1061)
			{
				Point P = m_Grid.PointToClient(Cursor.Position);
				if (msg != 1059 && m_Grid.CurrentCell != null)
				{
					Rectangle R = m_Grid.GetCellDisplayRectangle(m_Grid.CurrentCell.ColumnIndex, m_Grid.CurrentCell.RowIndex, false);
					P = new Point(R.Left, R.Bottom);
				}
				m_GridMenu.Show(m_Grid, P);
			}
		}
#endregion

		// small dialog asking one value, with a check box when strCheck is given
		string Ask(string strTitle, string strValue, string strCheck, ref bool bCheck)
		{
			using (Form Dlg = new Form())
			{
				TextBox Txt = new TextBox { Text = strValue, Bounds = new Rectangle(8, 8, 264, 20) };
				CheckBox Chk = new CheckBox { Text = strCheck, Checked = bCheck, Visible = strCheck != null, Bounds = new Rectangle(8, 34, 264, 20) };
				Button Ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(116, 60, 75, 24) };
				Button Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(197, 60, 75, 24) };
				Dlg.Text = strTitle;
				Dlg.ClientSize = new Size(280, 92);
				Dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				Dlg.MinimizeBox = Dlg.MaximizeBox = Dlg.ShowInTaskbar = false;
				Dlg.StartPosition = FormStartPosition.CenterParent;
				Dlg.AcceptButton = Ok;
				Dlg.CancelButton = Cancel;
				Dlg.Controls.AddRange(new Control[] { Txt, Chk, Ok, Cancel });
				if (Dlg.ShowDialog(this) != DialogResult.OK)
					return null;
				bCheck = Chk.Checked;
				return Txt.Text;
			}
		}
	}

	/// <summary>
	/// Grid whose Rows.RemoveAt removes the bound item from its list, as .NET's grid does; Mono's
	/// grid removes only its own row and keeps the item.
	/// </summary>
	internal class SrtGrid : DataGridView
	{
		protected override DataGridViewRowCollection CreateRowsInstance()
		{
			return new RowCollection(this);
		}

		class RowCollection : DataGridViewRowCollection
		{
			public RowCollection(DataGridView Grid) : base(Grid)
			{
			}

			public override void RemoveAt(int iIndex)
			{
				System.Collections.IList List = DataGridView.DataSource as System.Collections.IList;
				if (List != null)
					List.RemoveAt(iIndex);
				else
					base.RemoveAt(iIndex);
			}
		}
	}
}
