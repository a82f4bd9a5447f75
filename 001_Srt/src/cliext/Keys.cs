using System.Runtime.InteropServices;

/// <summary>
/// Key types of the tree maps in cliext (PrimaryKey: TreeNode, MaterialKey: MapNode1, MapKey:
/// MapNode2 and MapComparer, ProfMatKey: a profile and material index pair). The maps order keys
/// with op_LessThan.
/// </summary>
internal class PrimaryKey
{
	internal int m_iKey;

	[return: MarshalAs(UnmanagedType.U1)]
	public bool op_LessThan(PrimaryKey _Right)
	{
		return m_iKey < _Right.m_iKey;
	}
}

internal class MaterialKey
{
	internal int m_iKey;

	[return: MarshalAs(UnmanagedType.U1)]
	public bool op_LessThan(MaterialKey _Right)
	{
		return m_iKey < _Right.m_iKey;
	}
}

internal class MapKey
{
	internal int m_iKey;

	[return: MarshalAs(UnmanagedType.U1)]
	public bool op_LessThan(MapKey _Right)
	{
		return m_iKey < _Right.m_iKey;
	}
}

/// <summary>
/// Ordered by profile index, then by material index.
/// </summary>
internal class ProfMatKey
{
	internal int m_iProf;

	internal int m_iMat;

	[return: MarshalAs(UnmanagedType.U1)]
	public bool op_LessThan(ProfMatKey _Right)
	{
		return m_iProf < _Right.m_iProf || (m_iProf == _Right.m_iProf && m_iMat < _Right.m_iMat);
	}
}
