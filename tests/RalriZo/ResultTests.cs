using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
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
    [Fact]
    public void IfcFileListsTheModelsElements()
    {
      Document Doc = new Document( "House.rvt" );
      Doc.Add( new FamilySymbol( new Family( "I-beam" ), "I200", BuiltInCategory.OST_StructuralFraming ) );
      UIApplication App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), Doc );
      string strFile = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".ifc" );
      string strMsg = "";
      ExportToLira Exp = new ExportToLira();
      try
      {
        Exp.Execute( new ExternalCommandData( App ), ref strMsg, new ElementSet() );
        Exp.ExportToIfcFile( strFile, false );

        string strIfc = File.ReadAllText( strFile );
        Assert.StartsWith( "ISO-10303-21;", strIfc );
        Assert.Contains( "('House.rvt')", strIfc );
        Assert.Contains( "=IFCFAMILYSYMBOL('I200');", strIfc );
      }
      finally
      {
        if( ExportToLira.m_s_Frm != null ) ExportToLira.m_s_Frm.Close();
        File.Delete( strFile );
      }
    }

    /// <summary>
    /// Needs the viewer stand-ins (stubs/Viewers) built, which puts them into the Bin folder.
    /// </summary>
    [Fact]
    public void VisorIsStartedWithTheS2LFile()
    {
      string strS2L = Path.Combine( Path.GetTempPath(), Guid.NewGuid() + ".S2L" );
      string strLog = Path.Combine( Utility.GetDir( LiraDirEnum.kBin ), "opened.log" );

      new ExportToLira().OpenInVisor( strS2L );

      string strWanted = "Visor\t" + strS2L;
      for( int i = 0; i < 300 && !(File.Exists( strLog ) && File.ReadAllLines( strLog ).Contains( strWanted )); i++ )
      {
        Thread.Sleep( 100 );
      }
      Assert.Contains( strWanted, File.ReadAllLines( strLog ) );
    }

    [Fact]
    public void ChoosingAnErrorSelectsItsElements()
    {
      Document Doc = new Document( "House.rvt" );
      FamilySymbol Sym = new FamilySymbol( new Family( "Odd" ), "Odd1", BuiltInCategory.OST_StructuralFraming );
      Element Beam1 = Doc.Add( new FamilyInstance( Sym, BuiltInCategory.OST_StructuralFraming ) );
      Element Beam2 = Doc.Add( new FamilyInstance( Sym, BuiltInCategory.OST_StructuralFraming ) );
      UIApplication App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), Doc );
      Map<Exception,LinkedList<Element>> Errors = new Map<Exception,LinkedList<Element>>( new ExceptionComparer() );
      Errors[new ExportToLiraException( ExportToLiraException.Coz.kUnkSecType, "Odd1" )].AddLast( Beam1 );
      Errors[new ExportToLiraException( ExportToLiraException.Coz.kUnkSecType, "Odd1" )].AddLast( Beam2 );

      ErrorsForm Frm = new ErrorsForm( new ExternalCommandData( App ), Errors );
      try
      {
        Frm.Show();
        Assert.Single( Frm.m_ListErrors.Items );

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
