// Stands in for the COM classes of the modeller that the materials page of the options form
// uses: its set of materials, its active document and its materials dialog. The modeller is a
// separate program that is not rebuilt; this stand-in holds the materials its host puts in and
// gives them back.
using System.Collections.Generic;

namespace Sapfir
{
  public class SapfirApplication
  {
    static readonly SapfirMaterials s_Materials = new SapfirMaterials();

    /// <summary>
    /// bStart asks for the modeller to be started when it is not running; the stand-in is always
    /// there, so both ways attach to the same one.
    /// </summary>
    public SapfirApplication( bool bStart ) {}

    /// <summary>
    /// Host side: the modeller's material set.
    /// </summary>
    public static SapfirMaterials Materials { get { return s_Materials; } }

    /// <summary>
    /// The stand-in opens no document, so none is active.
    /// </summary>
    public object GetActiveDoc() { return null; }

    public SapfirMaterials GetSetMaterials() { return s_Materials; }

    public SapfirMaterialsDialog GetMaterialDlg() { return new SapfirMaterialsDialog(); }
  }

  public class SapfirMaterials
  {
    readonly List<SapfirMaterial> m_Mats = new List<SapfirMaterial>();

    /// <summary>
    /// Host side: adds a material; only those with analysis data can be assigned to elements.
    /// </summary>
    public SapfirMaterial Add( string strName, bool bAnalysisData )
    {
      SapfirMaterial Mat = new SapfirMaterial( strName, bAnalysisData );
      m_Mats.Add( Mat );
      return Mat;
    }

    public int GetCount() { return m_Mats.Count; }

    public SapfirMaterial GetMaterialByIndex( int i ) { return m_Mats[i]; }
  }

  public class SapfirMaterial
  {
    readonly string m_strName;
    readonly bool m_bAnalysisData;

    internal SapfirMaterial( string strName, bool bAnalysisData )
    {
      m_strName = strName;
      m_bAnalysisData = bAnalysisData;
    }

    public bool HasAnalysisData() { return m_bAnalysisData; }

    public string GetName() { return m_strName; }
  }

  /// <summary>
  /// The modeller's own materials editor. The stand-in has no editor window: DoModal returns
  /// at once with the Cancel code (2), as when the user closes the editor unchanged, so the
  /// state of its Save button is not kept.
  /// </summary>
  public class SapfirMaterialsDialog
  {
    internal SapfirMaterialsDialog() {}

    public void EnableSaveButton( bool bEnable ) {}

    public int DoModal() { return 2; }
  }
}
