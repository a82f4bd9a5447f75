using System;
using Autodesk.Revit.UI;

namespace RalriZo
{
  /// <summary>
  /// Holds what a form button asked for until the host runs the external event in an API
  /// context; then the form does it. A later request replaces one that has not run yet.
  /// </summary>
  internal class ExportToLiraForm_ExternalEventHandler : IExternalEventHandler
  {
    enum ActEnum { kNone, kApplyToSel, kExport, kSetDefPars }

    ActEnum m_eAct = ActEnum.kNone;
    ExportToLiraForm m_Frm;
    bool m_bCreatePropsInDoc;
    bool m_bCreateProp;
    object[] m_Props;
    Guid[] m_Guids;
    string m_strUndoName;

    public void SetApplyToSelData( ExportToLiraForm Frm, bool bCreatePropsInDoc, bool bCreateProp, object[] Props, Guid[] Guids, string strUndoName )
    {
      m_eAct = ActEnum.kApplyToSel;
      m_Frm = Frm;
      m_bCreatePropsInDoc = bCreatePropsInDoc;
      m_bCreateProp = bCreateProp;
      m_Props = Props;
      m_Guids = Guids;
      m_strUndoName = strUndoName;
    }

    public void SetExport( ExportToLiraForm Frm )
    {
      m_eAct = ActEnum.kExport;
      m_Frm = Frm;
    }

    /// <summary>
    /// The form's transacted method names its own undo entry, so strUndoName is not kept.
    /// </summary>
    public void SetDefParsToActiveDocData( ExportToLiraForm Frm, string strUndoName )
    {
      m_eAct = ActEnum.kSetDefPars;
      m_Frm = Frm;
    }

    public void Execute( UIApplication App )
    {
      ActEnum eAct = m_eAct;
      m_eAct = ActEnum.kNone;
      switch( eAct )
      {
        case ActEnum.kApplyToSel:
          m_Frm.ApplyPropToSel( m_bCreatePropsInDoc, m_bCreateProp, m_Props, m_Guids, m_strUndoName );
          break;
        case ActEnum.kExport:
          m_Frm.ExportAndClose();
          break;
        case ActEnum.kSetDefPars:
          m_Frm.SetDefParsToActiveDoc_Transacted();
          break;
      }
    }

    public string GetName()
    {
      return "ExportToLiraForm_ExternalEventHandler";
    }
  }
}
