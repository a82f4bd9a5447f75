using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Srt
{
	/// <summary>
	/// The fields of a Win32 LOGFONTW, read from the tagLOGFONTW* that OnFontChanged gets. A font
	/// chosen in a managed dialog goes in through FromFont: Doc.OnFontChanged((tagLOGFONTW*)&amp;Lf).
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal unsafe struct SrtLogFont
	{
		public int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
		public byte lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
		public fixed char lfFaceName[32];

		public static SrtLogFont FromFont(Font F)
		{
			SrtLogFont Lf = default(SrtLogFont);
			// height in pixels, given negative as a character height
			float fPx = F.Unit == GraphicsUnit.Pixel ? F.Size : F.SizeInPoints * 96f / 72f;
			Lf.lfHeight = -(int)Math.Round(fPx);
			Lf.lfWeight = F.Bold ? 700 : 400;
			Lf.lfItalic = (byte)(F.Italic ? 1 : 0);
			Lf.lfUnderline = (byte)(F.Underline ? 1 : 0);
			Lf.lfStrikeOut = (byte)(F.Strikeout ? 1 : 0);
			Lf.lfCharSet = F.GdiCharSet;
			string Name = F.Name;
			for (int i = 0; i < Name.Length && i < 31; i++)
				Lf.lfFaceName[i] = Name[i];
			return Lf;
		}
	}

	/// <summary>
	/// Autocomplete settings: the arc precision of the sketches (SrtDbBase.fStep, in the units of
	/// the dimensions; empty for 1% of each radius), whether torsion, warping and shear values
	/// are computed, and whether a row is autocompleted after it is edited.
	/// </summary>
	internal class AutocompleteSettingsDlg : Form
	{
		private readonly SrtDbBase m_Doc;
		private readonly TextBox m_Step = new TextBox();
		private readonly CheckBox m_Torsion = new CheckBox();
		private readonly CheckBox m_Auto = new CheckBox();

		public AutocompleteSettingsDlg(SrtDbBase Doc)
		{
			m_Doc = Doc;
			Text = "Autocomplete settings";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(340, 136);
			Label L = new Label { Text = "Arc precision (empty: 1% of the radius):", AutoSize = false };
			L.SetBounds(12, 15, 220, 20);
			m_Step.SetBounds(236, 12, 92, 20);
			m_Step.Text = SrtDbBase.fStep > 0 ? SrtDbBase.fStep.ToString(CultureInfo.CurrentCulture) : "";
			m_Torsion.Text = "Compute torsion, warping and shear values";
			m_Torsion.SetBounds(12, 42, 316, 24);
			m_Torsion.Checked = SrtDbBase.bComputeTorsionShear;
			m_Auto.Text = "Autocomplete rows after editing";
			m_Auto.SetBounds(12, 68, 316, 24);
			m_Auto.Checked = Doc.bAutoCompleteMode;
			Button Ok = new Button { Text = "OK" };
			Button Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			Ok.SetBounds(172, 102, 75, 23);
			Cancel.SetBounds(253, 102, 75, 23);
			Ok.Click += OnOk;
			Controls.AddRange(new Control[] { L, m_Step, m_Torsion, m_Auto, Ok, Cancel });
			AcceptButton = Ok;
			CancelButton = Cancel;
		}

		// the range of the precision is that of the editor's former settings dialog
		private void OnOk(object sender, EventArgs e)
		{
			double fStep = 0;
			string S = m_Step.Text.Trim();
			if (S.Length > 0 && !(double.TryParse(S, NumberStyles.Float, CultureInfo.CurrentCulture, out fStep)
				&& fStep >= 0.0001 && fStep <= 100000))
			{
				MessageBox.Show(this, "Enter a number from 0.0001 to 100000, or nothing.", Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				m_Step.Focus();
				return;
			}
			SrtDbBase.fStep = fStep;
			SrtDbBase.bComputeTorsionShear = m_Torsion.Checked;
			m_Doc.bAutoCompleteMode = m_Auto.Checked;
			DialogResult = DialogResult.OK;
		}
	}

	// autocompletion and validation of a row after it is edited
	partial class GridCtlHandler
	{
		// the grid's CellEndEdit, subscribed in Attach
		public void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			AfterRowEdit(e.RowIndex);
		}

		public void AfterRowEdit(int iRow)
		{
			if (Doc == null || iRow < 0 || iRow >= Doc.GetTable(eMode).Count)
				return;
			if (Doc.bAutoCompleteMode && eMode == TableEnum.TeProfiles)
			{
				Doc.AutocompleteProf(iRow);
				m_Ctl.InvalidateRow(iRow);
			}
			if (Doc.bAutoValidateMode)
				ValidateRow(iRow);
		}
	}
}
