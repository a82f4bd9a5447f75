// Stands in for the Revit API (Autodesk.Revit.DB): shared-parameter definitions (file, groups,
// definitions) and the document's bindings of definitions to categories.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
  public class ExternalDefinition : Definition
  {
    internal ExternalDefinition( ExternalDefinitionCreationOptions Opts ) : base( Opts.Name )
    {
      GUID = Opts.GUID == Guid.Empty ? Guid.NewGuid() : Opts.GUID;
      Description = Opts.Description;
      m_Type = Opts.Type;
    }

    readonly ForgeTypeId m_Type;

    public Guid GUID { get; }
    public string Description { get; }

    public override ForgeTypeId GetDataType() { return m_Type; }

    internal StorageType StorageType
    {
      get
      {
        // Every type other than text, yes/no and integer gives Double here, unlike Revit, where a
        // URL parameter holds a String and a material parameter holds an ElementId.
        if( m_Type.Equals( SpecTypeId.String.Text ) ) return StorageType.String;
        if( m_Type.Equals( SpecTypeId.Boolean.YesNo ) || m_Type.Equals( SpecTypeId.Int.Integer ) ) return StorageType.Integer;
        return StorageType.Double;
      }
    }
  }

  public class ExternalDefinitionCreationOptions
  {
    public ExternalDefinitionCreationOptions( string Name, ForgeTypeId Type )
    {
      this.Name = Name;
      this.Type = Type;
    }
    public string Name { get; }
    public ForgeTypeId Type { get; }
    public Guid GUID { get; set; }
    public string Description { get; set; } = "";
  }

  public class DefinitionFile
  {
    internal DefinitionFile() {}
    public DefinitionGroups Groups { get; } = new DefinitionGroups();
  }

  public class DefinitionGroups
  {
    readonly List<DefinitionGroup> m_Groups = new List<DefinitionGroup>();

    public DefinitionGroup get_Item( string Name ) { return m_Groups.Find( g => g.Name == Name ); }

    public DefinitionGroup Create( string Name )
    {
      if( get_Item( Name ) != null ) throw new ArgumentException( "The group exists: " + Name );
      DefinitionGroup G = new DefinitionGroup( Name );
      m_Groups.Add( G );
      return G;
    }
  }

  public class DefinitionGroup
  {
    internal DefinitionGroup( string Name ) { this.Name = Name; }
    public string Name { get; }
    public Definitions Definitions { get; } = new Definitions();
  }

  public class Definitions : IEnumerable<Definition>
  {
    readonly List<Definition> m_Defs = new List<Definition>();

    public Definition Create( ExternalDefinitionCreationOptions Opts )
    {
      ExternalDefinition Def = new ExternalDefinition( Opts );
      foreach( Definition D in m_Defs )
      {
        if( D.Name == Def.Name || ((ExternalDefinition)D).GUID == Def.GUID )
        {
          throw new ArgumentException( "The definition exists: " + Def.Name );
        }
      }
      m_Defs.Add( Def );
      return Def;
    }

    public IEnumerator<Definition> GetEnumerator() { return m_Defs.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }

  public abstract class Binding {}

  public abstract class ElementBinding : Binding
  {
    protected ElementBinding( CategorySet Cats ) { Categories = Cats ?? new CategorySet(); }
    public CategorySet Categories { get; set; }
  }

  public class InstanceBinding : ElementBinding
  {
    public InstanceBinding( CategorySet Cats ) : base( Cats ) {}
  }

  /// <summary>
  /// The document's bindings; a bound shared parameter appears on every element of the bound
  /// categories. Changing the bindings needs an open transaction. The host shows no parameter
  /// groups, so the group is not kept.
  /// </summary>
  public class BindingMap
  {
    readonly Document m_Doc;
    internal readonly Dictionary<Definition,Binding> m_Map = new Dictionary<Definition,Binding>();

    internal BindingMap( Document Doc ) { m_Doc = Doc; }

    public Binding get_Item( Definition Def )
    {
      Binding B;
      return Def != null && m_Map.TryGetValue( Def, out B ) ? B : null;
    }

    public bool Insert( Definition Def, Binding B, ForgeTypeId Group )
    {
      m_Doc.CheckModifiable();
      if( Def == null || B == null || m_Map.ContainsKey( Def ) ) return false;
      m_Map[Def] = B;
      return true;
    }

    public bool ReInsert( Definition Def, Binding B, ForgeTypeId Group )
    {
      m_Doc.CheckModifiable();
      if( Def == null || B == null ) return false;
      m_Map[Def] = B;
      return true;
    }
  }
}
