using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RalriZo
{
public partial class ExportToLira
{
  /// <summary>
  /// The options form and the error list are static: they outlive the command that opened them.
  /// </summary>
  internal static ExportToLiraForm m_s_Frm;
  static ErrorsForm m_s_ErrorsForm;

  static readonly RvtComparer m_s_RvtComparer = new RvtComparer();

  /// <summary>
  /// The "Family:Type" or "Family" to section-code table for CreateCompatibleToRevitCrossSection;
  /// empty until the profiles ini is read.
  /// </summary>
  Dictionary<string,string> m_IniFileSec = new Dictionary<string,string>();

  /// <summary>
  /// A bar section of the model with its SRT text and the turn it adds to each bar.
  /// </summary>
  struct KmBeamSection
  {
    public KM.KmBeamSection Sec;
    public string strSrtSecData;
    public double DeltaFi;
  }

  Document GetDocument()
  {
    return m_CmdData.Application.ActiveUIDocument.Document;
  }
}
}
