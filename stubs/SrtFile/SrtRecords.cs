// Stands in for the record structs and interfaces of the native .srt container library (the
// library that reads and writes .srt section databases). The editor reaches these records only
// through pointers handed out by that library; the layouts below follow the byte offsets and
// field names the editor's code reads.
using System.Runtime.InteropServices;

/// <summary>
/// One profile record: 48 four-byte slots, slot n at byte 4n. Values are floats in cm/kN except
/// slot 37, whose first two bytes hold the ASTM group as a short. The named fields are views of
/// the same slots under the names the readers use (several names may share a slot).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 192)]
public unsafe struct SrtProfData3
{
	[FieldOffset(0)] public fixed float Float[48];

	// slot 37: group code, read as a short
	[FieldOffset(148)] public short AstmGrp;
	[FieldOffset(148)] public short ig;
	[FieldOffset(148)] public short papercode;

	// names read through ProfData (equal-leg angle)
	[FieldOffset(0)] public float wt;
	[FieldOffset(4)] public float ht;
	[FieldOffset(12)] public float bf;
	[FieldOffset(28)] public float tf;
	[FieldOffset(44)] public float rm;
	[FieldOffset(48)] public float rb;
	[FieldOffset(68)] public float a;
	[FieldOffset(72)] public float ix;
	[FieldOffset(80)] public float x1;
	[FieldOffset(88)] public float sx;
	[FieldOffset(104)] public float zx;
	[FieldOffset(108)] public float zy;
	[FieldOffset(120)] public float x3;
	[FieldOffset(124)] public float iv;
	[FieldOffset(128)] public float j;
	[FieldOffset(132)] public float x2;
	[FieldOffset(140)] public float ww;
	[FieldOffset(180)] public float de;
	[FieldOffset(184)] public float dt;

	// names read by value (unequal-leg angle, sheet, tee)
	[FieldOffset(0)] public float Work3;
	[FieldOffset(4)] public float Work2;
	[FieldOffset(8)] public float Work6;
	[FieldOffset(12)] public float Work4;
	[FieldOffset(12)] public float Work8;
	[FieldOffset(24)] public float Work10;
	[FieldOffset(28)] public float Work14;
	[FieldOffset(28)] public float Work9;
	[FieldOffset(44)] public float sc;
	[FieldOffset(48)] public float Work12;
	[FieldOffset(52)] public float Work42;
	[FieldOffset(56)] public float Work7;
	[FieldOffset(60)] public float Work15;
	[FieldOffset(68)] public float Work5;
	[FieldOffset(72)] public float Work11;
	[FieldOffset(76)] public float Work13;
	[FieldOffset(80)] public float Work19;
	[FieldOffset(88)] public float Work16;
	[FieldOffset(92)] public float Work17;
	[FieldOffset(96)] public float Work18;
	[FieldOffset(100)] public float Work20;
	[FieldOffset(104)] public float Work21;
	[FieldOffset(108)] public float Work24;
	[FieldOffset(120)] public float Work30;
	[FieldOffset(124)] public float Work22;
	[FieldOffset(128)] public float Work23;
	[FieldOffset(132)] public float Work32;
	[FieldOffset(136)] public float Work25;
	[FieldOffset(140)] public float cw;
	[FieldOffset(168)] public float Work26;
	[FieldOffset(172)] public float Work27;
	[FieldOffset(176)] public float tga;
	[FieldOffset(180)] public float Work28;
	[FieldOffset(184)] public float Work29;
	[FieldOffset(188)] public float Work31;
}

/// <summary>
/// One steel record: four groups of six floats (TMin, TMax, Ryn, Run, Ry, Ru), one group per
/// thickness range, followed by E, G and density.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct SrtSteelData5
{
	public float TMin1, TMax1, Ryn1, Run1, Ry1, Ru1;
	public float TMin2, TMax2, Ryn2, Run2, Ry2, Ru2;
	public float TMin3, TMax3, Ryn3, Run3, Ry3, Ru3;
	public float TMin4, TMax4, Ryn4, Run4, Ry4, Ru4;
	public float E, G, Ro;
}

/// <summary>
/// The older steel record: the four groups of six floats only.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct SrtSteelData4
{
	public fixed float Float[24];
}

/// <summary>
/// One profile/steel combination record. A true bAllowed is stored as -1.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public struct SrtProfSteelComb
{
	[FieldOffset(0)] public short bAllowed;
	[FieldOffset(8)] public float Cost;
}

/// <summary>
/// The dimensions record written beside a profile: floats, addressed by byte offset.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct SrtProfDims3
{
	public fixed float Float[9];
}

/// <summary>
/// The library's reader of .srt containers (SrtContainer.Open gives one).
/// </summary>
public interface ISrtReader5
{
	int Kind { get; }
	string MatId { get; }
	short SteelPropCount { get; }
	string Sort { get; }
	bool SortCost { get; }
	double E { get; }
	double G { get; }
	double Ro { get; }
	int ProfCount { get; }
	string GetProfName(int i);
	SrtProfData3 GetProf(int i);
	string GetProfKccName(int i);
	byte[] GetProfKccData(int i);
	int SteelCount { get; }
	string GetSteelName(int i);
	string GetSteelNorm(int i);
	SrtSteelData5 GetSteel(int i);
	int CombCount { get; }
	int GetCombProf(int i);
	int GetCombSteel(int i);
	SrtProfSteelComb GetComb(int i);
	byte[] GetBlock(string strTag);
}

/// <summary>
/// The library's writer of .srt containers (new SrtContainer(kind) gives one).
/// </summary>
public interface ISrtWriter5
{
	string MatId { set; }
	short SteelPropCount { set; }
	string Sort { set; }
	bool SortCost { set; }
	double E { set; }
	double G { set; }
	double Ro { set; }
	int AddProf(string strName, SrtProfData3 Rec, string strKccName, byte[] KccData);
	int AddSteel(string strName, string strNorm, SrtSteelData5 Rec);
	void AddComb(int iProf, int iSteel, SrtProfSteelComb Rec);
	void SetBlock(string strTag, byte[] Data);
	void Save(string strPath);
}
