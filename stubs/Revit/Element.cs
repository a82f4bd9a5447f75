// Stands in for the Revit API (Autodesk.Revit.DB): elements and their parameters. An element
// holds the parameters the host gives it, plus one parameter for each shared parameter bound to
// its category in the document, made when first asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
  public partial class Element
  {
    readonly List<Parameter> m_Pars = new List<Parameter>();
    readonly Dictionary<Guid,Entity> m_Entities = new Dictionary<Guid,Entity>();
    readonly BuiltInCategory m_Bic;

    public Element( string Name, BuiltInCategory Bic = BuiltInCategory.INVALID )
    {
      this.Name = Name;
      m_Bic = Bic;
    }

    public Document Document { get; internal set; }
    public ElementId Id { get; internal set; }
    public string Name { get; }

    public Category Category
    {
      get { return Document == null ? null : Document.Settings.Categories.get_Item( m_Bic ); }
    }

    /// <summary>
    /// Host side: gives the element a parameter.
    /// </summary>
    public Parameter AddParameter( Parameter Par )
    {
      Par.m_Owner = this;
      m_Pars.Add( Par );
      return Par;
    }

    public ParameterMap ParametersMap
    {
      get
      {
        AddBoundParameters();
        return new ParameterMap( m_Pars );
      }
    }

    public Parameter get_Parameter( Guid Id )
    {
      AddBoundParameters();
      return m_Pars.Find( p => p.Definition is ExternalDefinition && ((ExternalDefinition)p.Definition).GUID == Id );
    }

    public Parameter get_Parameter( BuiltInParameter Bip )
    {
      return m_Pars.Find( p => p.Definition is InternalDefinition && ((InternalDefinition)p.Definition).BuiltInParameter == Bip );
    }

    public Entity GetEntity( Schema Sch )
    {
      Entity Ent;
      return Sch != null && m_Entities.TryGetValue( Sch.GUID, out Ent ) ? new Entity( Ent ) : new Entity();
    }

    public void SetEntity( Entity Ent )
    {
      if( Ent == null || !Ent.IsValid() ) throw new ArgumentException( "The entity is not valid." );
      Document.CheckModifiable();
      m_Entities[Ent.Schema.GUID] = new Entity( Ent );
    }

    void AddBoundParameters()
    {
      Category Cat = Category;
      if( Cat == null ) return;
      foreach( KeyValuePair<Definition,Binding> B in Document.ParameterBindings.m_Map )
      {
        ExternalDefinition Def = B.Key as ExternalDefinition;
        InstanceBinding Ib = B.Value as InstanceBinding;
        if( Def != null && Ib != null && Ib.Categories.Contains( Cat ) &&
            !m_Pars.Exists( p => p.Definition == Def ) )
        {
          AddParameter( new Parameter( Def, Def.StorageType, null ) );
        }
      }
    }
  }

  public enum StorageType { Integer, Double, String, ElementId }

  public enum BuiltInParameter { INVALID = -1 }

  public class Parameter
  {
    internal Element m_Owner;
    object m_Value;

    /// <summary>
    /// Host side: a parameter of the given storage with a first value (null for none).
    /// </summary>
    public Parameter( Definition Def, StorageType Storage, object Value )
    {
      Definition = Def;
      StorageType = Storage;
      m_Value = Value;
    }

    public Definition Definition { get; }
    public StorageType StorageType { get; }
    public bool HasValue { get { return m_Value != null; } }

    public double AsDouble() { return m_Value is double ? (double)m_Value : 0; }
    public int AsInteger() { return m_Value is int ? (int)m_Value : 0; }
    public string AsString() { return StorageType == StorageType.String ? (string)m_Value : null; }

    public bool Set( string Val ) { return SetValue( StorageType.String, Val ); }
    public bool Set( double Val ) { return SetValue( StorageType.Double, Val ); }
    public bool Set( int Val ) { return SetValue( StorageType.Integer, Val ); }
    public bool Set( ElementId Val ) { return SetValue( StorageType.ElementId, Val ); }

    bool SetValue( StorageType Storage, object Val )
    {
      if( m_Owner != null && m_Owner.Document != null ) m_Owner.Document.CheckModifiable();
      if( Storage != StorageType ) return false;
      m_Value = Val;
      return true;
    }
  }

  public class ParameterMap : IEnumerable
  {
    readonly List<Parameter> m_Pars;

    internal ParameterMap( List<Parameter> Pars ) { m_Pars = new List<Parameter>( Pars ); }

    public bool Contains( string Name ) { return m_Pars.Exists( p => p.Definition.Name == Name ); }

    public Parameter this[string Name]
    {
      get { return m_Pars.Find( p => p.Definition.Name == Name ); }
    }

    public IEnumerator GetEnumerator() { return m_Pars.GetEnumerator(); }
  }

  public abstract class Definition
  {
    protected Definition( string Name ) { this.Name = Name; }
    public string Name { get; }
    public abstract ForgeTypeId GetDataType();
  }

  /// <summary>
  /// A parameter definition of the host or of a family: by name, or a built-in one by its id; of
  /// the kind the host gives it (a length, the kind a family's dimensions are, unless it says).
  /// </summary>
  public class InternalDefinition : Definition
  {
    readonly ForgeTypeId m_Type;

    public InternalDefinition( string Name, BuiltInParameter Bip = BuiltInParameter.INVALID, ForgeTypeId Type = null ) : base( Name )
    {
      BuiltInParameter = Bip;
      m_Type = Type ?? SpecTypeId.Length;
    }
    public BuiltInParameter BuiltInParameter { get; }

    public override ForgeTypeId GetDataType()
    {
      return m_Type;
    }
  }
}
