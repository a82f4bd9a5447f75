/*
 * Runs the command as the host does and follows an export from the button click through the
 * external event to the form's closing. The click only queues the work and RunLoop executes it.
 * Meanwhile a timer closes message boxes and records whether one titled APP_TITLE appeared. After
 * the loop, the form must be disposed and the static reference cleared.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalriZo;
using RevitHost;
using Xunit;

namespace Tests.RalriZo
{
  public class HostTests
  {
    [Fact]
    public void ExportRunsExecuteExportThroughTheExternalEventAndClosesTheForm()
    {
      Document Doc = ModelReader.Read( "Frame.rvt", new[]
      {
        "grid A 0 0 0 0 20 0",
        "material Concrete E=3000000 nu=0.2 rho=2.5",
        "symbol beam RectBeam:300x600 LIRA-SAPR_ProfileType=S0 B=0.984252 H=1.968504",
        "beam RectBeam:300x600 0 0 10 0 20 10 Concrete",
      } );
      UIApplication App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), Doc );
      string strMsg = "";
      Assert.True( RevitHost.Program.RunCommand( App, ref strMsg ) == Result.Succeeded, strMsg );
      ExportToLiraForm Frm = ExportToLira.m_s_Frm;
      // Output names follow the document's name, so Frame.rvt gives Frame.S2L and Frame.LiraKm.
      Assert.EndsWith( "Frame.S2L", Frm.editFileNameS2L.Text );
      Assert.EndsWith( "Frame.LiraKm", Frm.editFileNameLiraKm.Text );

      // Nothing is to be written, so ExecuteExport only reports the export done in a message box.
      Frm.tab.SelectedTab = Frm.tabPageLira;
      Frm.checkBoxExportS2L.Checked = false;
      Frm.checkBoxOpenInVisor.Checked = false;
      ((Button)Frm.tabPageLira.Controls.Find( "buttonExport1", true ).Single()).PerformClick();
      // Right after the click it is still the same form, so the export has not run yet.
      Assert.Same( Frm, ExportToLira.m_s_Frm );
      bool bShown = false;
      int nTicks = 0;
      using( Timer T = new Timer { Interval = 100 } )
      {
        T.Tick += ( s, e ) =>
        {
          foreach( Form Box in Application.OpenForms.Cast<Form>().Where( f => f.GetType().Name.Contains( "MessageBox" ) ).ToList() )
          {
            bShown |= Box.Text == global::RalriZo.Properties.Resources.APP_TITLE;
            Box.Close();
          }
          // Should the event never run, the form is closed so the loop ends and the test fails.
          if( ++nTicks == 100 ) Frm.Close();
        };
        T.Start();
        RevitHost.Program.RunLoop( App );
      }
      Assert.True( bShown );
      // Closing the form after the export clears the static reference.
      Assert.Null( ExportToLira.m_s_Frm );
      Assert.True( Frm.IsDisposed );
    }
  }
}
