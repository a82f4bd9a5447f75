/*
 * Runs the LIRA export end to end: each test builds a Revit document from text lines with
 * ModelReader, starts an exporter through the base class's Start, writes an S2L or LiraKm file
 * into the test root and checks lines of it. Model lengths are given in feet and are expected in
 * millimetres, so the test values convert exactly, e.g. 10 ft to 3048 mm. Steel sections are also
 * checked by opening the .srt file they point to. Mapping failures are checked through the base
 * class's Errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using RalriZo;
using RalriZo.Exceptions;
using RevitHost;
using Srt;
using Xunit;

namespace Tests.RalriZo
{
  public class ExportTests : LiraRootTest
  {
    /// <summary>
    /// Each call writes Model.S2L in the test root and reads it back whole; the second and third
    /// arguments are fixed and only bOnlyVisible varies.
    /// </summary>
    string[] ExportS2L( ExportToLira Exp, bool bOnlyVisible )
    {
      string strFile = Path.Combine( m_strRoot, "Model.S2L" );
      Exp.ExportToS2LFile( strFile, true, false, bOnlyVisible );
      return File.ReadAllLines( strFile );
    }

    /// <summary>
    /// Single throws unless exactly one SECTION line holds the quoted name, so this also checks
    /// that each type has one section.
    /// </summary>
    static string Section( string[] Lines, string strName )
    {
      return Lines.Single( s => s.StartsWith( "SECTION " ) && s.Contains( "\"" + strName + "\"" ) );
    }

    [Fact]
    public void ExportWritesAxesBarsAndSections()
    {
      // B and H are 300 and 600 mm in feet, and D is 400 mm; only the third beam is hidden.
      Document Doc = ModelReader.Read( "Frame.rvt", new[]
      {
        "grid A 0 0 0 0 20 0",
        "grid 1 0 0 0 30 0 0",
        "material Concrete E=3000000 nu=0.2 rho=2.5",
        "symbol beam RectBeam:300x600 LIRA-SAPR_ProfileType=S0 B=0.984251968503937 H=1.96850393700787",
        "symbol column RoundColumn:D400 LIRA-SAPR_ProfileType=S6 D=1.31233595800525",
        "column RoundColumn:D400 0 0 10 0 0 0 Concrete",
        "beam RectBeam:300x600 0 0 10 30 0 10 Concrete",
        "beam RectBeam:300x600 0 20 10 30 20 10 Concrete hidden",
      } );
      ExportToLira Exp = Start( Doc );

      string[] S2L = ExportS2L( Exp, true );

      Assert.Equal( "KM S2L intersect=1 mesh=0", S2L[0] );
      // Grid A runs from (0,0) to (0,20) ft and is written as its end points in mm, 0 0 and 0
      // 6096; grid 1 along x gives 9144 0.
      Assert.Contains( "AXIS \"A\" 0 0 0 6096", S2L );
      Assert.Contains( "AXIS \"1\" 0 0 9144 0", S2L );
      Assert.Contains( "STD kRectangle B=300 H=600 ", Section( S2L, "RectBeam:300x600" ) );
      // The round column's 400 mm diameter is expected as B=200 H=400.
      Assert.Contains( "STD kRing B=200 H=400 ", Section( S2L, "RoundColumn:D400" ) );
      // The hidden beam is left out; the column, drawn downwards, runs upwards.
      Assert.Contains( "BARS 2", S2L );
      Assert.Contains( S2L, s => s.StartsWith( "BAR " ) && s.Contains( "BEG=0 0 0 END=0 0 3048 " ) );
      Assert.Contains( S2L, s => s.StartsWith( "BAR " ) && s.Contains( "BEG=0 0 3048 END=9144 0 3048 " ) );

      string strLiraKm = Path.Combine( m_strRoot, "Model.LiraKm" );
      // With false as the second argument the count is 3, so the hidden beam is written here.
      Exp.ExportToLiraKmFile( strLiraKm, false );
      string[] LiraKm = File.ReadAllLines( strLiraKm );
      Assert.Equal( "KM LiraKm", LiraKm[0] );
      Assert.Contains( "BARS 3", LiraKm );
      Assert.Contains( "SECTIONS 2", LiraKm );
    }

    [Fact]
    public void ReleaseAtTheStartOfAColumnDrawnDownwardsStaysAtItsTop()
    {
      // 5 ft gives 1524 mm; the column runs from z=10 down to 0, so its given start is the top.
      Document Doc = ModelReader.Read( "Column.rvt", new[]
      {
        "symbol column RectColumn:400x400 LIRA-SAPR_ProfileType=S0 B=1.31233595800525 H=1.31233595800525",
        "column RectColumn:400x400 5 5 10 5 5 0 release=RY1",
      } );

      string[] S2L = ExportS2L( Start( Doc ), false );

      // After the bar is turned to run upwards, the top is its END at 3048, and the start release
      // is expected there as X21=4096.
      Assert.Contains( S2L, s => s.StartsWith( "BAR " ) && s.Contains( "BEG=1524 1524 0 END=1524 1524 3048 " ) && s.EndsWith( " X21=4096" ) );
    }

    [Fact]
    public void AnAngleParameterOfTheTypeIsTakenInRadians()
    {
      Document Doc = ModelReader.Read( "Angle.rvt", new[]
      {
        "symbol beam RectBeam:300x600 LIRA-SAPR_ProfileType=S0 B=0.984251968503937 H=1.96850393700787 Fi:angle=0.5",
        "beam RectBeam:300x600 0 0 0 10 0 0",
      } );

      string[] S2L = ExportS2L( Start( Doc ), false );

      // 0.5 is taken as radians: 0.5 × 180/π gives the expected 28.6478897565412 degrees.
      Assert.Contains( S2L, s => s.StartsWith( "BAR " ) && s.Contains( " FI=28.6478897565412 " ) );
    }

    [Fact]
    public void RolledSteelProfileIsWrittenToTheRevitSrtFileAndFoundThere()
    {
      // In feet, H and Bf are 200 and 100 mm, Tw is 5.2 mm and Tf is 8.4 mm; I20 is the shape name
      // looked up in the .srt file.
      string[] Model =
      {
        "material C245 E=21000000 nu=0.3 rho=7.85",
        "symbol beam IBeam:I20 LIRA-SAPR_ProfileType=S_Steel_I LIRA-SAPR_SRT_Designation=I20 H=0.656167979002625 " +
          "Bf=0.328083989501312 Tw=0.0170603674540682 Tf=0.0275590551181102",
        "beam IBeam:I20 0 0 0 10 0 0 C245",
      };
      string strSrt = Path.Combine( m_strRoot, "Db", "Revit", "Revit300.srt" );

      string strSec = Section( ExportS2L( Start( ModelReader.Read( "Steel.rvt", Model ) ), false ), "IBeam:I20" );

      Assert.Contains( "STEEL kDoubleT ", strSec );
      Assert.Contains( "File = |" + strSrt + "|  SteelFile = |" + strSrt + "|  Shape = |I20|  Steel = |C245|", strSec );
      // The section editor opens the file as a rolled I-beam database with the profile and the steel.
      using( SrtDbBase Db = SrtDbBase.OpenFile( strSrt ) )
      {
        Assert.IsType<SrtDbStdI>( Db );
        Assert.Equal( SrtKindEnum.Standard, Db.GetKind() );
        SrtProfileI Prof = Db.GetTable( TableEnum.TeProfiles ).Cast<SrtProfileI>().Single( p => p.Name == "I20" );
        // 200 mm is stored in metres, so 0.2.
        Assert.Equal( 0.2, Prof.H, 6 );
        Assert.Equal( "C245", Db.GetTable( TableEnum.TeMaterials )[0].ToString() );
      }

      // A later run opens the Revit folder's files and finds the profile there.
      DateTime Old = new DateTime( 2020, 1, 1, 0, 0, 0, DateTimeKind.Utc );
      // The file's time is set back to a fixed past value; because it is unchanged after the
      // second export, that run found the profile without rewriting the file.
      File.SetLastWriteTimeUtc( strSrt, Old );
      strSec = Section( ExportS2L( Start( ModelReader.Read( "Steel.rvt", Model ) ), false ), "IBeam:I20" );
      Assert.Contains( "File = |" + strSrt + "|", strSec );
      Assert.Equal( Old, File.GetLastWriteTimeUtc( strSrt ) );
    }

    [Fact]
    public void IniEntryOfTheTypeWinsOverThatOfTheFamily()
    {
      Directory.CreateDirectory( Path.Combine( m_strRoot, "Settings" ) );
      // Ini values are in metres and may be formulas over type parameters: Depth of
      // 0.492125984251969 ft is 0.15 m, so H=Depth*2 gives 300 mm.
      File.WriteAllLines( Path.Combine( m_strRoot, "Settings", "RevitProfiles.ini" ), new[]
      {
        "; family and type sections",
        "[Profiles]",
        "IniBeam=S0:B=0.1,H=0.1",
        "IniBeam:200x300=S0:B=0.2,H=Depth*2",
      } );
      Document Doc = ModelReader.Read( "Ini.rvt", new[]
      {
        "symbol beam IniBeam:200x300 Depth=0.492125984251969",
        "symbol beam IniBeam:Small",
        "beam IniBeam:200x300 0 0 0 10 0 0",
        "beam IniBeam:Small 0 5 0 10 5 0",
      } );

      string[] S2L = ExportS2L( Start( Doc ), false );

      Assert.Contains( "STD kRectangle B=200 H=300 ", Section( S2L, "IniBeam:200x300" ) );
      // IniBeam:Small has no entry of its own and falls back to the family's 0.1 m square.
      Assert.Contains( "STD kRectangle B=100 H=100 ", Section( S2L, "IniBeam:Small" ) );
    }

    [Fact]
    public void UnmappedTypesAreGuessedFromTheirSolidElseGetTheDefaultSectionAndAnErrorEntry()
    {
      Document Doc = ModelReader.Read( "Decor.rvt", new[]
      {
        "symbol beam Decor:Trim",
        "symbol beam Decor:Box",
        "symbol beam RectBeam:NoHeight LIRA-SAPR_ProfileType=S0 B=0.984251968503937",
        "beam Decor:Trim 0 0 0 10 0 0",
        "beam Decor:Box 0 10 0 10 10 0 box=0.5x1",
        "beam RectBeam:NoHeight 0 5 0 10 5 0",
      } );
      ExportToLira Exp = Start( Doc );

      string[] S2L = ExportS2L( Exp, false );

      // Trim has nothing to guess from and gets the 100 by 100 mm default; Box's 0.5 by 1 ft solid
      // gives 152.4 by 304.8 mm.
      Assert.Contains( "STD kRectangle B=100 H=100 ", Section( S2L, "Decor:Trim" ) );
      Assert.Contains( "STD kRectangle B=152.4 H=304.8 ", Section( S2L, "Decor:Box" ) );
      // A required dimension that is missing makes the code fail as if there were none.
      Assert.Contains( "STD kRectangle B=100 H=100 ", Section( S2L, "RectBeam:NoHeight" ) );
      // Only NoHeight and Trim carry the unknown section type cause, not the guessed Box; sorting
      // makes the order of Errors irrelevant.
      Assert.Equal( new[] { "NoHeight", "Trim" }, Errors( Exp ).Where( e => (e.Key as ExportToLiraException)?.Cause == ExportToLiraException.Coz.kUnkSecType )
                                                        .SelectMany( e => e.Value ).Select( El => El.Name ).OrderBy( s => s ) );
    }
  }
}
