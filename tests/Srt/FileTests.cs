/*
 * Round-trips databases through .srt files. Each test fills a new database, and SaveAndOpen writes
 * it into the test's own temporary folder, disposes it and opens the file again. AssertSameRows
 * then compares the rows kept aside before the save with those read back. Fill gives each double
 * field a distinct value, so a field written to the wrong place shows up. The folder is removed on
 * Dispose.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Srt;
using Xunit;

namespace Tests.Srt
{
	public class FileTests : IDisposable
	{
		/// <summary>
		/// A new folder for each test instance, so concurrent tests and leftovers of an earlier run
		/// do not collide.
		/// </summary>
		readonly string m_Dir = Path.Combine(Path.GetTempPath(), "SrtFileTests" + Guid.NewGuid().ToString("N"));

		public FileTests()
		{
			Directory.CreateDirectory(m_Dir);
		}
		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}

		static unsafe SrtDbBase SaveAndOpen(SrtDbBase Db, string strPath)
		{
			fixed (char* p = strPath)
				Db.SaveToFile(p);
			// The original is disposed before the file is opened, so callers keep its rows in an
			// ArrayList beforehand and must not use Db afterwards.
			Db.Dispose();
			return SrtDbBase.OpenFile(strPath);
		}

		// gives every double column of the row its own value, so a swapped slot or factor shows
		static void Fill(object Row, int iSeed)
		{
			// With seed 40 × i, row 0 gets 0.0125, 0.025 and so on, and row 1 starts at 41 ×
			// 0.0125 = 0.5125. No two values match while a row has fewer than 40 doubles.
			foreach (PropertyInfo P in Row.GetType().GetProperties())
				if (P.PropertyType == typeof(double) && P.CanWrite)
					P.SetValue(Row, ++iSeed * 0.0125);
		}

		static void AssertSameRows(IList Exp, IList Act)
		{
			Assert.Equal(Exp.Count, Act.Count);
			for (int i = 0; i < Exp.Count; i++)
				foreach (PropertyInfo P in Exp[i].GetType().GetProperties())
				{
					object e = P.GetValue(Exp[i]), a = P.GetValue(Act[i]);
					// A relative tolerance of 1e-6 absorbs single-precision rounding, but an
					// expected 0 must come back exactly. Properties of types other than these are
					// not compared.
					if (e is double)
						Assert.True(Math.Abs((double)e - (double)a) <= 1e-6 * Math.Abs((double)e), P.Name + ": " + e + " != " + a);
					else if (e is string || e is short || e is bool)
						Assert.Equal(e, a);
				}
		}

		// one kind for each way the converters reach the record: Float[n] (I), byte offsets
		// (Square), ProfData (Leq) and the Work fields (Lun)
		[Theory]
		[InlineData(300)]
		[InlineData(1200)]
		[InlineData(100)]
		[InlineData(200)]
		public void ProfilesComeBackWithTheirValues(int iKind)
		{
			SrtDbBase Db = SrtDbBase.CreateNew(iKind, true);
			Db.AddRows(TableEnum.TeProfiles, 2);
			IList Profs = Db.GetTable(TableEnum.TeProfiles);
			for (int i = 0; i < Profs.Count; i++)
			{
				SrtProfileStdBase Prof = (SrtProfileStdBase)Profs[i];
				Prof.Name = "P" + i;
				// Rows get groups 3 and 4, which are compared as shorts.
				Prof.SetAstmGroup((short)(i + 3));
				Prof.SetKccFile("");
				Fill(Prof, 40 * i);
			}
			// The rows are copied aside because SaveAndOpen disposes Db.
			var Exp = new ArrayList(Profs);

			using (SrtDbBase Back = SaveAndOpen(Db, Path.Combine(m_Dir, "a.srt")))
			{
				// Getting the same type back shows that the file records the database's kind.
				Assert.Equal(Db.GetType(), Back.GetType());
				AssertSameRows(Exp, Back.GetTable(TableEnum.TeProfiles));
			}
		}

		// the record keeps cm in a float: 2.864 m comes back as 2.864, not as the float's 2.86399984
		[Fact]
		public void ClikeL0ComesBackWithItsDecimals()
		{
			SrtDbBase Db = SrtDbBase.CreateNew(1000, true);
			Db.AddRows(TableEnum.TeProfiles, 1);
			SrtProfileClike Prof = (SrtProfileClike)Db.GetTable(TableEnum.TeProfiles)[0];
			Prof.Name = "C1";
			Prof.SetKccFile("");
			Prof.L0 = 2.864;

			// 2.864 m is 286.4 cm in the record, and the value must come back within 12 decimals.
			using (SrtDbBase Back = SaveAndOpen(Db, Path.Combine(m_Dir, "l0.srt")))
				Assert.Equal(2.864, ((SrtProfileClike)Back.GetTable(TableEnum.TeProfiles)[0]).L0, 12);
		}

		[Theory]
		[InlineData(1)]
		[InlineData(4)]
		public void SteelGradesComeBackWithTheirRanges(int iCount)
		{
			SrtDbBase Db = SrtDbBase.CreateNew(300, true);
			Db.Notes.MatId = "N1";
			// The count is stored in Notes and read back as iSteelPropCount; both 1 and 4 are
			// round-tripped.
			Db.SetNewSteelPropCount(iCount);
			Db.AddRows(TableEnum.TeMaterials, 2);
			IList Mats = Db.GetTable(TableEnum.TeMaterials);
			for (int i = 0; i < Mats.Count; i++)
			{
				SrtSteelBase Steel = (SrtSteelBase)Mats[i];
				Steel.m_Name = "S" + i;
				Steel.m_Norm = "Norm" + i;
				Fill(Steel, 40 * i);
			}
			var Exp = new ArrayList(Mats);

			using (SrtDbBase Back = SaveAndOpen(Db, Path.Combine(m_Dir, "s.srt")))
			{
				Assert.Equal(iCount, Back.Notes.iSteelPropCount);
				Assert.Equal("N1", Back.Notes.MatId);
				AssertSameRows(Exp, Back.GetTable(TableEnum.TeMaterials));
			}
		}

		[Fact]
		public void CombinationsKeepTheirPairsFlagsAndCosts()
		{
			SrtDbBase Db = SrtDbBase.CreateNew(1200, true);
			Db.AddRows(TableEnum.TeProfiles, 2);
			Db.AddRows(TableEnum.TeMaterials, 2);
			((SrtProfileStdBase)Db.GetTable(TableEnum.TeProfiles)[0]).Name = "P0";
			((SrtProfileStdBase)Db.GetTable(TableEnum.TeProfiles)[1]).Name = "P1";
			((SrtSteelBase)Db.GetTable(TableEnum.TeMaterials)[0]).m_Name = "S0";
			((SrtSteelBase)Db.GetTable(TableEnum.TeMaterials)[1]).m_Name = "S1";
			IList Combs = Db.GetTable(TableEnum.TeCombs);
			// Two profiles by two grades give 4 combinations, all made by AddRows without adding
			// any directly.
			Assert.Equal(4, Combs.Count);
			// Even rows are allowed and odd ones are not; the costs are 1.5, 3, 4.5 and 6.
			for (int i = 0; i < Combs.Count; i++)
			{
				((SrtCombination)Combs[i]).Allowed = i % 2 == 0;
				((SrtCombination)Combs[i]).Cost = 1.5 * (i + 1);
			}
			var Exp = new ArrayList(Combs);

			using (SrtDbBase Back = SaveAndOpen(Db, Path.Combine(m_Dir, "c.srt")))
			{
				IList Act = Back.GetTable(TableEnum.TeCombs);
				AssertSameRows(Exp, Act);
				for (int i = 0; i < Exp.Count; i++)
				{
					SrtCombination e = (SrtCombination)Exp[i], a = (SrtCombination)Act[i];
					// Combinations refer to rows, so matching names show each pair was rebuilt
					// against the opened tables.
					Assert.Equal(((SrtProfileStdBase)e.m_Prof).Name, ((SrtProfileStdBase)a.m_Prof).Name);
					Assert.Equal(e.m_Mat.m_Name, a.m_Mat.m_Name);
				}
			}
		}

		// the KCC file named by a profile is kept in the database and exported after opening
		[Fact]
		public void KccFileIsExportedAfterOpening()
		{
			string strKcc = Path.Combine(m_Dir, "orig.kcc");
			// Three bytes are enough, since the test checks only that the same bytes come out.
			File.WriteAllBytes(strKcc, new byte[] { 1, 2, 3 });
			SrtDbBase Db = SrtDbBase.CreateNew(300, true);
			Db.AddRows(TableEnum.TeProfiles, 1);
			SrtProfileStdBase Prof = (SrtProfileStdBase)Db.GetTable(TableEnum.TeProfiles)[0];
			Prof.Name = "P0";
			Prof.SetKccFile(strKcc);

			using (SrtDbBase Back = SaveAndOpen(Db, Path.Combine(m_Dir, "k.srt")))
			{
				SrtProfileStdBase Opened = (SrtProfileStdBase)Back.GetTable(TableEnum.TeProfiles)[0];
				// SaveKccFile writes the stored bytes out under m_Dir and returns the path it
				// used.
				string strOut = ((SrtDbStdBase)Back).SaveKccFile(m_Dir, Opened);
				try
				{
					Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(strOut));
				}
				finally
				{
					// the path is built with '\', so elsewhere than on Windows it is not in m_Dir
					File.Delete(strOut);
				}
			}
		}

		// profiles of another file join the profile table, with a combination for each steel grade
		[Fact]
		public void ProfilesOfAnotherFileAreAddedWithTheirCombinations()
		{
			string strPath = Path.Combine(m_Dir, "other.srt");
			SrtDbBase Other = SrtDbBase.CreateNew(300, true);
			Other.AddRows(TableEnum.TeProfiles, 2);
			((SrtProfileStdBase)Other.GetTable(TableEnum.TeProfiles)[0]).Name = "Q0";
			((SrtProfileStdBase)Other.GetTable(TableEnum.TeProfiles)[1]).Name = "Q1";
			SaveAndOpen(Other, strPath).Dispose();

			using (MainForm F = new MainForm())
			{
				IntPtr h = F.Handle;
				F.NewDoc(300);
				F.AllowEdit(true);
				F.SetMode(TableEnum.TeMaterials);
				F.AddRow();
				// One steel grade exists before the two profiles are added, so 2 × 1 = 2
				// combinations are expected.
				F.AddProfs(strPath);
				IList Profs = F.m_Doc.GetTable(TableEnum.TeProfiles);
				Assert.Equal(new[] { "Q0", "Q1" }, new[] { ((SrtProfileStdBase)Profs[0]).Name, ((SrtProfileStdBase)Profs[1]).Name });
				Assert.Equal(2, F.m_Doc.GetTable(TableEnum.TeCombs).Count);
			}
		}
	}
}
