// Stands in for the Revit API (Autodesk.Revit.DB): the kinds of element the add-in reads. The
// host makes them with what it knows of each and puts them into a document with Document.Add.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
  public class ProjectInfo : Element
  {
    public ProjectInfo() : base( "Project Information" ) {}
  }

  public class Grid : Element
  {
    public Grid( string Name, Curve Crv ) : base( Name ) { Curve = Crv; }
    public Curve Curve { get; }
  }

  public class Family : Element
  {
    public Family( string Name ) : base( Name ) {}
  }

  public class FamilySymbol : Element
  {
    public FamilySymbol( Family Fam, string Name, BuiltInCategory Bic ) : base( Name, Bic ) { Family = Fam; }
    public Family Family { get; }
  }

  public class FamilyInstance : Element
  {
    public FamilyInstance( FamilySymbol Sym, BuiltInCategory Bic ) : base( Sym.Name, Bic ) { Symbol = Sym; }
    public FamilySymbol Symbol { get; }
    public bool FacingFlipped { get; set; }
  }

  public class Material : Element
  {
    public Material( string Name ) : base( Name ) {}
  }

  public class CompoundStructureLayer
  {
    /// <summary>
    /// Host side: a layer of the given width (feet).
    /// </summary>
    public CompoundStructureLayer( double Width )
    {
      this.Width = Width;
    }
    public double Width { get; }
  }

  public class CompoundStructure
  {
    readonly List<CompoundStructureLayer> m_Layers;
    public CompoundStructure( IList<CompoundStructureLayer> Layers ) { m_Layers = new List<CompoundStructureLayer>( Layers ); }
    public IList<CompoundStructureLayer> GetLayers() { return new List<CompoundStructureLayer>( m_Layers ); }
  }

  public class FloorType : Element
  {
    readonly CompoundStructure m_Struct;
    public FloorType( string Name, CompoundStructure Struct ) : base( Name ) { m_Struct = Struct; }
    public CompoundStructure GetCompoundStructure() { return m_Struct; }
  }

  public class Floor : Element
  {
    public Floor( FloorType Type ) : base( Type.Name ) { FloorType = Type; }
    public FloorType FloorType { get; }
  }

  public class WallType : Element
  {
    public WallType( string Name ) : base( Name ) {}
  }

  public class LoadCase : Element
  {
    public LoadCase( string Name ) : base( Name ) {}
  }
}
