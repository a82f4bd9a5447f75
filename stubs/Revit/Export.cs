// Stands in for the Revit API (Autodesk.Revit.DB): what the export to the analysis model reads
// beside the elements themselves: collecting the elements of a class or category (all of them, or
// those visible in a view), the active view and the elements it hides, the solids the host gives
// an element, the data type of a parameter's definition and the cross-section rotation of an
// analytical member. Lengths are in feet and angles in radians, as the host keeps them.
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
    GeometryObject[] m_Geom = new GeometryObject[0];

    public bool IsHidden( View V )
    {
      return V != null && V.m_Hidden.Contains( Id );
    }

    /// <summary>
    /// Host side: the geometry of the element (of a family type: the geometry of its instances
    /// before they are cut or joined).
    /// </summary>
    public void SetGeometry( params GeometryObject[] Objs )
    {
      m_Geom = Objs;
    }

    public GeometryElement get_Geometry( Options Opts )
    {
      return new GeometryElement( m_Geom );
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

    public IList<Element> ToElements()
    {
      return m_Els.ToList();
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
  /// A solid made by extruding a plane polygon along a direction; it keeps its corners.
  /// </summary>
  public class Solid : GeometryObject
  {
    readonly List<XYZ> m_Pts = new List<XYZ>();

    /// <summary>
    /// Host side: Profile is the polygon, Dir the extrusion (its length is the depth).
    /// </summary>
    public Solid( IList<XYZ> Profile, XYZ Dir )
    {
      double Ax = 0, Ay = 0, Az = 0;
      for( int i = 0; i < Profile.Count; i++ )
      {
        XYZ P = Profile[i], Q = Profile[(i + 1) % Profile.Count];
        Ax += P.Y * Q.Z - P.Z * Q.Y;
        Ay += P.Z * Q.X - P.X * Q.Z;
        Az += P.X * Q.Y - P.Y * Q.X;
        m_Pts.Add( P );
      }
      foreach( XYZ P in Profile ) m_Pts.Add( new XYZ( P.X + Dir.X, P.Y + Dir.Y, P.Z + Dir.Z ) );
      // Half the summed cross products is the polygon's area vector; its dot with Dir the volume.
      Volume = Math.Abs( Ax * Dir.X + Ay * Dir.Y + Az * Dir.Z ) / 2;
    }

    public double Volume { get; }
    public IList<XYZ> Vertices { get { return m_Pts.AsReadOnly(); } }
  }

  public static partial class SpecTypeId
  {
    public static ForgeTypeId Length { get; } = new ForgeTypeId( "spec:length" );
    public static ForgeTypeId Angle { get; } = new ForgeTypeId( "spec:angle" );
  }

  public abstract partial class Definition
  {
    public abstract ForgeTypeId GetDataType();
  }

  public partial class InternalDefinition
  {
    ForgeTypeId m_Spec;

    /// <summary>
    /// Host side: a family parameter of the given data type.
    /// </summary>
    public InternalDefinition( string Name, ForgeTypeId Spec ) : this( Name )
    {
      m_Spec = Spec;
    }

    /// <summary>
    /// A family's own parameter made without a data type is a length, the kind a family's
    /// dimensions are.
    /// </summary>
    public override ForgeTypeId GetDataType()
    {
      return m_Spec ?? SpecTypeId.Length;
    }
  }

  public partial class ExternalDefinition
  {
    public override ForgeTypeId GetDataType() { return m_Type; }
  }
}

namespace Autodesk.Revit.DB.Structure
{
  public partial class AnalyticalMember
  {
    /// <summary>
    /// The turn of the section about the member's axis, in radians.
    /// </summary>
    public double CrossSectionRotation { get; set; }
  }
}
