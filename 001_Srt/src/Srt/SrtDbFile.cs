using System;
using System.Collections.Generic;
using System.IO;

namespace Srt
{
	internal unsafe abstract partial class SrtDbBase
	{
		/// <summary>
		/// Opens a .srt file: creates the database of the stored kind (CreateNew) and fills it
		/// from the file.
		/// </summary>
		public static SrtDbBase OpenFile(string strPath)
		{
			ISrtReader5 Rd = SrtContainer.Open(strPath);
			SrtDbBase p = null;
			// the reader is reached through s_pContGen while the file is read
			SrtDbStdBase.s_pContGen = &Rd;
			try
			{
				p = CreateNew(Rd.Kind, true);
				if (p is SrtDbCust)
					((SrtDbCust)p).ReadFile(Rd);
				else
					((SrtDbStdBase)p).ReadFile();
				return p;
			}
			catch
			{
				if (p != null)
					p.Dispose();
				throw;
			}
			finally
			{
				SrtDbStdBase.s_pContGen = null;
			}
		}

		// the notes fields a file keeps; E, G and density are stored only when set (0 otherwise)
		protected void WriteNotes(ISrtWriter5 Wr)
		{
			Wr.MatId = Notes.MatId;
			Wr.SteelPropCount = Notes.iSteelPropCount;
			Wr.Sort = Notes.Sort;
			Wr.SortCost = Notes.bSortCost;
			Wr.E = fE;
			Wr.G = fG;
			Wr.Ro = fRo;
		}
		protected void ReadNotes(ISrtReader5 Rd)
		{
			Notes.MatId = Rd.MatId;
			Notes.iSteelPropCount = Rd.SteelPropCount;
			Notes.Sort = Rd.Sort;
			Notes.bSortCost = Rd.SortCost;
			SetE(Rd.E);
			SetG(Rd.G);
			SetRo(Rd.Ro);
		}
	}

	internal abstract partial class SrtDbStdBase
	{
		// records are in cm and kN, the tables in SI units
		static SrtDbStdBase()
		{
			CmFactor = 0.01;
			Cm2Factor = 1e-4;
			Cm3Factor = 1e-6;
			Cm4Factor = 1e-8;
			Cm6Factor = 1e-12;
			// weight per length: kN/cm to N/m
			KNcmFactor = 1e5;
			KNPerCm2Factor = 1e7;
			KNFactor = 1000.0;
		}

		// the code CreateNew makes this database with
		protected int GetKindCode()
		{
			if (Notes.eProfType == SrtProfEnum.I && m_eKind == SrtKindEnum.SkOpenBased)
				return 10003;
			return ((int)Notes.eProfType + 1) * 100;
		}

		/// <summary>
		/// Fills the new database from the file that s_pContGen reads: notes, profiles, steels and
		/// combinations; pairs the file has no combination for get new ones.
		/// </summary>
		internal virtual unsafe void ReadFile()
		{
			ReadNotes(*s_pContGen);
			// the steel property count may differ from the one the container was made with
			CreateNewMatContainer();

			for (int i = 0; i < s_pContGen->ProfCount; i++)
			{
				SrtProfData3 Rec = s_pContGen->GetProf(i);
				SrtProfileStdBase Prof = CreateNewProf();
				Prof.Name = s_pContGen->GetProfName(i);
				ConvertToProf(&Rec, Prof);
				// a KCC file stored with the profile goes by its file name alone, so SaveKccFile
				// writes it from KccData
				Prof.KccData = s_pContGen->GetProfKccData(i);
				if (s_pContGen->GetProfKccName(i).Length != 0)
					Prof.SetKccFile(s_pContGen->GetProfKccName(i));
				m_Profs.Add(Prof);
			}
			for (int i = 0; i < s_pContGen->SteelCount; i++)
			{
				SrtSteelData5 Rec = s_pContGen->GetSteel(i);
				SrtSteelBase Steel = CreateNewSteel();
				Steel.m_Name = s_pContGen->GetSteelName(i);
				Steel.m_Norm = s_pContGen->GetSteelNorm(i);
				ConvertToSteel(&Rec, Steel);
				m_Mats.Add(Steel);
			}
			for (int i = 0; i < s_pContGen->CombCount; i++)
			{
				SrtProfSteelComb Rec = s_pContGen->GetComb(i);
				SrtCombinationBase Comb = (SrtCombinationBase)CreateCombObj(s_pContGen->GetCombProf(i), s_pContGen->GetCombSteel(i));
				ConvertToComb(&Rec, Comb);
				m_Combs.Add(Comb);
			}
			NormalizeCombs();
			GC.KeepAlive(this);
		}

		public override unsafe void SaveToFile(char* szPath)
		{
			ISrtWriter5 Wr = new SrtContainer(GetKindCode());
			WriteNotes(Wr);
			var ProfIdx = new Dictionary<SrtProfileBase, int>();
			var MatIdx = new Dictionary<SrtMaterialBase, int>();
			s_pWriter = &Wr;
			try
			{
				foreach (SrtProfileStdBase Prof in m_Profs)
				{
					SrtProfData3 Rec = default(SrtProfData3);
					ConvertFromProf(Prof, &Rec);
					// the KCC file goes into the database: the file's bytes where the path names
					// one, else the bytes the profile was read with
					string strKcc = Prof.GetKccFile() ?? "";
					byte[] Kcc = strKcc.Length != 0 && File.Exists(strKcc) ? File.ReadAllBytes(strKcc) : Prof.KccData;
					ProfIdx[Prof] = s_pWriter->AddProf(Prof.Name, Rec, strKcc.Substring(strKcc.LastIndexOfAny(new char[] { '\\', '/' }) + 1), Kcc);
				}
				foreach (SrtSteelBase Steel in m_Mats)
				{
					SrtSteelData5 Rec = default(SrtSteelData5);
					ConvertFromSteel(Steel, &Rec);
					MatIdx[Steel] = s_pWriter->AddSteel(Steel.m_Name, Steel.m_Norm, Rec);
				}
				foreach (SrtCombinationBase Comb in m_Combs)
				{
					SrtProfSteelComb Rec = default(SrtProfSteelComb);
					ConvertFromComb(Comb, &Rec);
					s_pWriter->AddComb(ProfIdx[Comb.m_Prof], MatIdx[Comb.m_Mat], Rec);
				}
				s_pWriter->Save(new string(szPath));
			}
			finally
			{
				s_pWriter = null;
			}
			GC.KeepAlive(this);
		}
	}
}
