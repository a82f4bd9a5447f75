using System.Diagnostics;
using System.IO;
using Autodesk.Revit.DB;

namespace RalriZo
{
public partial class ExportToLira
{
  /// <summary>
  /// Writes the IFC file through the host's own export, which needs an open transaction.
  /// </summary>
  internal void ExportToIfcFile( string strFile, bool bOnlyVisible )
  {
    Document Doc = GetDocument();
    IFCExportOptions Opts = new IFCExportOptions();
    if( bOnlyVisible )
    {
      Opts.AddOption( "VisibleElementsOfCurrentView", "true" );
    }
    Transaction Tr = new Transaction( Doc, "IFC" );
    Tr.Start();
    Doc.Export( Path.GetDirectoryName( strFile ), Path.GetFileName( strFile ), Opts );
    Tr.Commit();
  }

  /// <summary>
  /// Opens the S2L file in the viewer of the analysis program.
  /// </summary>
  internal void OpenInVisor( string strS2L )
  {
    StartProgram( "Visor.exe", "\"" + strS2L + "\"" );
  }

  /// <summary>
  /// Opens the LiraKm file in the modeller, with the IFC file when one is given.
  /// </summary>
  void OpenInSapfir( string strLiraKm, string strIfc )
  {
    string strArgs = "\"" + strLiraKm + "\"";
    if( !string.IsNullOrEmpty( strIfc ) )
    {
      strArgs += " \"" + strIfc + "\"";
    }
    StartProgram( "Sapfir.exe", strArgs );
  }

  /// <summary>
  /// Starts a program of the analysis program's Bin folder without waiting for it.
  /// </summary>
  static void StartProgram( string strExe, string strArgs )
  {
    ProcessStartInfo Psi = new ProcessStartInfo( Path.Combine( Utility.GetDir( LiraDirEnum.kBin ), strExe ), strArgs );
    Psi.UseShellExecute = false;
    Psi.WorkingDirectory = Utility.GetDir( LiraDirEnum.kBin );
    Process.Start( Psi ).Dispose();
  }
}
}
