using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalriZo;
using Xunit;

namespace Tests.RalriZo
{
  /// <summary>
  /// Each test works in a folder tree of its own (LIRA_ROOT): settings, data base, output.
  /// </summary>
  public abstract class LiraRootTest : IDisposable
  {
    readonly string m_strOldRoot = Environment.GetEnvironmentVariable( "LIRA_ROOT" );
    protected readonly string m_strRoot;

    protected LiraRootTest()
    {
      m_strRoot = Path.Combine( Path.GetTempPath(), GetType().Name + "_" + Guid.NewGuid() );
      Environment.SetEnvironmentVariable( "LIRA_ROOT", m_strRoot );
    }

    public void Dispose()
    {
      Environment.SetEnvironmentVariable( "LIRA_ROOT", m_strOldRoot );
      Directory.Delete( m_strRoot, true );
    }

    /// <summary>
    /// The command run on Doc, as the host runs it, with its form closed again.
    /// </summary>
    protected static ExportToLira Start( Document Doc )
    {
      UIApplication App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), Doc );
      ExportToLira Exp = new ExportToLira();
      string strMsg = "";
      try
      {
        Assert.True( Exp.Execute( new ExternalCommandData( App ), ref strMsg, new ElementSet() ) == Result.Succeeded, strMsg );
      }
      finally
      {
        if( ExportToLira.m_s_Frm != null ) ExportToLira.m_s_Frm.Close();
      }
      return Exp;
    }

    /// <summary>
    /// The problems the last export listed, with their elements.
    /// </summary>
    protected static Map<Exception,LinkedList<Element>> Errors( ExportToLira Exp )
    {
      return (Map<Exception,LinkedList<Element>>)typeof(ExportToLira)
        .GetField( "m_Errors", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( Exp );
    }
  }
}
