/*
 * Checks rows of the profile, material and combination tables and collects each problem as an
 * Error that names the column at fault. Validate finds the table through GetTable and sends each
 * kind of row to its checks. Profiles get the name and dimension checks, materials get the name
 * and steel-grade checks, and combination rows get non-negative checks found by reflection. The
 * helpers Positive, NotNegative and Thinner all append through Add, so one row can collect several
 * errors. ValidateDims is also what BuildSketch runs, so a profile with any dimension error draws
 * no sketch and gets no computed properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Srt
{
	internal abstract partial class SrtDbStdBase
	{
		/// <summary>
		/// These texts are shared by all the checks below, so every error of one kind reads the
		/// same whatever the profile.
		/// </summary>
		private const string strPositive = "The value must be positive.";
		private const string strNotNegative = "The value must not be negative.";
		private const string strTooThick = "The wall is too thick for the section.";
		private const string strTooLong = "The lip is too long for the section.";

		// errors of a row: on the cell (Field = property name) or on the row (Field = null)
		public override void Validate(TableEnum eT, int iRow, List<Error> Errs)
		{
			IBindingList T = GetTable(eT);
			// A missing table or a row index outside it adds no error and does not fail.
			if (T == null || iRow < 0 || iRow >= T.Count)
				return;
			object Row = T[iRow];
			switch (eT)
			{
				case TableEnum.TeProfiles:
					ValidateName(T, iRow, Errs);
					ValidateDims(Row, Errs);
					break;
				case TableEnum.TeMaterials:
					ValidateName(T, iRow, Errs);
					ValidateSteel(Row, Errs);
					break;
				case TableEnum.TeCombs:
					// Combination rows are checked by reflection. A column that is absent or not
					// of type double is skipped, so rows without these columns pass.
					foreach (string Col in new[] { "Cost", "AxialForce", "NormAxialForce" })
					{
						PropertyInfo Pi = Row.GetType().GetProperty(Col);
						if (Pi != null && Pi.PropertyType == typeof(double))
							NotNegative(Errs, Col, (double)Pi.GetValue(Row, null));
					}
					break;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Profiles and materials keep their names in different members. Any other row gives null,
		/// which ValidateName reports as a missing name.
		/// </summary>
		private static string RowName(object Row)
		{
			if (Row is SrtProfileStdBase)
				return ((SrtProfileStdBase)Row).Name;
			if (Row is SrtMaterialBase)
				return ((SrtMaterialBase)Row).m_Name;
			return null;
		}

		// the name must be given and be the only one of its kind in the table
		private static void ValidateName(IBindingList T, int iRow, List<Error> Errs)
		{
			string Name = RowName(T[iRow]);
			if (string.IsNullOrWhiteSpace(Name))
			{
				Add(Errs, "Name", "The name is missing.");
				return;
			}
			// Names are compared ordinally after trimming, so "HEA 100 " repeats "HEA 100" but
			// "hea 100" does not. Rows without a name are skipped, and only one repeat is
			// reported.
			for (int i = 0; i < T.Count; i++)
			{
				string Other = RowName(T[i]);
				if (i != iRow && Other != null && string.Equals(Other.Trim(), Name.Trim(), StringComparison.Ordinal))
				{
					Add(Errs, "Name", "The name is repeated in the table.");
					return;
				}
			}
		}

		// the dimensions of a profile: those that make the section must be positive, radii and
		// lips not negative, and walls thinner than the section allows
		private static void ValidateDims(object Prof, List<Error> E)
		{
			switch (Prof)
			{
				case SrtProfileLeq p:
					Positive(E, "Bf", p.Bf); Positive(E, "Tf", p.Tf);
					NotNegative(E, "R", p.R); NotNegative(E, "Rbf", p.Rbf);
					Thinner(E, "Tf", p.Tf, p.Bf);
					break;
				case SrtProfileLun p:
					Positive(E, "Depth", p.Depth); Positive(E, "FlangeWidth", p.FlangeWidth);
					Positive(E, "WebThickness", p.WebThickness); Positive(E, "FlangeThickness", p.FlangeThickness);
					NotNegative(E, "RootRadius", p.RootRadius); NotNegative(E, "FlangeRootRadius", p.FlangeRootRadius);
					Thinner(E, "WebThickness", p.WebThickness, p.FlangeWidth);
					Thinner(E, "FlangeThickness", p.FlangeThickness, p.Depth);
					break;
				case SrtProfileI p:
					Positive(E, "H", p.H); Positive(E, "Bf", p.Bf); Positive(E, "Tw", p.Tw); Positive(E, "Tf", p.Tf);
					NotNegative(E, "R", p.R); NotNegative(E, "Rbf", p.Rbf);
					// Two flanges lie across the depth, so 2 * Tf is weighed against H. With Tf =
					// 5 and H = 10, 10 >= 10 gives "too thick".
					Thinner(E, "Tw", p.Tw, p.Bf); Thinner(E, "Tf", 2 * p.Tf, p.H);
					break;
				case SrtProfileChannel p:
					Positive(E, "H", p.H); Positive(E, "Bf", p.Bf); Positive(E, "Tw", p.Tw); Positive(E, "Tf", p.Tf);
					NotNegative(E, "R", p.R); NotNegative(E, "Rbf", p.Rbf);
					Thinner(E, "Tw", p.Tw, p.Bf); Thinner(E, "Tf", 2 * p.Tf, p.H);
					break;
				case SrtProfileSheet p:
					Positive(E, "Height", p.Height); Positive(E, "WebThickness", p.WebThickness);
					break;
				case SrtProfileT p:
					Positive(E, "Height", p.Height); Positive(E, "FlangeWidth", p.FlangeWidth);
					Positive(E, "WebThickness", p.WebThickness); Positive(E, "FlangeThickness", p.FlangeThickness);
					NotNegative(E, "FilletRadius", p.FilletRadius); NotNegative(E, "FlangeFilletRadius", p.FlangeFilletRadius);
					NotNegative(E, "WebFilletRadius", p.WebFilletRadius);
					Thinner(E, "WebThickness", p.WebThickness, p.FlangeWidth);
					Thinner(E, "FlangeThickness", p.FlangeThickness, p.Height);
					break;
				case SrtProfilePipe p:
					Positive(E, "H", p.H); Positive(E, "Tw", p.Tw);
					Thinner(E, "Tw", 2 * p.Tw, p.H);
					break;
				case SrtProfileTubeSq p:
					Positive(E, "H", p.H); Positive(E, "T", p.T); NotNegative(E, "R", p.R);
					Thinner(E, "T", 2 * p.T, p.H);
					break;
				case SrtProfileTubeRc p:
					Positive(E, "H", p.H); Positive(E, "Bf", p.Bf); Positive(E, "Tw", p.Tw); Positive(E, "Tf", p.Tf);
					NotNegative(E, "R", p.R);
					Thinner(E, "Tw", 2 * p.Tw, p.Bf); Thinner(E, "Tf", 2 * p.Tf, p.H);
					break;
				case SrtProfileClike p:
					Positive(E, "H", p.H); Positive(E, "Bf", p.Bf); Positive(E, "T", p.T);
					NotNegative(E, "R", p.R); NotNegative(E, "WebDepth", p.WebDepth);
					Thinner(E, "T", 2 * p.T, p.H); Thinner(E, "T", p.T, p.Bf);
					// A lip counts only when it is longer than the wall. The two lips together
					// must leave part of the web free, so H = 100 with WebDepth = 50 is reported.
					if (p.WebDepth > p.T && p.H > 0 && 2 * p.WebDepth >= p.H)
						Add(E, "WebDepth", strTooLong);
					break;
				case SrtProfileRound p:
					Positive(E, "H", p.H);
					break;
				case SrtProfileSquare p:
					Positive(E, "H", p.H);
					break;
				case SrtProfileRope p:
					Positive(E, "H", p.H);
					break;
				case SrtProfileZ p:
					Positive(E, "H", p.H); Positive(E, "Bf", p.Bf); Positive(E, "Bfn", p.Bfn); Positive(E, "Tw", p.Tw);
					NotNegative(E, "Lt", p.Lt); NotNegative(E, "Lb", p.Lb); NotNegative(E, "R", p.R);
					Thinner(E, "Tw", 2 * p.Tw, p.H); Thinner(E, "Tw", p.Tw, p.Bf); Thinner(E, "Tw", p.Tw, p.Bfn);
					// Each lip is weighed against the full height, not against half of it as for
					// the lipped channel.
					if (p.Lt > p.Tw && p.Lt >= p.H)
						Add(E, "Lt", strTooLong);
					if (p.Lb > p.Tw && p.Lb >= p.H)
						Add(E, "Lb", strTooLong);
					break;
				case SrtProfileP p:
					Positive(E, "H", p.H); Positive(E, "B", p.B); Positive(E, "T", p.T);
					NotNegative(E, "Depth", p.Depth); NotNegative(E, "R", p.R);
					Thinner(E, "T", 2 * p.T, p.B); Thinner(E, "T", p.T, p.H);
					break;
			}
		}

		// a steel grade: moduli, density and the strengths of its ranges positive, its thickness
		// ranges each from a smaller to a greater thickness and following one another; a range
		// left at zero thickness is not used
		private static void ValidateSteel(object Mat, List<Error> E)
		{
			Type T = Mat.GetType();
			foreach (string Col in new[] { "YoungsModulus", "ShearModulus", "Density" })
				if (T.GetProperty(Col) != null)
					Positive(E, Col, Get(Mat, Col));
			double fPrevMax = 0;
			// The ranges are read as Tmin1, Tmax1, Tmin2 and so on, stopping at the first number
			// with no Tmin property. Get then needs the matching Tmax to exist as a double
			// property.
			for (int i = 1; T.GetProperty("Tmin" + i) != null; i++)
			{
				double fMin = Get(Mat, "Tmin" + i), fMax = Get(Mat, "Tmax" + i);
				// Only a later range may be left empty. The first range is always checked, even at
				// zero.
				if (i > 1 && fMin == 0 && fMax == 0)
					continue;
				NotNegative(E, "Tmin" + i, fMin);
				if (!(fMax > fMin))
					Add(E, "Tmax" + i, "The thickness range is out of order.");
				// fPrevMax is the greatest maximum so far, so ranges may touch but not overlap.
				// 0–16 then 16–40 passes, while 0–16 then 10–40 flags Tmin2.
				if (i > 1 && fMin < fPrevMax)
					Add(E, "Tmin" + i, "The thickness ranges are out of order.");
				fPrevMax = Math.Max(fPrevMax, fMax);
				// Strengths are required only for ranges in use, each numbered like its range,
				// e.g. YieldStrength2.
				foreach (string Col in new[] { "YieldStrength", "TensileStrength", "NormYieldStrength", "Run" })
					Positive(E, Col + i, Get(Mat, Col + i));
			}
		}

		private static double Get(object Row, string Col)
		{
			// The cast unboxes, so the property must be declared as double.
			return (double)Row.GetType().GetProperty(Col).GetValue(Row, null);
		}

		private static void Add(List<Error> E, string Field, string Text)
		{
			Error Err;
			Err.Field = Field;
			Err.Text = Text;
			E.Add(Err);
		}

		private static void Positive(List<Error> E, string Field, double v)
		{
			// The negated comparison makes NaN fail as well; NotNegative works the same way.
			if (!(v > 0))
				Add(E, Field, strPositive);
		}

		private static void NotNegative(List<Error> E, string Field, double v)
		{
			if (!(v >= 0))
				Add(E, Field, strNotNegative);
		}

		// fWall (a thickness, or the sum of the walls across the section) must stay below fSize;
		// nothing is said where one of them is already wrong
		private static void Thinner(List<Error> E, string Field, double fWall, double fSize)
		{
			if (fWall > 0 && fSize > 0 && fWall >= fSize)
				Add(E, Field, strTooThick);
		}

		// what validation lets the user choose: validating rows after they are edited
		public override void ValidationOptionsDlg()
		{
			// The dialog starts from the current setting, and the setting changes only on OK.
			// Cancelling or closing the dialog leaves it as it was.
			using (ValidationOptionsForm Dlg = new ValidationOptionsForm())
			{
				Dlg.ValidateAfterEdit = bAutoValidateMode;
				if (Dlg.ShowDialog() == DialogResult.OK)
					bAutoValidateMode = Dlg.ValidateAfterEdit;
			}
			GC.KeepAlive(this);
		}
	}

	/// <summary>
	/// Validation options: whether a row is validated after it is edited.
	/// </summary>
	internal class ValidationOptionsForm : Form
	{
		private readonly CheckBox m_Auto = new CheckBox();

		public ValidationOptionsForm()
		{
			Text = "Validation options";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(300, 80);
			m_Auto.Text = "Validate rows after editing";
			m_Auto.SetBounds(12, 12, 276, 24);
			// A button with a DialogResult closes the modal form with that result. AcceptButton
			// and CancelButton tie the two buttons to Enter and Escape.
			Button Ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button Cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			Ok.SetBounds(132, 46, 75, 23);
			Cancel.SetBounds(213, 46, 75, 23);
			Controls.AddRange(new Control[] { m_Auto, Ok, Cancel });
			AcceptButton = Ok;
			CancelButton = Cancel;
		}

		/// <summary>
		/// The value is read from and written to the check box directly, so it holds both before
		/// and after the form is shown.
		/// </summary>
		public bool ValidateAfterEdit
		{
			get { return m_Auto.Checked; }
			set { m_Auto.Checked = value; }
		}
	}
}
