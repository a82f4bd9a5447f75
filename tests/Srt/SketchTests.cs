/*
 * Tests that autocompleting a profile row derives its section properties from the entered
 * dimensions for a square bar, a pipe and an I-section, and that validation marks a bad field.
 * Each test opens a fresh database, adds one row with NewRow and then computes or validates row 0,
 * which is that row. The pipe test sets fStep and the I-section test sets bComputeTorsionShear,
 * and each puts the old value back in a finally block so later tests start from the same settings.
 */
using System;
using System.Collections.Generic;
using Srt;
using Xunit;

namespace Tests.Srt
{
	// the tests set the static sketch precision and torsion flag, so they stay in one class
	public class SketchTests
	{
		/// <summary>
		/// Standard gravity in m/s²; the square bar's Wt is expected as area × 7850 × Gr.
		/// </summary>
		private const double Gr = 9.80665;

		/// <summary>
		/// Relative tolerance; when Expected is 0 only an exact match passes.
		/// </summary>
		private static void Near(double Expected, double Actual, double Rel)
		{
			Assert.True(Math.Abs(Actual - Expected) <= Rel * Math.Abs(Expected),
				"expected " + Expected + ", got " + Actual);
		}

		/// <summary>
		/// Appends one row and casts the table's last entry to T, so the cast throws if the
		/// database's profile type is not T; in a new database that row has index 0.
		/// </summary>
		private static T NewRow<T>(SrtDbBase Db) where T : class
		{
			Db.AddRows(TableEnum.TeProfiles, 1);
			var Tab = Db.GetTable(TableEnum.TeProfiles);
			return (T)Tab[Tab.Count - 1];
		}

		[Fact]
		public void SquareBarGetsItsProperties()
		{
			using (SrtDbBase Db = SrtDbBase.CreateNew(1200, true))
			{
				SrtProfileSquare p = NewRow<SrtProfileSquare>(Db);
				// With a = 0.04: A = 0.0016, I ≈ 2.133e-7, S ≈ 1.067e-5, Z = 1.6e-5 and Per =
				// 0.16.
				double a = 0.04;
				p.H = a;
				Db.AutocompleteProf(0);
				Near(a * a, p.A, 1e-12);
				Near(a * a * 7850 * Gr, p.Wt, 1e-12);
				Near(Math.Pow(a, 4) / 12, p.I, 1e-9);
				Near(Math.Pow(a, 3) / 6, p.S, 1e-9);
				Near(Math.Pow(a, 3) / 4, p.Z, 1e-9);
				Near(4 * a, p.Per, 1e-12);
			}
		}

		[Fact]
		public void PipeGetsItsPropertiesAndSketch()
		{
			double fOld = SrtDbBase.fStep;
			try
			{
				// The pipe results are only held to a relative tolerance of 1e-3, not 1e-12 as for
				// the square bar, and fStep is set before the database is created.
				SrtDbBase.fStep = 1e-6;
				using (SrtDbBase Db = SrtDbBase.CreateNew(700, true))
				{
					SrtProfilePipe p = NewRow<SrtProfilePipe>(Db);
					// D = 0.1 and t = 0.005 give d = 0.09, so A = π(0.01 − 0.0081)/4 ≈ 1.492e-3.
					double D = 0.1, t = 0.005, d = D - 2 * t;
					p.H = D;
					p.Tw = t;
					Db.AutocompleteProf(0);
					Near(Math.PI * (D * D - d * d) / 4, p.A, 1e-3);
					Near(Math.PI * (Math.Pow(D, 4) - Math.Pow(d, 4)) / 64, p.I, 1e-3);
					Near(Math.PI * (Math.Pow(D, 4) - Math.Pow(d, 4)) / (32 * D), p.S, 1e-3);
					Near((Math.Pow(D, 3) - Math.Pow(d, 3)) / 6, p.Z, 1e-3);
					Near(Math.PI * D, p.Per, 1e-3);

					List<List<SrtPoint>> S = Db.GetSketch(p);
					// The pipe sketch is expected to hold two point lists.
					Assert.Equal(2, S.Count);
					double xn, yn, xp, yp;
					unsafe
					{
						// GetSketchMaxRect writes its four results through pointers, so the
						// locals' addresses are taken inside an unsafe block; only the left and
						// top edges are checked.
						Db.GetSketchMaxRect(&xn, &yn, &xp, &yp);
					}
					Near(-D / 2, xn, 1e-3);
					Near(D / 2, yp, 1e-3);
				}
			}
			finally
			{
				SrtDbBase.fStep = fOld;
			}
		}

		// I-section without radii: exact polygon; J and Cw only with the torsion flag
		[Fact]
		public void ISectionGetsItsPropertiesAndTorsionOnlyWithTheFlag()
		{
			bool bOld = SrtDbBase.bComputeTorsionShear;
			try
			{
				using (SrtDbBase Db = SrtDbBase.CreateNew(300, true))
				{
					SrtProfileI p = NewRow<SrtProfileI>(Db);
					// hw = 0.183, so A = 0.0017 + 0.0010248 = 0.0027248.
					double h = 0.2, b = 0.1, tw = 0.0056, tf = 0.0085, hw = h - 2 * tf;
					p.H = h; p.Bf = b; p.Tw = tw; p.Tf = tf;
					// With the flag off, J and Cw must stay exactly 0; the same row is then
					// autocompleted again with the flag on.
					SrtDbBase.bComputeTorsionShear = false;
					Db.AutocompleteProf(0);
					double Ix = (b * h * h * h - (b - tw) * hw * hw * hw) / 12;
					double Iy = (2 * tf * b * b * b + hw * tw * tw * tw) / 12;
					Near(2 * b * tf + hw * tw, p.A, 1e-12);
					Near(Ix, p.Ix, 1e-9);
					Near(Iy, p.Iy, 1e-9);
					Near(Ix / (h / 2), p.S, 1e-9);
					Near(Iy / (b / 2), p.Sy, 1e-9);
					Near(b * tf * (h - tf) + tw * hw * hw / 4, p.Zx, 1e-9);
					Near(tf * b * b / 2 + hw * tw * tw / 4, p.Zy, 1e-9);
					Assert.Equal(0.0, p.J);
					Assert.Equal(0.0, p.Cw);

					SrtDbBase.bComputeTorsionShear = true;
					Db.AutocompleteProf(0);
					Near((2 * b * tf * tf * tf + (h - tf) * tw * tw * tw) / 3, p.J, 1e-9);
					Near(tf * b * b * b * (h - tf) * (h - tf) / 24, p.Cw, 1e-9);
				}
			}
			finally
			{
				SrtDbBase.bComputeTorsionShear = bOld;
			}
		}

		[Fact]
		public void ValidateMarksANegativeThicknessAndPassesAGoodRow()
		{
			using (SrtDbBase Db = SrtDbBase.CreateNew(300, true))
			{
				SrtProfileI p = NewRow<SrtProfileI>(Db);
				p.Name = "I20";
				p.H = 0.2; p.Bf = 0.1; p.Tw = 0.0056; p.Tf = 0.0085;
				// Errs is not cleared between the two calls, so the single error after the second
				// call shows the first call added none.
				List<SrtDbBase.Error> Errs = new List<SrtDbBase.Error>();
				Db.Validate(TableEnum.TeProfiles, 0, Errs);
				Assert.Empty(Errs);

				p.Tw = -0.001;
				Db.Validate(TableEnum.TeProfiles, 0, Errs);
				Assert.Single(Errs);
				Assert.Equal("Tw", Errs[0].Field);
			}
		}
	}
}
