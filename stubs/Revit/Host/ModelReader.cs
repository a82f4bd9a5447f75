// Plays the host's part (stand-in for Revit): reads a model from a plain text file, one element a
// line, and builds the stand-in document from it. Lengths are in feet, as the host keeps them;
// '#' starts a comment. Names hold no spaces.
//   grid <Name> x1 y1 z1 x2 y2 z2
//   material <Name> [Param=Value ...]                      (numbers, e.g. E=3000000 nu=0.2 rho=2.5)
//   symbol beam|column <Family>:<Type> [Param[:Kind]=Value ...]  (a number is a double, other text a string;
//                                  Kind length (feet, the default), angle (radians) or number)
//   beam|column <Family>:<Type> x1 y1 z1 x2 y2 z2 [<Material>] [rot=<radians>] [flip] [release=<End>,...] [box=<w>x<h>] [hidden]
//                                  (End: DX1 DY1 DZ1 RX1 RY1 RZ1 of the start, DX2 ... RZ2 of the end)
//   floor <Type> thk=<t> material=<Material> x y z x y z x y z ...
//   panel <Name> thk=<t> material=<Material> x y z x y z x y z ...
//   select <Id> [<Id> ...]      (the user's selection: ids in the order elements are added, from 1001)
// A beam or column is a family instance with its analytical member; a floor gets its analytical
// panel with the same contour; a panel stands alone. A material with analysis data (parameters)
// also goes into the modeller's material set. A box=<w>x<h> word of a symbol gives each of its
// beams or columns that solid, one of a beam or column its own; hidden hides the beam or column
// in the active view, which the document then has.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace RevitHost
{
  public static class ModelReader
  {
    /// <summary>
    /// The document of the model file; its title is the file name with ".rvt", as a saved project.
    /// </summary>
    public static Document Read( string strFile, ICollection<ElementId> Selected = null )
    {
      return Read( Path.GetFileNameWithoutExtension( strFile ) + ".rvt", File.ReadAllLines( strFile ), Selected );
    }

    public static Document Read( string strTitle, IEnumerable<string> Lines, ICollection<ElementId> Selected = null )
    {
      Document Doc = new Document( strTitle );
      Dictionary<string,Element> Named = new Dictionary<string,Element>();
      Dictionary<string,string> Boxes = new Dictionary<string,string>();
      List<ElementId> Hidden = new List<ElementId>();
      int iLine = 0;
      foreach( string strRaw in Lines )
      {
        iLine++;
        int iHash = strRaw.IndexOf( '#' );
        string[] W = (iHash >= 0 ? strRaw.Substring( 0, iHash ) : strRaw).Split( new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
        if( W.Length == 0 ) continue;
        try
        {
          switch( W[0] )
          {
            case "grid":
              Doc.Add( new Grid( W[1], Line.CreateBound( Pt( W, 2 ), Pt( W, 5 ) ) ) );
              break;
            case "material":
              AddParams( Named[W[1]] = Doc.Add( new Material( W[1] ) ), W, 2 );
              Sapfir.SapfirApplication.Materials.Add( W[1], W.Length > 2 );
              break;
            case "symbol":
              AddSymbol( Doc, Named, Boxes, W );
              break;
            case "beam":
            case "column":
              AddMember( Doc, Named, Boxes, Hidden, W );
              break;
            case "floor":
            case "panel":
              AddPlate( Doc, Named, W );
              break;
            case "select":
              for( int i = 1; i < W.Length; i++ )
              {
                ElementId Id = new ElementId( (int)Num( W[i] ) );
                if( Doc.GetElement( Id ) == null ) throw new FormatException( "no element " + W[i] );
                Selected?.Add( Id );
              }
              break;
            default:
              throw new FormatException( "unknown element " + W[0] );
          }
        }
        catch( Exception e ) when( e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException || e is InvalidCastException )
        {
          throw new FormatException( "Line " + iLine + ": " + e.Message, e );
        }
      }
      if( Hidden.Count > 0 ) (Doc.ActiveView = Doc.Add( new View( "Level 1" ) )).HideElements( Hidden );
      return Doc;
    }

    static void AddSymbol( Document Doc, Dictionary<string,Element> Named, Dictionary<string,string> Boxes, string[] W )
    {
      string[] FamType = W[2].Split( ':' );
      Family Fam = Named.ContainsKey( FamType[0] ) ? (Family)Named[FamType[0]] : Doc.Add( new Family( FamType[0] ) );
      Named[FamType[0]] = Fam;
      FamilySymbol Sym = Doc.Add( new FamilySymbol( Fam, FamType[1], Category( W[1] ) ) );
      int iBox = Array.FindIndex( W, w => w.StartsWith( "box=" ) );
      if( iBox >= 0 ) Boxes[W[2]] = W[iBox].Substring( 4 );
      AddParams( Sym, W.Where( ( w, i ) => i != iBox ).ToArray(), 3 );
      Named[W[2]] = Sym;
    }

    static void AddMember( Document Doc, Dictionary<string,Element> Named, Dictionary<string,string> Boxes, List<ElementId> Hidden, string[] W )
    {
      FamilySymbol Sym = (FamilySymbol)Named[W[1]];
      FamilyInstance Inst = Doc.Add( new FamilyInstance( Sym, Category( W[0] ) ) );
      Line Ln = Line.CreateBound( Pt( W, 2 ), Pt( W, 5 ) );
      AnalyticalMember Am = Doc.Add( new AnalyticalMember( Sym.Name, Ln ) );
      Am.SectionTypeId = Sym.Id;
      string strBox, strReleased = "";
      Boxes.TryGetValue( W[1], out strBox );
      for( int i = 8; i < W.Length; i++ )
      {
        string[] NmVal = W[i].Split( new[] { '=' }, 2 );
        switch( NmVal.Length == 1 ? W[i] : NmVal[0] + "=" )
        {
          case "rot=": Am.CrossSectionRotation = Num( NmVal[1] ); break;
          case "flip": Inst.FacingFlipped = true; break;
          case "release=": strReleased = NmVal[1]; break;
          case "box=": strBox = NmVal[1]; break;
          case "hidden": Hidden.Add( Inst.Id ); break;
          default:
            if( i > 8 || NmVal.Length > 1 ) throw new FormatException( "unknown word " + W[i] );
            Am.MaterialId = Named[W[i]].Id;
            break;
        }
      }
      if( strBox != null )
      {
        string[] WH = strBox.Split( 'x' );
        if( WH.Length != 2 ) throw new FormatException( "box=<width>x<height> expected: " + strBox );
        Inst.Solids.Add( new Solid( Ln, Num( WH[0] ), Num( WH[1] ) ) );
      }
      // The end releases of both ends (built-in parameters, 0 = fixed, 1 = released).
      string[] Ends = { "DX1", "DY1", "DZ1", "RX1", "RY1", "RZ1", "DX2", "DY2", "DZ2", "RX2", "RY2", "RZ2" };
      List<string> Released = strReleased.Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).ToList();
      for( int iBip = -1001517; iBip >= -1001528; iBip-- )
      {
        Am.AddParameter( new Parameter( new InternalDefinition( "Release" + iBip, (BuiltInParameter)iBip ), StorageType.Integer,
                                        Released.Remove( Ends[-1001517 - iBip] ) ? 1 : 0 ) );
      }
      if( Released.Count > 0 ) throw new FormatException( "unknown release " + Released[0] );
      AnalyticalToPhysicalAssociationManager.GetAnalyticalToPhysicalAssociationManager( Doc ).AddAssociation( Am.Id, Inst.Id );
    }

    static void AddPlate( Document Doc, Dictionary<string,Element> Named, string[] W )
    {
      double fThk = Num( Value( W[2], "thk" ) );
      Material Mat = (Material)Named[Value( W[3], "material" )];
      List<Curve> Crvs = new List<Curve>();
      int nPts = (W.Length - 4) / 3;
      if( nPts < 3 || (W.Length - 4) % 3 != 0 ) throw new FormatException( "a contour needs 3 or more points" );
      for( int i = 0; i < nPts; i++ )
      {
        Crvs.Add( Line.CreateBound( Pt( W, 4 + 3*i ), Pt( W, 4 + 3*((i+1) % nPts) ) ) );
      }
      AnalyticalPanel Ap = Doc.Add( new AnalyticalPanel( W[1] ) );
      Ap.Thickness = fThk;
      Ap.MaterialId = Mat.Id;
      Ap.SetOuterContour( CurveLoop.Create( Crvs ) );
      if( W[0] == "floor" )
      {
        Element Typ;
        if( !Named.TryGetValue( W[1], out Typ ) )
        {
          Named[W[1]] = Typ = Doc.Add( new FloorType( W[1], new CompoundStructure( new[] { new CompoundStructureLayer( fThk ) } ) ) );
        }
        Floor Flr = Doc.Add( new Floor( (FloorType)Typ ) );
        AnalyticalToPhysicalAssociationManager.GetAnalyticalToPhysicalAssociationManager( Doc ).AddAssociation( Ap.Id, Flr.Id );
      }
    }

    static void AddParams( Element El, string[] W, int iFrom )
    {
      for( int i = iFrom; i < W.Length; i++ )
      {
        string[] NmVal = W[i].Split( new[] { '=' }, 2 );
        if( NmVal.Length != 2 ) throw new FormatException( "Param=Value expected: " + W[i] );
        string[] NmKind = NmVal[0].Split( ':' );
        double f;
        bool bNum = double.TryParse( NmVal[1], NumberStyles.Float, CultureInfo.InvariantCulture, out f );
        El.AddParameter( new Parameter( new InternalDefinition( NmKind[0], BuiltInParameter.INVALID, Kind( NmKind ) ),
                                        bNum ? StorageType.Double : StorageType.String, bNum ? (object)f : NmVal[1] ) );
      }
    }

    /// <summary>
    /// The kind after the name's ':' (length, angle or number); a length when none is given.
    /// </summary>
    static ForgeTypeId Kind( string[] NmKind )
    {
      switch( NmKind.Length == 1 ? "length" : NmKind[1] )
      {
        case "length": return SpecTypeId.Length;
        case "angle": return SpecTypeId.Angle;
        case "number": return SpecTypeId.Number;
        default: throw new FormatException( "length, angle or number expected: " + NmKind[1] );
      }
    }

    static BuiltInCategory Category( string strKind )
    {
      switch( strKind )
      {
        case "beam": return BuiltInCategory.OST_StructuralFraming;
        case "column": return BuiltInCategory.OST_StructuralColumns;
        default: throw new FormatException( "beam or column expected: " + strKind );
      }
    }

    static string Value( string strWord, string strName )
    {
      if( !strWord.StartsWith( strName + "=" ) ) throw new FormatException( strName + "= expected: " + strWord );
      return strWord.Substring( strName.Length + 1 );
    }

    static double Num( string Str )
    {
      return double.Parse( Str, NumberStyles.Float, CultureInfo.InvariantCulture );
    }

    static XYZ Pt( string[] W, int i )
    {
      return new XYZ( Num( W[i] ), Num( W[i+1] ), Num( W[i+2] ) );
    }
  }
}
