/*
 * Builds small models with ModelReader, runs the command through Start, and writes a LiraKm file
 * into the test's own root folder. It then checks the file's PLATESECTION, PLATE and CONTOUR
 * lines, and the error map the export fills. Each test gets a fresh root, which is removed again
 * on Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using RalriZo;
using RalriZo.Exceptions;
using RevitHost;
using Xunit;

namespace Tests.RalriZo
{
  /// <summary>
  /// Plates of floors and analytical panels in the LiraKm file.
  /// </summary>
  public class PlateTests : LiraRootTest
  {
    /// <summary>
    /// Runs the command on Doc as the host does (its form closed again) and exports to LiraKm.
    /// </summary>
    string[] Export( Document Doc, out ExportToLira Exp )
    {
      // Start leaves the form closed, so the export is called directly on the command object.
      Exp = Start( Doc );
      string strFile = Path.Combine( m_strRoot, "Model.LiraKm" );
      Exp.ExportToLiraKmFile( strFile, false );
      return File.ReadAllLines( strFile );
    }

    [Fact]
    public void FloorAndPanelAreExportedWithTheirContoursAndThickness()
    {
      Document Doc = ModelReader.Read( "Plates.rvt", new[]
      {
        "material Concrete",
        "floor Slab200 thk=0.656167979002625 material=Concrete 0 0 10 40 0 10 40 20 10 0 20 10",
        "panel Wall250 thk=0.820209973753281 material=Concrete 0 0 0 40 0 0 40 0 10 0 0 10",
      } );
      ExportToLira Exp;

      string[] Km = Export( Doc, out Exp );

      // The floor's own analytical panel is not exported a second time.
      Assert.Contains( "PLATES 2", Km );
      // Thickness is written in mm: 0.656167979002625 × 304.8 = 200 and 0.820209973753281 × 304.8
      // = 250. Each section is named from the material and that number.
      Assert.Contains( Km, s => s.StartsWith( "PLATESECTION 1 \"Concrete 200\" THICKNESS=200 " ) );
      Assert.Contains( Km, s => s.StartsWith( "PLATESECTION 2 \"Concrete 250\" THICKNESS=250 " ) );
      Floor Flr = new FilteredElementCollector( Doc ).OfClass( typeof(Floor) ).Cast<Floor>().Single();
      int iFloor = Array.FindIndex( Km, s => s.StartsWith( "PLATE 1 SECTION=1 PART=\"" + Flr.Id + "\"" ) );
      // Greater than 0 because header lines such as PLATES come first; FindIndex gives -1 when no
      // line matches.
      Assert.True( iFloor > 0 );
      // Coordinates come out in mm, in the order the floor was given: 40 × 304.8 = 12192, 20 gives
      // 6096 and 10 gives 3048.
      Assert.Equal( "CONTOUR 4 0 0 3048 12192 0 3048 12192 6096 3048 0 6096 3048", Km[iFloor + 1] );
      Assert.StartsWith( "PLATE 2 SECTION=2 ", Km[iFloor + 2] );
      Assert.Equal( "CONTOUR 4 0 0 0 12192 0 0 12192 0 3048 0 0 3048", Km[iFloor + 3] );
    }

    [Fact]
    public void SecondCurvedPanelOfTheKeySharesTheSectionAndKeepsItsThickness()
    {
      // Warped by about 100 mm: within half the 304.8 mm thickness, each stays one plate.
      Document Doc = ModelReader.Read( "Warped.rvt", new[]
      {
        "material Concrete",
        "panel Roof1 thk=1 material=Concrete 0 0 0 10 0 0 10 10 1.3 0 10 0",
        "panel Roof2 thk=1 material=Concrete 20 0 0 30 0 0 30 10 1.3 20 10 0",
      } );
      ExportToLira Exp;

      string[] Km = Export( Doc, out Exp );

      Assert.Contains( "PLATESECTIONS 1", Km );
      Assert.Contains( "PLATES 2", Km );
      // Both plates must name section 1, the only section counted above.
      Assert.Equal( 2, Km.Count( s => s.StartsWith( "PLATE " ) && s.Contains( " SECTION=1 " ) ) );
    }

    [Fact]
    public void PanelWithoutCurvesIsAnErrorEntryAndTheExportGoesOn()
    {
      Document Doc = ModelReader.Read( "NoCurves.rvt", new[]
      {
        "material Concrete",
        "panel Wall thk=0.5 material=Concrete 0 0 0 10 0 0 10 0 10 0 0 10",
      } );
      AnalyticalPanel Empty = Doc.Add( new AnalyticalPanel( "Empty" ) );
      ExportToLira Exp;

      string[] Km = Export( Doc, out Exp );

      Assert.Contains( "PLATES 1", Km );
      // Single holds because the panel with curves adds no entry, and the empty panel's entry
      // lists only that panel.
      KeyValuePair<Exception,LinkedList<Element>> Entry = Errors( Exp ).Single();
      Assert.Equal( ExportToLiraException.Coz.kPlateNoCurves, ((ExportToLiraException)Entry.Key).Cause );
      Assert.Same( Empty, Entry.Value.Single() );
    }
  }
}
