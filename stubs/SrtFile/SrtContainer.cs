// Stands in for the native .srt container library: one plain binary file that holds a section
// database. It keeps the database's kind code, the notes fields the editor keeps, the named
// profile records (with the KCC file that goes with a profile), the named steel records, the
// profile/steel combination records and named data blocks for kinds that need more. Records are
// kept as raw bytes of the record structs, so any record layout can be carried.
//
// Layout (little endian, strings as BinaryWriter writes them):
//   "SRT5", int version,
//   int kind, string MatId, short steel property count, string sort, bool sort by cost,
//   double E, double G, double density (0 = not set),
//   int n, n x (string name, string KCC file name, bytes KCC data, bytes record),
//   int n, n x (string name, string norm, bytes record),
//   int n, n x (int profile index, int steel index, bytes record),
//   int n, n x (string tag, bytes data)
// where "bytes" is an int length followed by that many bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// A .srt file in memory: Open reads one, the Add methods and the notes properties fill a new one,
/// Save writes it.
/// </summary>
public unsafe class SrtContainer : ISrtReader5, ISrtWriter5
{
	const string Magic = "SRT5";
	const int Version = 1;

	class Record
	{
		public string Name, Text;
		public byte[] Extra;
		public int iProf, iSteel;
		public byte[] Data;
	}

	readonly List<Record> m_Profs = new List<Record>();
	readonly List<Record> m_Steels = new List<Record>();
	readonly List<Record> m_Combs = new List<Record>();
	readonly Dictionary<string, byte[]> m_Blocks = new Dictionary<string, byte[]>();

	public int Kind { get; set; }
	public string MatId { get; set; } = "";
	public short SteelPropCount { get; set; }
	public string Sort { get; set; } = "";
	public bool SortCost { get; set; }
	public double E { get; set; }
	public double G { get; set; }
	public double Ro { get; set; }

	public SrtContainer(int iKind)
	{
		Kind = iKind;
	}

	/// <summary>
	/// Reads a file written by Save; throws InvalidDataException for a file of another format.
	/// </summary>
	public static SrtContainer Open(string strPath)
	{
		using (BinaryReader Br = new BinaryReader(File.OpenRead(strPath), Encoding.UTF8))
		{
			if (Encoding.ASCII.GetString(Br.ReadBytes(4)) != Magic || Br.ReadInt32() != Version)
				throw new InvalidDataException(strPath + ": not a .srt file");
			SrtContainer C = new SrtContainer(Br.ReadInt32());
			C.MatId = Br.ReadString();
			C.SteelPropCount = Br.ReadInt16();
			C.Sort = Br.ReadString();
			C.SortCost = Br.ReadBoolean();
			C.E = Br.ReadDouble();
			C.G = Br.ReadDouble();
			C.Ro = Br.ReadDouble();
			for (int i = 0, n = Br.ReadInt32(); i < n; i++)
				C.m_Profs.Add(new Record { Name = Br.ReadString(), Text = Br.ReadString(), Extra = ReadBytes(Br), Data = ReadBytes(Br) });
			for (int i = 0, n = Br.ReadInt32(); i < n; i++)
				C.m_Steels.Add(new Record { Name = Br.ReadString(), Text = Br.ReadString(), Data = ReadBytes(Br) });
			for (int i = 0, n = Br.ReadInt32(); i < n; i++)
				C.m_Combs.Add(new Record { iProf = Br.ReadInt32(), iSteel = Br.ReadInt32(), Data = ReadBytes(Br) });
			for (int i = 0, n = Br.ReadInt32(); i < n; i++)
				C.m_Blocks[Br.ReadString()] = ReadBytes(Br);
			return C;
		}
	}

	public void Save(string strPath)
	{
		using (BinaryWriter Bw = new BinaryWriter(File.Create(strPath), Encoding.UTF8))
		{
			Bw.Write(Encoding.ASCII.GetBytes(Magic));
			Bw.Write(Version);
			Bw.Write(Kind);
			Bw.Write(MatId ?? "");
			Bw.Write(SteelPropCount);
			Bw.Write(Sort ?? "");
			Bw.Write(SortCost);
			Bw.Write(E);
			Bw.Write(G);
			Bw.Write(Ro);
			Bw.Write(m_Profs.Count);
			foreach (Record R in m_Profs)
			{
				Bw.Write(R.Name);
				Bw.Write(R.Text);
				WriteBytes(Bw, R.Extra);
				WriteBytes(Bw, R.Data);
			}
			Bw.Write(m_Steels.Count);
			foreach (Record R in m_Steels)
			{
				Bw.Write(R.Name);
				Bw.Write(R.Text);
				WriteBytes(Bw, R.Data);
			}
			Bw.Write(m_Combs.Count);
			foreach (Record R in m_Combs)
			{
				Bw.Write(R.iProf);
				Bw.Write(R.iSteel);
				WriteBytes(Bw, R.Data);
			}
			Bw.Write(m_Blocks.Count);
			foreach (KeyValuePair<string, byte[]> B in m_Blocks)
			{
				Bw.Write(B.Key);
				WriteBytes(Bw, B.Value);
			}
		}
	}

	// profiles: name, record, and the KCC file (its name and contents) stored with the profile
	public int ProfCount { get { return m_Profs.Count; } }
	public string GetProfName(int i) { return m_Profs[i].Name; }
	public SrtProfData3 GetProf(int i) { return FromBytes<SrtProfData3>(m_Profs[i].Data); }
	public string GetProfKccName(int i) { return m_Profs[i].Text; }
	public byte[] GetProfKccData(int i) { return m_Profs[i].Extra.Length == 0 ? null : m_Profs[i].Extra; }
	public int AddProf(string strName, SrtProfData3 Rec, string strKccName, byte[] KccData)
	{
		m_Profs.Add(new Record { Name = strName ?? "", Text = strKccName ?? "", Extra = KccData, Data = ToBytes(Rec) });
		return m_Profs.Count - 1;
	}

	// steel grades: name, norm and record
	public int SteelCount { get { return m_Steels.Count; } }
	public string GetSteelName(int i) { return m_Steels[i].Name; }
	public string GetSteelNorm(int i) { return m_Steels[i].Text; }
	public SrtSteelData5 GetSteel(int i) { return FromBytes<SrtSteelData5>(m_Steels[i].Data); }
	public int AddSteel(string strName, string strNorm, SrtSteelData5 Rec)
	{
		m_Steels.Add(new Record { Name = strName ?? "", Text = strNorm ?? "", Data = ToBytes(Rec) });
		return m_Steels.Count - 1;
	}

	// combinations: indices of the profile and the steel, and the record
	public int CombCount { get { return m_Combs.Count; } }
	public int GetCombProf(int i) { return m_Combs[i].iProf; }
	public int GetCombSteel(int i) { return m_Combs[i].iSteel; }
	public SrtProfSteelComb GetComb(int i) { return FromBytes<SrtProfSteelComb>(m_Combs[i].Data); }
	public void AddComb(int iProf, int iSteel, SrtProfSteelComb Rec)
	{
		m_Combs.Add(new Record { iProf = iProf, iSteel = iSteel, Data = ToBytes(Rec) });
	}

	// named data blocks; null when the file has no block of that tag
	public byte[] GetBlock(string strTag)
	{
		byte[] Data;
		return m_Blocks.TryGetValue(strTag, out Data) ? Data : null;
	}
	public void SetBlock(string strTag, byte[] Data) { m_Blocks[strTag] = Data; }

	static byte[] ReadBytes(BinaryReader Br)
	{
		int n = Br.ReadInt32();
		byte[] Res = Br.ReadBytes(n);
		if (Res.Length != n)
			throw new EndOfStreamException();
		return Res;
	}
	static void WriteBytes(BinaryWriter Bw, byte[] Data)
	{
		Bw.Write(Data == null ? 0 : Data.Length);
		if (Data != null)
			Bw.Write(Data);
	}

	static byte[] ToBytes<T>(T Rec) where T : unmanaged
	{
		byte[] Res = new byte[sizeof(T)];
		fixed (byte* p = Res)
			*(T*)p = Rec;
		return Res;
	}
	// a shorter stored record (an older, smaller layout) leaves the rest zero
	static T FromBytes<T>(byte[] Data) where T : unmanaged
	{
		T Res = default(T);
		byte* p = (byte*)&Res;
		for (int i = 0; i < Data.Length && i < sizeof(T); i++)
			p[i] = Data[i];
		return Res;
	}
}
