// Stands in for the Revit API (Autodesk.Revit.DB): what the export to the analysis model reads
// beside the elements themselves: collecting the elements of a class or category (all of them, or
// those visible in a view), the active view and the elements it hides, and an element's geometry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public partial class Document
  {
    /// <summary>
    /// The view the user works in; the host sets it (null when it shows none).
    /// </summary>
    public View ActiveView { get; set; }

    internal IEnumerable<Element> AllElements()
    {
      return m_Els.Values.OrderBy( e => e.Id.IntegerValue );
    }
  }

  /// <summary>
  /// A view: it shows every element of its document except those hidden in it.
  /// </summary>
  public class View : Element
  {
    internal readonly HashSet<ElementId> m_Hidden = new HashSet<ElementId>();

    public View( string Name ) : base( Name ) {}

    /// <summary>
    /// Host side: hides the elements in this view.
    /// </summary>
    public void HideElements( ICollection<ElementId> Ids )
    {
      foreach( ElementId Id in Ids ) m_Hidden.Add( Id );
    }
  }

  public partial class Element
  {
    public bool IsHidden( View V )
    {
      return V != null && V.m_Hidden.Contains( Id );
    }

    /// <summary>
    /// The host keeps no solids of its elements, so the geometry is empty.
    /// </summary>
    public GeometryElement get_Geometry( Options Opts )
    {
      return new GeometryElement();
    }
  }

  /// <summary>
  /// The elements of a document, or those visible in one of its views, narrowed by the filters
  /// applied; in the order they were put into the document.
  /// </summary>
  public class FilteredElementCollector : IEnumerable<Element>
  {
    IEnumerable<Element> m_Els;

    public FilteredElementCollector( Document Doc )
    {
      m_Els = Doc.AllElements();
    }

    public FilteredElementCollector( Document Doc, ElementId ViewId )
    {
      View V = Doc.GetElement( ViewId ) as View;
      if( V == null ) throw new ArgumentException( "The id is not of a view of the document.", "ViewId" );
      m_Els = Doc.AllElements().Where( e => !(e is View) && !e.IsHidden( V ) );
    }

    public FilteredElementCollector OfClass( Type T )
    {
      m_Els = m_Els.Where( e => T.IsInstanceOfType( e ) );
      return this;
    }

    public FilteredElementCollector OfCategory( BuiltInCategory Bic )
    {
      m_Els = m_Els.Where( e => e.Category != null && e.Category.Id.IntegerValue == (int)Bic );
      return this;
    }

    public IEnumerator<Element> GetEnumerator() { return m_Els.ToList().GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }

  public class Options {}

  public abstract class GeometryObject {}

  public class GeometryElement : IEnumerable<GeometryObject>
  {
    readonly List<GeometryObject> m_Objs = new List<GeometryObject>();

    internal GeometryElement() {}

    public IEnumerator<GeometryObject> GetEnumerator() { return m_Objs.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }

  /// <summary>
  /// A solid of an element's geometry; the host gives none.
  /// </summary>
  public class Solid : GeometryObject
  {
    public double Volume { get; }
  }
}
