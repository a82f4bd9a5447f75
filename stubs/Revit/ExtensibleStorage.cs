// Stands in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage): schemas registered for the
// session by GUID, and entities of typed field values that elements keep for an add-in.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
  public enum AccessLevel { Public }

  public class Field
  {
    internal Field( Schema Owner, string Name, Type ValueType )
    {
      this.Owner = Owner;
      FieldName = Name;
      this.ValueType = ValueType;
    }
    internal Schema Owner { get; }
    public string FieldName { get; }
    public Type ValueType { get; }
  }

  public class FieldBuilder
  {
    internal FieldBuilder( string Name, Type ValueType )
    {
      this.Name = Name;
      this.ValueType = ValueType;
    }
    internal string Name { get; }
    internal Type ValueType { get; }

    /// <summary>
    /// The stored values carry no units, so the data type is not kept.
    /// </summary>
    public FieldBuilder SetSpec( ForgeTypeId Spec )
    {
      return this;
    }
  }

  public class SchemaBuilder
  {
    readonly Guid m_Guid;
    readonly List<FieldBuilder> m_Fields = new List<FieldBuilder>();

    public SchemaBuilder( Guid Id ) { m_Guid = Id; }

    /// <summary>
    /// Every add-in may read and write every schema here and schemas are found by GUID, so the
    /// levels and the name are not kept.
    /// </summary>
    public SchemaBuilder SetReadAccessLevel( AccessLevel Lvl ) { return this; }
    public SchemaBuilder SetWriteAccessLevel( AccessLevel Lvl ) { return this; }
    public SchemaBuilder SetSchemaName( string Name ) { return this; }

    public FieldBuilder AddSimpleField( string Name, Type ValueType )
    {
      if( m_Fields.Exists( f => f.Name == Name ) ) throw new ArgumentException( "The field exists: " + Name );
      FieldBuilder F = new FieldBuilder( Name, ValueType );
      m_Fields.Add( F );
      return F;
    }

    public Schema Finish()
    {
      if( Schema.Lookup( m_Guid ) != null ) throw new InvalidOperationException( "The schema exists." );
      Schema S = new Schema( m_Guid );
      foreach( FieldBuilder F in m_Fields )
      {
        S.m_Fields[F.Name] = new Field( S, F.Name, F.ValueType );
      }
      Schema.s_Schemas[m_Guid] = S;
      return S;
    }
  }

  public class Schema
  {
    internal static readonly Dictionary<Guid,Schema> s_Schemas = new Dictionary<Guid,Schema>();
    internal readonly Dictionary<string,Field> m_Fields = new Dictionary<string,Field>();

    internal Schema( Guid Id ) { GUID = Id; }

    public Guid GUID { get; }

    public static Schema Lookup( Guid Id )
    {
      Schema S;
      return s_Schemas.TryGetValue( Id, out S ) ? S : null;
    }

    public Field GetField( string Name )
    {
      Field F;
      return m_Fields.TryGetValue( Name, out F ) ? F : null;
    }
  }

  public class Entity
  {
    readonly Dictionary<string,object> m_Vals = new Dictionary<string,object>();

    /// <summary>
    /// An invalid entity, as an element gives when it holds none of the schema.
    /// </summary>
    public Entity() {}

    public Entity( Schema Sch )
    {
      if( Sch == null ) throw new ArgumentNullException( nameof(Sch) );
      Schema = Sch;
    }

    internal Entity( Entity Src )
    {
      Schema = Src.Schema;
      m_Vals = new Dictionary<string,object>( Src.m_Vals );
    }

    public Schema Schema { get; }

    public bool IsValid() { return Schema != null; }

    public T Get<T>( Field F )
    {
      Check<T>( F );
      object V;
      return m_Vals.TryGetValue( F.FieldName, out V ) ? (T)V : default(T);
    }

    public T Get<T>( Field F, ForgeTypeId Unit ) { return Get<T>( F ); }

    public void Set<T>( Field F, T Val )
    {
      Check<T>( F );
      m_Vals[F.FieldName] = Val;
    }

    public void Set<T>( Field F, T Val, ForgeTypeId Unit ) { Set<T>( F, Val ); }

    void Check<T>( Field F )
    {
      if( !IsValid() ) throw new InvalidOperationException( "The entity is not valid." );
      if( F == null ) throw new ArgumentNullException( "Field" );
      if( F.Owner != Schema ) throw new ArgumentException( "The field is not of this schema: " + F.FieldName );
      if( F.ValueType != typeof(T) ) throw new ArgumentException( "The field holds " + F.ValueType.Name + ": " + F.FieldName );
    }
  }
}
