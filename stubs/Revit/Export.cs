// Stands in for the Revit API (Autodesk.Revit.DB): what the export to the analysis model reads
// beside the elements themselves: collecting the elements of a class or category (all of them, or
// those visible in a view), the active view and the elements it hides, and an element's geometry
// (the solids the host gives it: boxes along a line).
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
    /// Host side: the solids of the element's geometry (none unless the host gives it some).
    /// </summary>
    public List<Solid> Solids { get; } = new List<Solid>();

    public GeometryElement get_Geometry( Options Opts )
    {
      return new GeometryElement( Solids );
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
    readonly List<GeometryObject> m_Objs;

    internal GeometryElement( IEnumerable<GeometryObject> Objs ) { m_Objs = new List<GeometryObject>( Objs ); }

    public IEnumerator<GeometryObject> GetEnumerator() { return m_Objs.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }

  /// <summary>
  /// A solid of an element's geometry, in feet. The host gives a box along a line, its middle on
  /// the line: a width across it, level (along x for an upright line), and a height across both.
  /// </summary>
  public class Solid : GeometryObject
  {
    public Solid( Line Ln, double fWidth, double fHeight )
    {
      XYZ P = Ln.GetEndPoint( 0 ), Q = Ln.GetEndPoint( 1 );
      double dx = Q.X - P.X, dy = Q.Y - P.Y, dz = Q.Z - P.Z, fLen = Math.Sqrt( dx*dx + dy*dy + dz*dz ), fLevel = Math.Sqrt( dx*dx + dy*dy );
      // The width's direction w and the height's, w x the line's direction.
      double wx = fLevel > 1e-9 * fLen ? dy / fLevel : 1, wy = fLevel > 1e-9 * fLen ? -dx / fLevel : 0;
      double hx = wy * dz / fLen, hy = -wx * dz / fLen, hz = (wx * dy - wy * dx) / fLen;
      List<XYZ> Corners = new List<XYZ>();
      for( int i = 0; i < 8; i++ )
      {
        double s = i & 1, w = ((i >> 1) & 1) - 0.5, h = (i >> 2) - 0.5;
        Corners.Add( new XYZ( P.X + s*dx + w*fWidth*wx + h*fHeight*hx, P.Y + s*dy + w*fWidth*wy + h*fHeight*hy, P.Z + s*dz + h*fHeight*hz ) );
      }
      for( int i = 0; i < 8; i++ )
      {
        for( int iBit = 1; iBit < 8; iBit <<= 1 )
        {
          if( (i & iBit) == 0 ) Edges.Add( new Edge( Line.CreateBound( Corners[i], Corners[i | iBit] ) ) );
        }
      }
      Volume = fLen * fWidth * fHeight;
    }

    public double Volume { get; }
    public IList<Edge> Edges { get; } = new List<Edge>();
  }

  public class Edge
  {
    readonly Curve m_Crv;
    internal Edge( Curve Crv ) { m_Crv = Crv; }
    public IList<XYZ> Tessellate() { return m_Crv.Tessellate(); }
  }
}
