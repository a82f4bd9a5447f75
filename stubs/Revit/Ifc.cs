// Stands in for the Revit API (Autodesk.Revit.DB): the host's IFC export. It writes a plain
// IFC-like text: a header with the options given and one line for each element of the document.
// With VisibleElementsOfCurrentView the elements that the active view hides are left out; the other
// options are only recorded.
// Like the host, it needs an open transaction.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Autodesk.Revit.DB
{
  public class IFCExportOptions
  {
    internal readonly List<KeyValuePair<string,string>> m_Opts = new List<KeyValuePair<string,string>>();

    public void AddOption( string Name, string Value )
    {
      m_Opts.Add( new KeyValuePair<string,string>( Name, Value ) );
    }
  }

  public partial class Document
  {
    /// <summary>
    /// Writes the file Name in Folder; true when written.
    /// </summary>
    public bool Export( string Folder, string Name, IFCExportOptions Opts )
    {
      CheckModifiable();
      StringBuilder Sb = new StringBuilder();
      Sb.AppendLine( "ISO-10303-21;" );
      Sb.AppendLine( "HEADER;" );
      Sb.AppendLine( "FILE_NAME('" + Quote( Name ) + "');" );
      foreach( KeyValuePair<string,string> Opt in Opts.m_Opts )
      {
        Sb.AppendLine( "FILE_DESCRIPTION('" + Quote( Opt.Key ) + "=" + Quote( Opt.Value ) + "');" );
      }
      Sb.AppendLine( "ENDSEC;" );
      Sb.AppendLine( "DATA;" );
      Sb.AppendLine( "#1=IFCPROJECT('" + Quote( Title ) + "');" );
      bool bOnlyVisible = Opts.m_Opts.Contains( new KeyValuePair<string,string>( "VisibleElementsOfCurrentView", "true" ) );
      foreach( Element El in m_Els.Values )
      {
        if( bOnlyVisible && ActiveView != null && El.IsHidden( ActiveView ) ) continue;
        Sb.AppendLine( "#" + El.Id + "=IFC" + El.GetType().Name.ToUpperInvariant() + "('" + Quote( El.Name ) + "');" );
      }
      Sb.AppendLine( "ENDSEC;" );
      Sb.AppendLine( "END-ISO-10303-21;" );
      File.WriteAllText( Path.Combine( Folder, Name ), Sb.ToString() );
      return true;
    }

    static string Quote( string Str )
    {
      return (Str ?? "").Replace( "'", "''" );
    }
  }
}
