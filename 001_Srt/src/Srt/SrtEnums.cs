namespace Srt
{
	// the three tables of a database; the value indexes m_Img
	internal enum TableEnum
	{
		TeProfiles,
		TeMaterials,
		TeCombs
	}

	// value type of a user-defined column
	internal enum ColumnEnum
	{
		CE_String,
		CE_Int,
		CE_Double
	}

	internal enum ScriptEnum
	{
	}

	// kind of a database
	internal enum SrtKindEnum
	{
		Standard,
		SkOpenBased,
		SkClosedBased,
		kStlColdRolledSheeting,
		Custom
	}

	// profile type of a standard database, in the order of the SrtDbBase.CreateNew codes
	internal enum SrtProfEnum
	{
		Leq,
		kLParellel,
		I,
		C,
		kSheet,
		kTee,
		Pipe,
		TubeSq,
		TubeRc,
		Clike,
		ePstRound,
		ePstSquare,
		ePstRope,
		ePstZ,
		ePstP
	}
}
