using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RalriZo
{
/// <summary>
/// The problems of an export (one line for each group of equal errors) and the elements of the
/// chosen one; choosing a problem selects its elements in the host.
/// </summary>
class ErrorsForm : Form
{
  ExternalCommandData m_CmdData;
  // A copy: the export clears its own map when it runs again while this list is open.
  List<KeyValuePair<Exception,List<Element>>> m_Errors = new List<KeyValuePair<Exception,List<Element>>>();
  internal ListBox m_ListErrors = new ListBox();
  internal ListBox m_ListElements = new ListBox();

  public ErrorsForm( ExternalCommandData CmdData, Map<Exception,LinkedList<Element>> Errors )
  {
    m_CmdData = CmdData;
    foreach( KeyValuePair<Exception,LinkedList<Element>> Err in Errors )
    {
      m_Errors.Add( new KeyValuePair<Exception,List<Element>>( Err.Key, new List<Element>( Err.Value ) ) );
      m_ListErrors.Items.Add( Err.Key.Message );
    }
    Text = Properties.Resources.APP_TITLE;
    Width = 500;
    Height = 400;
    m_ListErrors.Dock = DockStyle.Top;
    m_ListErrors.Height = 150;
    m_ListElements.Dock = DockStyle.Fill;
    // The filled list goes first, so the docked one above it keeps its height.
    Controls.Add( m_ListElements );
    Controls.Add( m_ListErrors );
    m_ListErrors.SelectedIndexChanged += ListErrors_SelectedIndexChanged;
  }

  void ListErrors_SelectedIndexChanged( object sender, EventArgs e )
  {
    m_ListElements.Items.Clear();
    if( m_ListErrors.SelectedIndex < 0 ) return;
    List<ElementId> Ids = new List<ElementId>();
    foreach( Element El in m_Errors[m_ListErrors.SelectedIndex].Value )
    {
      m_ListElements.Items.Add( El.Name + " [" + El.Id + "]" );
      Ids.Add( El.Id );
    }
    m_CmdData.Application.ActiveUIDocument.Selection.SetElementIds( Ids );
  }
}
}
