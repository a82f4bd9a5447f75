using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using static System.Math;
using static Module1;

namespace Srt
{
	internal abstract partial class SrtDbStdBase : SrtDbBase
	{
		/// <summary>
		/// Subclasses supply the record conversions, the object factories and the picture and icon
		/// indices; the shared code works on the m_Profs, m_Mats and m_Combs lists through them.
		/// </summary>
		protected abstract unsafe void ConvertToProf(SrtProfData3* From, SrtProfileStdBase To);
		protected abstract unsafe void ConvertToComb(SrtProfSteelComb* From, SrtCombinationBase To);
		protected abstract SrtProfileStdBase CreateNewProf();
		protected abstract SrtCombinationBase CreateNewComb();
		protected abstract SrtSteelBase CreateNewSteel();

		protected abstract int GetPicIdb();
		protected abstract int GetImgListIcon();

		protected abstract unsafe void ConvertFromProf(SrtProfileStdBase From, SrtProfData3* To);
		protected abstract unsafe void ConvertFromComb(SrtCombinationBase From, SrtProfSteelComb* To);

		/// <summary>
		/// Sketch bounds handed out by GetSketchMaxRect; the constructor sets them to a unit square
		/// centred on the origin, -0.5 to 0.5 on each axis.
		/// </summary>
		public double fSketchXneg, fSketchXpos, fSketchYneg, fSketchYpos;

		/// <summary>
		/// These pointers are static, so one reader and one writer are shared by every instance of
		/// every subclass.
		/// </summary>
		public static unsafe ISrtReader5* s_pContGen;
		public static unsafe ISrtWriter5* s_pWriter;

		public SrtDbStdBase()
		{
			// b becomes true only after every assignment has run; if one throws, the finally block
			// sees false and calls Dispose(true) before the exception leaves the constructor.
			bool b = false;
			try
			{
				m_Profs = null;
				m_Mats = null;
				m_Combs = null;

				fSketchXneg = -0.5;
				fSketchXpos = 0.5;
				fSketchYneg = -0.5;
				fSketchYpos = 0.5;

				b = true;
			}
			finally
			{
				if (b == false) Dispose(true);
			}
		}

		public override ViewAttribute GetViewAttributes(TableEnum eT, string Col)
		{
			// Reflection finds the property named Col on the row type of table eT; if there is no
			// such property, info is null and the next line throws NullReferenceException.
			Type t = GetRowType(eT);
			var info = t.GetProperty(Col);
			var atrs = info.GetCustomAttributes(false);

			ViewAttribute res =
				ViewAttribute.Find(atrs);

			// GC.KeepAlive(this) keeps the instance reachable until this point; many methods here
			// end with the same call.
			GC.KeepAlive(this);
			return res;
		}

		public override UnitsAttribute GetUnitsAttribute(TableEnum eT, string Col)
		{
			Type t = GetRowType(eT);
			var info = t.GetProperty(Col);
			var atrs = info.GetCustomAttributes(false);

			UnitsAttribute res =
				UnitsAttribute.Find(atrs);

			// When the property itself has no UnitsAttribute, the attribute on the property's
			// declared type is used instead, so one type can give units to every column of that
			// type; the result is null if neither has one.
			if (res == null)
				res = UnitsAttribute.Find(
					info.PropertyType.GetCustomAttributes(false));

			GC.KeepAlive(this);
			return res;
		}

		public override Type GetColumnType(TableEnum eT, string Col)
		{
			Type t = GetRowType(eT);
			var info = t.GetProperty(Col);
			Type res = info.PropertyType;
			GC.KeepAlive(this);
			return res;
		}

		public override unsafe Image GetPicture(TableEnum eT)
		{
			// m_Img caches one image per table, indexed by the enum value, so only the first call
			// for a table loads from resources and later calls return the cached image.
			if (m_Img[(int)eT] == null)
			{
				void* res = null;
				int nWidth, nHeight;

				if (eT == TableEnum.TeProfiles)
				{
					// The size scales with the system metric m: MulDiv(190, m, 16) gives 190 when
					// m is 16 and 380 when m is 32, and MulDiv multiplies before it divides, so no
					// precision is lost in between.
					nWidth =
						MulDiv(190, GetSystemMetrics(49), 16);

					int id = GetPicIdb();

					res =
						LoadImageW(*(int*)((byte*)AfxGetModuleState() + 12), (ushort)id, 0, nWidth,
						nWidth, 4096);
				}
				else if (eT == TableEnum.TeCombs)
				{
					// Combinations use a non-square picture: the width comes from the 486 base and
					// the horizontal metric, the height from the 500 base and the vertical one,
					// each scaled by metric/16.
					nWidth =
						MulDiv(486, GetSystemMetrics(49), 16);
					nHeight =
						MulDiv(500, GetSystemMetrics(50), 16);

					res =
						LoadImageW(*(int*)((byte*)AfxGetModuleState() + 12), 336, 0, nWidth,
						nHeight, 4096);
				}

				// The Bitmap is created before DeleteObject releases the GDI handle; the handle
				// cannot be used once it is deleted, so the order matters.
				Bitmap img =
					Image.FromHbitmap((IntPtr)res);

				m_Img[(int)eT] = img;

				DeleteObject(res);
			}

			GC.KeepAlive(this);
			return m_Img[(int)eT];
		}

		public override unsafe Image CreateDefIcon()
		{
			int i;
			// The cold-rolled sheeting kind replaces the subclass icon index with 19, which
			// selects resource 335 below.
			if (GetKind() == SrtKindEnum.kStlColdRolledSheeting)
				i = 19;
			else
				i = GetImgListIcon();

			int y =
				GetSystemMetrics(50);
			int x =
				GetSystemMetrics(49);

			// Indices 0 to 19 map to resource 316 plus the index, so 5 gives 321; any other index
			// gives 0.
			int res_id;
			switch (i)
			{
				case 0:
					res_id = 316;
					break;
				case 1:
					res_id = 317;
					break;
				case 2:
					res_id = 318;
					break;
				case 3:
					res_id = 319;
					break;
				case 4:
					res_id = 320;
					break;
				case 5:
					res_id = 321;
					break;
				case 6:
					res_id = 322;
					break;
				case 7:
					res_id = 323;
					break;
				case 8:
					res_id = 324;
					break;
				case 9:
					res_id = 325;
					break;
				case 10:
					res_id = 326;
					break;
				case 11:
					res_id = 327;
					break;
				case 12:
					res_id = 328;
					break;
				case 13:
					res_id = 329;
					break;
				case 14:
					res_id = 330;
					break;
				case 15:
					res_id = 331;
					break;
				case 16:
					res_id = 332;
					break;
				case 17:
					res_id = 333;
					break;
				case 18:
					res_id = 334;
					break;
				case 19:
					res_id = 335;
					break;
				default:
					res_id = 0;
					break;
			}

			// The icon is turned into a Bitmap before DestroyIcon releases the handle, so the
			// returned Bitmap is what the caller keeps.
			void* hIcon =
				LoadImageW(*(int*)((byte*)AfxGetModuleState() + 12), (ushort)res_id, 1, x,
				y, 4128);

			IntPtr hicon = new IntPtr(hIcon);
			Bitmap img =
				Bitmap.FromHicon(hicon);
			DestroyIcon((HICON__*)hIcon);
			GC.KeepAlive(this);
			return img;
		}

		/// <summary>
		/// The same index-to-resource mapping as CreateDefIcon, but nothing is loaded: 0 gives 316,
		/// 19 gives 335, and 20 or -1 give 0.
		/// </summary>
		public int getMenuImageIcon(int index)
		{
			switch (index)
			{
				case 0:
					return 316;
				case 1:
					return 317;
				case 2:
					return 318;
				case 3:
					return 319;
				case 4:
					return 320;
				case 5:
					return 321;
				case 6:
					return 322;
				case 7:
					return 323;
				case 8:
					return 324;
				case 9:
					return 325;
				case 10:
					return 326;
				case 11:
					return 327;
				case 12:
					return 328;
				case 13:
					return 329;
				case 14:
					return 330;
				case 15:
					return 331;
				case 16:
					return 332;
				case 17:
					return 333;
				case 18:
					return 334;
				case 19:
					return 335;
				default:
					return 0;
			}
		}

		/// <summary>
		/// The parameters come in Xneg, Yneg, Xpos, Ypos order, not in the order the fields are
		/// declared, and each pointer must point to writable memory.
		/// </summary>
		public override unsafe void GetSketchMaxRect(double* pXneg, double* pYneg, double* pXpos, double* pYpos)
		{
			*pXneg = fSketchXneg;
			*pYneg = fSketchYneg;
			*pXpos = fSketchXpos;
			*pYpos = fSketchYpos;
		}
		/// <summary>
		/// Standard databases have a fixed column layout: inserting a column throws, column editing
		/// is reported as not allowed, and the column, clipboard-picture and script members below
		/// do nothing or return false or null.
		/// </summary>
		public override bool SupportConstructorMode()
		{
			return false;
		}

		public override void InsertColumn(TableEnum eT, string Title, string Descr, ColumnEnum eType, int iOrder, UnitsAttribute Atrs)
		{
			throw new InvalidOperationException();
		}

		public override bool CanEditCol(TableEnum eT, int iOrder)
		{
			return false;
		}

		public override unsafe void GetColumnData(TableEnum eT, int iCol, ref string Title, ref string Descr, ColumnEnum* eCol, ref UnitsAttribute Atrs)
		{
		}

		public override void SetColumnData(TableEnum eT, int iCol, string Title, string Descr, ColumnEnum eCol, UnitsAttribute Atrs)
		{
		}

		public override void DeleteColumn(TableEnum eT, int iCol)
		{
		}

		public override bool SetPictureFromClipboard(TableEnum eT)
		{
			return false;
		}

		public override string GetScript(ScriptEnum eScr)
		{
			return null;
		}

		public override void SetScript(ScriptEnum eScr, string Scr)
		{
		}

		/// <summary>
		/// CompileErrors is left exactly as the caller passed it.
		/// </summary>
		public override void ScriptsCompile(ref string CompileErrors)
		{
			return;
		}

		public override void ScriptOptionsDlg()
		{
		}

		public override void AddProfs(IList Profs)
		{
			// The foreach casts every item, so an element that is not a SrtProfileStdBase throws
			// InvalidCastException, and the items before it stay added.
			foreach (SrtProfileStdBase prof in Profs)
				m_Profs.Add(prof);
			GC.KeepAlive(this);
		}

		public virtual string SaveKccFile(string strFolder, SrtProfileStdBase strName)
		{
			// For folder F and profile name A the target is F\A.KCC; this path is returned even
			// when no file gets written.
			const string extension = ".KCC";

			string fileName = strName.Name;

			string sPath =
				strFolder + "\\" + fileName + extension;

			string sOrigPath =
				strName.GetKccFile();

			// A file is written only when the profile has a non-empty source path or in-memory
			// KccData.
			if (sOrigPath != null && sOrigPath.Length != 0 || strName.KccData != null)
			{
				// File.Copy without overwrite throws when the target already exists, so an
				// existing file is deleted first.
				if (File.Exists(sPath))
					File.Delete(sPath);

				// A source path containing a backslash takes priority over KccData; a non-empty
				// path without a backslash falls through to KccData, and if KccData is null the
				// old file has been deleted and nothing replaces it.
				if (sOrigPath != null && sOrigPath.Contains("\\"))
				{
					File.Copy(sOrigPath, sPath);
				}
				else if (strName.KccData != null)
				{
					var f = File.Create(sPath);
					var data = strName.KccData;

					f.Write(data, 0, data.Length);
					f.Close();
				}
			}
			GC.KeepAlive(this);
			return sPath;
		}

		protected virtual unsafe void ConvertToSteel(SrtSteelData5* From, SrtSteelBase To)
		{
			// The four type tests are separate ifs, so a target that matches several steel types
			// gets each matching group filled; only group 1 also carries the moduli and the
			// density.
			if (To is SrtSteelT1)
			{
				// With no norm id, a stored zero for E, G or Ro is replaced by the fixed fallback
				// in the code; when a norm id is set, a zero is kept as read.
				bool bNormSet = Notes.MatId != "";
				float fEOrig, fEOUsed;
				fEOrig = From->E;
				if (fEOrig == 0.0f && !bNormSet)
					fEOUsed = 20600.0f;
				else
					fEOUsed = fEOrig;
				((SrtSteelT1)To).YoungsModulus = eyo(fEOUsed) * KNPerCm2Factor;

				float fGOrig, fGOUsed;
				fGOrig = From->G;
				if (fGOrig == 0.0f && !bNormSet)
					fGOUsed = 7800.0f;
				else
					fGOUsed = fGOrig;
				((SrtSteelT1)To).ShearModulus = eyo(fGOUsed) * KNPerCm2Factor;

				float fROrig, fROUsed;
				fROrig = From->Ro;
				if (fROrig == 0.0f && !bNormSet)
					fROUsed = 7850.0f;
				else
					fROUsed = fROrig;
				((SrtSteelT1)To).Density = eyo(fROUsed);
				// Strengths are scaled by KNPerCm2Factor and the TMin/TMax bounds by CmFactor,
				// while density above gets no factor; groups 2 to 4 repeat this pattern with their
				// own fields.
				double tMin = eyo(From->TMin1), tMax = eyo(From->TMax1);
				double ry = eyo(From->Ry1), ru = eyo(From->Ru1);
				double ryn = eyo(From->Ryn1), run = eyo(From->Run1);

				((SrtSteelT1)To).TensileStrength1 = KNPerCm2Factor * ru;
				((SrtSteelT1)To).YieldStrength1 = KNPerCm2Factor * ry;
				((SrtSteelT1)To).Run1 = KNPerCm2Factor * run;
				((SrtSteelT1)To).NormYieldStrength1 = KNPerCm2Factor * ryn;
				((SrtSteelT1)To).Tmax1 = CmFactor * tMax;
				((SrtSteelT1)To).Tmin1 = CmFactor * tMin;
			}
			if (To is SrtSteelT2)
			{
				double tMin = eyo(From->TMin2), tMax = eyo(From->TMax2);
				double ry = eyo(From->Ry2), ru = eyo(From->Ru2);
				double ryn = eyo(From->Ryn2), run = eyo(From->Run2);

				((SrtSteelT2)To).TensileStrength2 = KNPerCm2Factor * ru;
				((SrtSteelT2)To).YieldStrength2 = KNPerCm2Factor * ry;
				((SrtSteelT2)To).Run2 = KNPerCm2Factor * run;
				((SrtSteelT2)To).NormYieldStrength2 = KNPerCm2Factor * ryn;
				((SrtSteelT2)To).Tmax2 = CmFactor * tMax;
				((SrtSteelT2)To).Tmin2 = CmFactor * tMin;
			}
			if (To is SrtSteelT3)
			{
				double tMin = eyo(From->TMin3), tMax = eyo(From->TMax3);
				double ry = eyo(From->Ry3), ru = eyo(From->Ru3);
				double ryn = eyo(From->Ryn3), run = eyo(From->Run3);

				((SrtSteelT3)To).TensileStrength3 = KNPerCm2Factor * ru;
				((SrtSteelT3)To).YieldStrength3 = KNPerCm2Factor * ry;
				((SrtSteelT3)To).Run3 = KNPerCm2Factor * run;
				((SrtSteelT3)To).NormYieldStrength3 = KNPerCm2Factor * ryn;
				((SrtSteelT3)To).Tmax3 = CmFactor * tMax;
				((SrtSteelT3)To).Tmin3 = CmFactor * tMin;
			}
			if (To is SrtSteelT4)
			{
				double tMin = eyo(From->TMin4), tMax = eyo(From->TMax4);
				double ry = eyo(From->Ry4), ru = eyo(From->Ru4);
				double ryn = eyo(From->Ryn4), run = eyo(From->Run4);

				((SrtSteelT4)To).TensileStrength4 = KNPerCm2Factor * ru;
				((SrtSteelT4)To).YieldStrength4 = KNPerCm2Factor * ry;
				((SrtSteelT4)To).Run4 = KNPerCm2Factor * run;
				((SrtSteelT4)To).NormYieldStrength4 = KNPerCm2Factor * ryn;
				((SrtSteelT4)To).Tmax4 = CmFactor * tMax;
				((SrtSteelT4)To).Tmin4 = CmFactor * tMin;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Builds a combination from a profile index and a material index; both casts throw
		/// InvalidCastException if the lists hold other types.
		/// </summary>
		protected override object CreateCombObj(int iProf, int iMat)
		{
			var res = CreateNewComb();

			SrtProfileBase prof =
				(SrtProfileStdBase)m_Profs[iProf];

			res.m_Prof = prof;

			SrtMaterialBase mat =
				(SrtSteelBase)m_Mats[iMat];

			res.m_Mat = mat;

			GC.KeepAlive(this);
			return res;
		}

		/// <summary>
		/// This is the inverse of ConvertToSteel: it divides by the same factors and narrows to
		/// float, so YoungsModulus 500 with KNPerCm2Factor 10 stores E as 50. The zero fallback is
		/// not undone, so a value that was read as zero without a norm is written from the
		/// fallback.
		/// </summary>
		protected virtual unsafe void ConvertFromSteel(SrtSteelBase From, SrtSteelData5* To)
		{
			if (From is SrtSteelT1)
			{

				double youngs =
					((SrtSteelT1)From).YoungsModulus;

				To->E = (float)(youngs / KNPerCm2Factor);

				double shear =
					((SrtSteelT1)From).ShearModulus;

				To->G = (float)(shear / KNPerCm2Factor);

				// Density is written without a factor, matching the read side.
				To->Ro = (float)((SrtSteelT1)From).Density;

				double ru =
					((SrtSteelT1)From).TensileStrength1;

				To->Ru1 = (float)(ru / KNPerCm2Factor);

				double ry =
					((SrtSteelT1)From).YieldStrength1;

				To->Ry1 = (float)(ry / KNPerCm2Factor);

				double run =
					((SrtSteelT1)From).Run1;

				To->Run1 = (float)(run / KNPerCm2Factor);

				double ryn =
					((SrtSteelT1)From).NormYieldStrength1;

				To->Ryn1 = (float)(ryn / KNPerCm2Factor);

				double tMax =
					((SrtSteelT1)From).Tmax1;

				To->TMax1 = (float)(tMax / CmFactor);

				double tMin =
					((SrtSteelT1)From).Tmin1;

				To->TMin1 = (float)(tMin / CmFactor);
			}
			if (From is SrtSteelT2)
			{
				double ru =
					((SrtSteelT2)From).TensileStrength2;

				To->Ru2 = (float)(ru / KNPerCm2Factor);

				double ry =
					((SrtSteelT2)From).YieldStrength2;

				To->Ry2 = (float)(ry / KNPerCm2Factor);

				double run =
					((SrtSteelT2)From).Run2;

				To->Run2 = (float)(run / KNPerCm2Factor);

				double ryn =
					((SrtSteelT2)From).NormYieldStrength2;

				To->Ryn2 = (float)(ryn / KNPerCm2Factor);

				double tMax =
					((SrtSteelT2)From).Tmax2;

				To->TMax2 = (float)(tMax / CmFactor);
				double tMin =
					((SrtSteelT2)From).Tmin2;

				To->TMin2 = (float)(tMin / CmFactor);
			}
			if (From is SrtSteelT3)
			{
				double ru =
					((SrtSteelT3)From).TensileStrength3;

				To->Ru3 = (float)(ru / KNPerCm2Factor);

				double ry =
					((SrtSteelT3)From).YieldStrength3;

				To->Ry3 = (float)(ry / KNPerCm2Factor);

				double run =
					((SrtSteelT3)From).Run3;

				To->Run3 = (float)(run / KNPerCm2Factor);

				double ryn =
					((SrtSteelT3)From).NormYieldStrength3;

				To->Ryn3 = (float)(ryn / KNPerCm2Factor);

				double tMax =
					((SrtSteelT3)From).Tmax3;

				To->TMax3 = (float)(tMax / CmFactor);

				double tMin =
					((SrtSteelT3)From).Tmin3;

				To->TMin3 = (float)(tMin / CmFactor);
			}
			if (From is SrtSteelT4)
			{
				double ru =
					((SrtSteelT4)From).TensileStrength4;

				To->Ru4 = (float)(ru / KNPerCm2Factor);

				double ry =
					((SrtSteelT4)From).YieldStrength4;

				To->Ry4 = (float)(ry / KNPerCm2Factor);

				double run =
					((SrtSteelT4)From).Run4;

				To->Run4 = (float)(run / KNPerCm2Factor);

				double ryn =
					((SrtSteelT4)From).NormYieldStrength4;

				To->Ryn4 = (float)(ryn / KNPerCm2Factor);

				double tMax =
					((SrtSteelT4)From).Tmax4;

				To->TMax4 = (float)(tMax / CmFactor);

				double tMin =
					((SrtSteelT4)From).Tmin4;

				To->TMin4 = (float)(tMin / CmFactor);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// These unit factors are static and shared by every instance; the steel conversions
		/// multiply by them on read and divide by them on write, so a factor left at 0 reads values
		/// as 0 and writes infinity or NaN.
		/// </summary>
		public static double CmFactor,
			Cm2Factor,
			Cm3Factor,
			Cm4Factor,
			Cm6Factor,
			KNcmFactor,
			KNPerCm2Factor,
			KNFactor;

		/// <summary>
		/// Both record comparisons below use this; their float arguments are widened to double.
		/// </summary>
		protected static bool Equal(double A, double B)
		{
			double sum = A + B;
			// Relative tolerance against the size of the mean of the two values: 100 and 100.00005
			// give 0.00005 / 100.000025, about 5e-7, so they are equal, and so are -100 and
			// -100.00005. A zero sum (both zero, or A == -B) skips the division and falls back to
			// exact equality, so 1 and -1 are unequal.
			if (sum != 0.0)
				return Abs(A - B) / Abs(sum * 0.5) < 1e-06;

			return A == B;
		}

		// Both records start with four groups of six floats: TMin, TMax, Ryn, Run, Ry, Ru.
		unsafe protected static bool Equal(SrtSteelData5* A, SrtSteelData4* B)
		{
			// Both records are read as flat float arrays; in each group Ru is compared first and
			// TMin and TMax last, and the first mismatch returns false. Only these 24 floats are
			// compared, and anything after them is ignored.
			float* r = (float*)A;
			float* s = (float*)B;
			int iC = 0;
			do
			{
				if (
					!Equal(r[5], s[5]) ||
					!Equal(r[4], s[4]) ||
					!Equal(r[3], s[3]) ||
					!Equal(r[2], s[2]) ||
					!Equal(r[0], s[0]) ||
					!Equal(r[1], s[1]))
					return false;

				++iC;
				r += 6;
				s += 6;
			} while (iC < 4);

			return true;
		}

		/// <summary>
		/// Floats 0 to 36 and 38 to 41 are compared with the tolerance test in an interleaved
		/// order, and slot 37 is compared as a short with exact equality; true needs every one to
		/// match, and data past float 41 is not compared.
		/// </summary>
		unsafe protected static bool Equal(SrtProfData3* A, SrtProfData3* B)
		{
			float* a = (float*)A;
			float* b = (float*)B;
			if (
				Equal(a[0], b[0]) &&
				Equal(a[20], b[20]) &&
				Equal(a[1], b[1]) &&
				Equal(a[21], b[21]) &&
				Equal(a[2], b[2]) &&
				Equal(a[22], b[22]) &&
				Equal(a[3], b[3]) &&
				Equal(a[23], b[23]) &&
				Equal(a[4], b[4]) &&
				Equal(a[24], b[24]) &&
				Equal(a[5], b[5]) &&
				Equal(a[25], b[25]) &&
				Equal(a[6], b[6]) &&
				Equal(a[26], b[26]) &&
				Equal(a[7], b[7]) &&
				Equal(a[27], b[27]) &&
				Equal(a[8], b[8]) &&
				Equal(a[28], b[28]) &&
				Equal(a[29], b[29]) &&
				Equal(a[9], b[9]) &&
				Equal(a[36], b[36]) &&
				Equal(a[10], b[10]) &&
				Equal(a[11], b[11]) &&
				Equal(a[30], b[30]) &&
				Equal(a[12], b[12]) &&
				Equal(a[31], b[31]) &&
				Equal(a[13], b[13]) &&
				Equal(a[32], b[32]) &&
				Equal(a[14], b[14]) &&
				Equal(a[33], b[33]) &&
				Equal(a[15], b[15]) &&
				Equal(a[34], b[34]) &&
				Equal(a[16], b[16]) &&
				Equal(a[35], b[35]) &&
				Equal(a[17], b[17]) &&
				Equal(a[18], b[18]) &&
				Equal(a[19], b[19]) &&

				*(short*)(a + 37) == *(short*)(b + 37) &&

				Equal(a[38], b[38]) &&
				Equal(a[39], b[39]) &&
				Equal(a[40], b[40]) &&
				Equal(a[41], b[41]))
				return true;

			return false;
		}

	}

	internal abstract partial class SrtDbStdBaseNoRope : SrtDbStdBase
	{
		/// <summary>
		/// Databases of this kind start with four steel property groups; the b flag disposes the
		/// object if the assignment throws.
		/// </summary>
		public SrtDbStdBaseNoRope()
		{
			bool b = false;
			try
			{
				Notes.iSteelPropCount = 4;
				b = true;
			}
			finally
			{
				if (b == false) Dispose(true);
			}

		}

		public override bool AllowChangeMatPropCnt()
		{
			return true;
		}

		/// <summary>
		/// Rebuilds the material list for a new group count. The count is stored before
		/// CreateNewMatContainer and CreateNewSteel run because both switch on it; a count outside
		/// 1 to 4 makes the container call throw after the count has already changed.
		/// </summary>
		public override void SetNewSteelPropCount(int iNewCnt)
		{
			var Old = m_Mats;
			Notes.iSteelPropCount = (short)iNewCnt;
			CreateNewMatContainer();

			// matMap links each old steel to its replacement so the combinations can be repointed
			// after the copy.
			var matMap = new Dictionary<SrtMaterialBase, SrtMaterialBase>();
			SrtSteelBase Steel;
			foreach (SrtSteelBase steelBase in Old)
			{
				Steel = CreateNewSteel();
				m_Mats.Add(Steel);
				matMap[steelBase] = Steel;

				// Name and norm always carry over; a property group is copied only when both the
				// old and the new object are of that group's type, so groups the new type lacks
				// are dropped and added groups stay as CreateNewSteel made them.
				Steel.m_Name = steelBase.m_Name;
				Steel.m_Norm = steelBase.m_Norm;

				if (steelBase is SrtSteelT1 && Steel is SrtSteelT1)
				{
					var src = (SrtSteelT1)steelBase;
					var dst = (SrtSteelT1)Steel;

					dst.YoungsModulus = src.YoungsModulus;
					dst.ShearModulus = src.ShearModulus;
					dst.Density = src.Density;
					dst.Tmin1 = src.Tmin1;
					dst.Tmax1 = src.Tmax1;
					dst.YieldStrength1 = src.YieldStrength1;
					dst.TensileStrength1 = src.TensileStrength1;
					dst.NormYieldStrength1 = src.NormYieldStrength1;
					dst.Run1 = src.Run1;
				}
				if (steelBase is SrtSteelT2 && Steel is SrtSteelT2)
				{
					var src = (SrtSteelT2)steelBase;
					var dst = (SrtSteelT2)Steel;
					dst.Tmin2 = src.Tmin2;
					dst.Tmax2 = src.Tmax2;
					dst.YieldStrength2 = src.YieldStrength2;
					dst.TensileStrength2 = src.TensileStrength2;
					dst.NormYieldStrength2 = src.NormYieldStrength2;
					dst.Run2 = src.Run2;
				}
				if (steelBase is SrtSteelT3 && Steel is SrtSteelT3)
				{
					var src = (SrtSteelT3)steelBase;
					var dst = (SrtSteelT3)Steel;
					dst.Tmin3 = src.Tmin3;
					dst.Tmax3 = src.Tmax3;
					dst.YieldStrength3 = src.YieldStrength3;
					dst.TensileStrength3 = src.TensileStrength3;
					dst.NormYieldStrength3 = src.NormYieldStrength3;
					dst.Run3 = src.Run3;
				}
				if (steelBase is SrtSteelT4 && Steel is SrtSteelT4)
				{
					var src = (SrtSteelT4)steelBase;
					var dst = (SrtSteelT4)Steel;
					dst.Tmin4 = src.Tmin4;
					dst.Tmax4 = src.Tmax4;
					dst.YieldStrength4 = src.YieldStrength4;
					dst.TensileStrength4 = src.TensileStrength4;
					dst.NormYieldStrength4 = src.NormYieldStrength4;
					dst.Run4 = src.Run4;
				}
			}
			// Each combination's material is swapped for its copy; a combination whose material
			// was not in the old list throws KeyNotFoundException.
			foreach (SrtCombinationBase comb in m_Combs)
				comb.m_Mat = matMap[comb.m_Mat];
			GC.KeepAlive(this);
		}

		public override bool CanCombBeAllowed()
		{
			return bAllowEdit;
		}

		/// <summary>
		/// iRow indexes m_Combs directly, and the element must be a SrtCombination for the cast to
		/// succeed.
		/// </summary>
		public override void AllowComb(int iRow, bool bAllow)
		{
			((SrtCombination)m_Combs[iRow]).Allowed = bAllow;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Any nonzero stored flag reads as allowed, and the cost is passed through eyo.
		/// </summary>
		protected override unsafe void ConvertToComb(SrtProfSteelComb* From, SrtCombinationBase To)
		{
			((SrtCombination)To).Allowed = From->bAllowed != 0;
			((SrtCombination)To).Cost = eyo(From->Cost);
			GC.KeepAlive(this);
		}

		protected override void CreateNewCombContainer()
		{
			m_Combs = new
				SortableBindingList<SrtCombination>(bAllowEdit.Ref);
		}

		protected override SrtSteelBase CreateNewSteel()
		{
			// CreateNewSteel, CreateNewMatContainer and GetMatType all switch on the same count
			// and must stay in step: count n pairs SrtSteelTn objects with a SortableBindingList
			// of SrtSteelTn.
			switch (Notes.iSteelPropCount)
			{
				case 1:
					return
						new SrtSteelT1();
				case 2:
					return
						new SrtSteelT2();
				case 3:
					return
						new SrtSteelT3();
				case 4:
					return
						new SrtSteelT4();
				default:
					throw new InvalidOperationException();
			}
		}

		protected override SrtCombinationBase CreateNewComb()
		{
			return
				new SrtCombination();
		}

		protected override void CreateNewMatContainer()
		{
			switch (Notes.iSteelPropCount)
			{
				case 1:
					m_Mats =
						new SortableBindingList<SrtSteelT1>(bAllowEdit.Ref);
					break;
				case 2:
					m_Mats =
						new SortableBindingList<SrtSteelT2>(bAllowEdit.Ref);
					break;
				case 3:
					m_Mats =
						new SortableBindingList<SrtSteelT3>(bAllowEdit.Ref);
					break;
				case 4:
					m_Mats =
						new SortableBindingList<SrtSteelT4>(bAllowEdit.Ref);
					break;
				default:
					throw new InvalidOperationException();
			}
		}

		protected override Type GetMatType()
		{
			switch (Notes.iSteelPropCount)
			{
				case 1:
					return
						typeof(SrtSteelT1);
				case 2:
					return
						typeof(SrtSteelT2);
				case 3:
					return
						typeof(SrtSteelT3);
				case 4:
					return
						typeof(SrtSteelT4);
				default:
					throw new InvalidOperationException();
			}
		}

		protected override Type GetCombType()
		{
			return
				typeof(SrtCombination);
		}

		protected override unsafe void ConvertFromComb(SrtCombinationBase From, SrtProfSteelComb* To)
		{
			// True is stored as -1 and false as 0; ConvertToComb reads any nonzero value as true,
			// so the flag survives a round trip.
			To->bAllowed = (short)(-(((SrtCombination)From).Allowed ? 1 : 0));

			double cost =
				((SrtCombination)From).Cost;

			// Cost is narrowed to float, so it can lose precision across a save and load.
			To->Cost = (float)cost;
			GC.KeepAlive(this);
		}
	}
}
