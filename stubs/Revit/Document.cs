// Stands in for the Revit API (Autodesk.Revit.DB): the in-memory document with its elements,
// project information, categories, parameter bindings and transactions. The host puts elements
// in with Add; every change an add-in makes must happen inside an open transaction.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
  public partial class Document
  {
    readonly Dictionary<ElementId,Element> m_Els = new Dictionary<ElementId,Element>();
    int m_iNextId = 1000;
    internal Transaction m_OpenTr;

    public Document( string Title )
    {
      this.Title = Title;
      Settings = new Settings();
      ParameterBindings = new BindingMap( this );
      ProjectInformation = Add( new ProjectInfo() );
    }

    public string Title { get; }
    public ProjectInfo ProjectInformation { get; }
    public BindingMap ParameterBindings { get; }
    public Settings Settings { get; }

    /// <summary>
    /// Host side: puts an element into the document and gives it the next id.
    /// </summary>
    public T Add<T>( T El ) where T : Element
    {
      El.Id = new ElementId( m_iNextId++ );
      El.Document = this;
      m_Els[El.Id] = El;
      return El;
    }

    public Element GetElement( ElementId Id )
    {
      Element El;
      return Id != null && m_Els.TryGetValue( Id, out El ) ? El : null;
    }

    internal void CheckModifiable()
    {
      if( m_OpenTr == null )
      {
        throw new Autodesk.Revit.Exceptions.InvalidOperationException( "The document is changed outside a transaction." );
      }
    }
  }

  public enum TransactionStatus { Uninitialized, Started, Committed }

  public class Transaction
  {
    readonly Document m_Doc;
    TransactionStatus m_Status = TransactionStatus.Uninitialized;

    /// <summary>
    /// The host keeps no undo list, so the name is not kept.
    /// </summary>
    public Transaction( Document Doc, string Name )
    {
      m_Doc = Doc;
    }

    public TransactionStatus Start()
    {
      if( m_Doc.m_OpenTr != null )
      {
        throw new Autodesk.Revit.Exceptions.InvalidOperationException( "A transaction is already open." );
      }
      m_Doc.m_OpenTr = this;
      return m_Status = TransactionStatus.Started;
    }

    public TransactionStatus Commit()
    {
      if( m_Status != TransactionStatus.Started )
      {
        throw new Autodesk.Revit.Exceptions.InvalidOperationException( "The transaction is not started." );
      }
      m_Doc.m_OpenTr = null;
      return m_Status = TransactionStatus.Committed;
    }
  }

  public class ElementId : IEquatable<ElementId>
  {
    public ElementId( int Id ) { IntegerValue = Id; }

    public int IntegerValue { get; }

    public bool Equals( ElementId Other ) { return Other != null && Other.IntegerValue == IntegerValue; }
    public override bool Equals( object Obj ) { return Equals( Obj as ElementId ); }
    public override int GetHashCode() { return IntegerValue; }
    public override string ToString() { return IntegerValue.ToString(); }
  }

  /// <summary>
  /// Only a type as the add-in uses it: the selection handed to an external command.
  /// </summary>
  public class ElementSet {}

  public enum BuiltInCategory
  {
    INVALID = -1,
    OST_StructuralFraming = -2001320,
    OST_StructuralColumns = -2001330,
    OST_AnalyticalMember = -2009600,
    OST_AnalyticalPanel = -2009601,
  }

  public class Category
  {
    internal Category( BuiltInCategory Bic )
    {
      Id = new ElementId( (int)Bic );
      Name = Bic.ToString();
    }
    public ElementId Id { get; }
    public string Name { get; }
  }

  public class Settings
  {
    public Categories Categories { get; } = new Categories();
  }

  public class Categories
  {
    readonly Dictionary<BuiltInCategory,Category> m_Cats = new Dictionary<BuiltInCategory,Category>();

    public Category get_Item( BuiltInCategory Bic )
    {
      if( Bic == BuiltInCategory.INVALID ) return null;
      Category Cat;
      if( !m_Cats.TryGetValue( Bic, out Cat ) )
      {
        m_Cats[Bic] = Cat = new Category( Bic );
      }
      return Cat;
    }
  }

  public class CategorySet
  {
    readonly List<Category> m_Cats = new List<Category>();

    public bool Insert( Category Cat )
    {
      if( Cat == null || Contains( Cat ) ) return false;
      m_Cats.Add( Cat );
      return true;
    }

    public bool Contains( Category Cat )
    {
      return Cat != null && m_Cats.Exists( c => c.Id.Equals( Cat.Id ) );
    }
  }
}
