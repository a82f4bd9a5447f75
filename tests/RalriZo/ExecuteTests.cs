using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalriZo;
using Xunit;

namespace Tests.RalriZo
{
  public class ExecuteTests
  {
    [Fact]
    public void ExecuteOpensTheFormWithDefaultFileNames()
    {
      Document Doc = new Document( "House.rvt" );
      UIApplication App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), Doc );
      string strMsg = "";
      try
      {
        Result Res = new ExportToLira().Execute( new ExternalCommandData( App ), ref strMsg, new ElementSet() );

        Assert.True( Res == Result.Succeeded, strMsg );
        Assert.NotNull( ExportToLira.m_s_Frm );
        Assert.EndsWith( "House.S2L", ExportToLira.m_s_Frm.editFileNameS2L.Text );
        Assert.EndsWith( "House.LiraKm", ExportToLira.m_s_Frm.editFileNameLiraKm.Text );
      }
      finally
      {
        if( ExportToLira.m_s_Frm != null ) ExportToLira.m_s_Frm.Close();
      }
    }
  }
}
