/*
 * Checks the result side of the export: files written from the Sapfir page, the programs started
 * afterwards, and the errors window. Started programs are checked through lines in opened.log in
 * the Bin folder, which Opened reads and AssertOpened polls. FormPagesTests uses both helpers too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using KM;
using RalriZo;
using RalriZo.Exceptions;
using Xunit;

namespace Tests.RalriZo
{
  public class ResultTests
  {
    /// <summary>
    /// The lines that the viewer stand-in (stubs/Viewers, which the build puts into the Bin folder)
    /// noted in opened.log beside itself.
    /// </summary>
    internal static string[] Opened()
    {
      string strLog = Path.Combine( Utility.GetDir( LiraDirEnum.kBin ), "opened.log" );
      // Gives an empty array until some program has written the log.
      return File.Exists( strLog ) ? File.ReadAllLines( strLog ) : new string[0];
    }

    /// <summary>
    /// Waits for the stand-in to note the line after the first nOld lines.
    /// </summary>
    internal static void AssertOpened( string strWanted, int nOld = 0 )
    {
      // Polls up to 300 times at 100 ms, about 30 seconds, and stops as soon as the line appears
      // after the first nOld.
      for( int i = 0; i < 300 && !Opened().Skip( nOld ).Contains( strWanted ); i++ )
      {
        Thread.Sleep( 100 );
      }
      // Checked once more, so a timeout fails with the log's lines shown in the message.
      Assert.Contains( strWanted, Opened().Skip( nOld ) );
    }

    [Fact]
    public void LiraKmPageExportsTheLiraKmAndIfcFilesAndOpensBothInTheModeller()
    {
      Document Doc = new Document( "House.rvt" );
      UIApplication App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), Doc );
      // A GUID name with no extension, so the .LiraKm and .ifc files share it and cannot clash
      // with another run.
      string strFile = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() );
      string strMsg = "";
      try
      {
        Assert.True( RevitHost.Program.RunCommand( App, ref strMsg ) == Result.Succeeded, strMsg );
        ExportToLiraForm Frm = ExportToLira.m_s_Frm;
        Frm.tab.SelectedTab = Frm.tabPageSapfir;
        Frm.editFileNameLiraKm.Text = strFile + ".LiraKm";
        Frm.checkBoxExportIfc.Checked = true;
        Frm.editFileNameIfc.Text = strFile + ".ifc";
        Frm.checkBoxOpenInSapfir.Checked = true;
        ((Button)Frm.tabPageSapfir.Controls.Find( "buttonExport2", true ).Single()).PerformClick();
        using( Timer T = new Timer { Interval = 100 } )
        {
          // Closes the export's report.
          T.Tick += ( s, e ) => Application.OpenForms.Cast<Form>().Where( f => f.GetType().Name.Contains( "MessageBox" ) ).ToList().ForEach( f => f.Close() );
          T.Start();
          // The export raised by the click runs here, while the timer is running.
          App.RunPendingExternalEvents();
        }

        Assert.StartsWith( "KM LiraKm", File.ReadAllText( strFile + ".LiraKm" ) );
        Assert.Contains( "('House.rvt')", File.ReadAllText( strFile + ".ifc" ) );
        // The modeller is opened with both files on one tab-separated line, LiraKm first.
        AssertOpened( "Sapfir\t" + strFile + ".LiraKm\t" + strFile + ".ifc" );
      }
      finally
      {
        if( ExportToLira.m_s_Frm != null ) ExportToLira.m_s_Frm.Close();
        File.Delete( strFile + ".LiraKm" );
        File.Delete( strFile + ".ifc" );
      }
    }

    [Fact]
    public void VisorIsStartedWithTheS2LFile()
    {
      string strS2L = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".S2L" );

      // No S2L file is written; only the started program's line is checked.
      new ExportToLira().OpenInVisor( strS2L );

      AssertOpened( "Visor\t" + strS2L );
    }

    [Fact]
    public void ChoosingAnErrorSelectsItsElements()
    {
      Document Doc = new Document( "House.rvt" );
      FamilySymbol Sym = new FamilySymbol( new Family( "Odd" ), "Odd1", BuiltInCategory.OST_StructuralFraming );
      Element Beam1 = Doc.Add( new FamilyInstance( Sym, BuiltInCategory.OST_StructuralFraming ) );
      Element Beam2 = Doc.Add( new FamilyInstance( Sym, BuiltInCategory.OST_StructuralFraming ) );
      UIApplication App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), Doc );
      // ExceptionComparer makes the two equal exceptions one key, so both beams end up in a single
      // entry. The indexer supplies the list on first use.
      Map<Exception,LinkedList<Element>> Errors = new Map<Exception,LinkedList<Element>>( new ExceptionComparer() );
      Errors[new ExportToLiraException( ExportToLiraException.Coz.kUnkSecType, "Odd1" )].AddLast( Beam1 );
      Errors[new ExportToLiraException( ExportToLiraException.Coz.kUnkSecType, "Odd1" )].AddLast( Beam2 );

      ErrorsForm Frm = new ErrorsForm( new ExternalCommandData( App ), Errors );
      try
      {
        Frm.Show();
        Assert.Single( Frm.m_ListErrors.Items );

        // Choosing the entry fills the elements list and sets the document's selection, in the
        // order the beams were added.
        Frm.m_ListErrors.SelectedIndex = 0;

        Assert.Equal( 2, Frm.m_ListElements.Items.Count );
        Assert.Equal( new[] { Beam1.Id, Beam2.Id }, App.ActiveUIDocument.Selection.GetElementIds() );
      }
      finally
      {
        Frm.Close();
      }
    }
  }
}
