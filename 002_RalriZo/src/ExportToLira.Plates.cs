using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace RalriZo
{
public partial class ExportToLira
{
  /// <summary>
  /// Plates of the floors, then of the analytical panels not yet exported with their floor; an
  /// element that fails is listed in m_Errors and the export goes on.
  /// </summary>
  void CreatePlates( Document Doc, bool bOnlyVisible )
  {
    foreach( Floor Flr in Collector( Doc, bOnlyVisible ).OfClass( typeof(Floor) ).Cast<Floor>() )
    {
      TryCreate( Flr, () => CreateKmPlateF( Flr ) );
    }
    foreach( AnalyticalPanel AnMdl in Collector( Doc, bOnlyVisible ).OfClass( typeof(AnalyticalPanel) ).Cast<AnalyticalPanel>() )
    {
      // With bOnlyVisible, the panel of a hidden wall or floor stays out too.
      Element Phys = GetAssociated( AnMdl );
      if( bOnlyVisible && Phys != null && Phys.IsHidden( Doc.ActiveView ) ) continue;
      TryCreate( AnMdl, () => CreateKmPlateAP( AnMdl ) );
    }
  }
  
  /// <summary>
  /// The analytical element of a physical one (a beam, a column, a floor); an analytical element
  /// is its own model. Null when the element has none.
  /// </summary>
  internal static AnalyticalElement GetAnalyticalModel( Element El )
  {
    if( El == null || El is AnalyticalElement ) return El as AnalyticalElement;
    return GetAssociated( El ) as AnalyticalElement;
  }
  
  /// <summary>
  /// The physical element of an analytical one, or the analytical element of a physical one;
  /// null when it has none.
  /// </summary>
  static Element GetAssociated( Element El )
  {
    ElementId Id = AnalyticalToPhysicalAssociationManager.GetAnalyticalToPhysicalAssociationManager( El.Document ).GetAssociatedElementId( El.Id );
    return El.Document.GetElement( Id );
  }
  
  IList<Curve> GetCurves( AnalyticalPanel AnMdl )
  {
    return new List<Curve>( AnMdl.GetOuterContour() );
  }
  
  AnalyticalPanel GetAnalyticalModelFloor( Floor Flr )
  {
    return GetAnalyticalModel( Flr ) as AnalyticalPanel;
  }
  
  IList<Curve> GetCurvesFloor( AnalyticalPanel AnMdl )
  {
    return GetCurves( AnMdl );
  }
  
  /// <summary>
  /// A plate section of the key's material and thickness (feet, given in mm to KM), put into the
  /// model; the caller caches it by the key.
  /// </summary>
  KmPlateSection FindPlateSectionAP( Tuple<Material,double> Key, AnalyticalPanel AnMdl )
  {
    return NewPlateSection( Key.Item1 == null ? "" : Key.Item1.Name, Key.Item2 );
  }
  
  /// <summary>
  /// A plate section as thick as all the layers of the floor type together, named after the type.
  /// </summary>
  KmPlateSection FindPlateSection( FloorType FlrTyp, IList<CompoundStructureLayer> Layers, Floor Flr )
  {
    double fThk = 0;
    foreach( CompoundStructureLayer Lr in Layers )
    {
      fThk += Lr.Width;
    }
    return NewPlateSection( FlrTyp.Name, fThk );
  }
  
  KmPlateSection NewPlateSection( string strName, double fThkFt )
  {
    KmPlateSection Sec = (KmPlateSection)KmCreator.New( "Km.KmPlateSection" );
    // Feet to mm, rounded to a micron so the conversion leaves no tail.
    Sec.Thickness = Math.Round( fThkFt * 304.8, 3 );
    Sec.Name = (strName + " " + Utility.ToStringC_G( Sec.Thickness )).Trim();
    m_KmModel.PlateSections.Add( Sec );
    return Sec;
  }
  
  /// <summary>
  /// Splits the outline of a panel that lies in no plane into pieces, each within half the
  /// thickness of its own plane, and adds one coordinate system per piece to Ucss.
  /// </summary>
  LinkedList<KmContour[]> FindCurvedConts( AnalyticalPanel AnMdl, List<KmUcs> Ucss, double Thk )
  {
    LinkedList<KmContour[]> Contse = new LinkedList<KmContour[]>();
    List<List<KM.Point3D>> Loops = Contour.Loops( GetCurves( AnMdl ) );
    // Only the outline: openings of a curved panel are not cut.
    if( Loops.Count == 0 ) return Contse;
    foreach( List<KM.Point3D> Piece in Contour.SplitCurved( Loops[0], Thk / 2 ) )
    {
      KmUcs Ucs = Contour.PlaneOf( Piece, double.MaxValue );
      if( Ucs == null ) continue;
      Contse.AddLast( new KmContour[] { Contour.NewContour( Piece ) } );
      Ucss.Add( Ucs );
    }
    return Contse;
  }
  
  /// <summary>
  /// One KM plate per entry of Contse, with the coordinate system of the same place in Ucss and
  /// the panel's parameters in its extra data; the plates are recorded under the analytical panel,
  /// so the panel is not exported again.
  /// </summary>
  void CreatePlatesFromContours( LinkedList<KmContour[]> Contse, List<KmUcs> Ucss, KmPlateSection PlSec, Element Src, AnalyticalPanel AnMdl )
  {
    List<KmPlate> Pls;
    if( !m_CreatedPlates.TryGetValue( AnMdl, out Pls ) )
    {
      m_CreatedPlates[AnMdl] = Pls = new List<KmPlate>();
    }
    int i = 0;
    foreach( KmContour[] Conts in Contse )
    {
      KmPlate Pl = m_KmModel.Plates.Add( PlSec, Conts, Ucss[i++] );
      Pl.Part = Value( Src.Id ).ToString();
      SetPlateXData( Pl, AnMdl );
      Pls.Add( Pl );
    }
  }
  
  /// <summary>
  /// The plate parameters of the panel (the form's pages set them), each left out when unset by
  /// the rules of a bar's.
  /// </summary>
  void SetPlateXData( IKmXData Pl, AnalyticalPanel AnMdl )
  {
    Parameter ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidEpsCoinc2 );
    if( ParA != null && ParA.AsDouble() != 0 ) Pl.SetItem( XKEY_COINC, (float)ParA.AsDouble() );
    ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidIscMethod2 );
    if( ParA != null && ParA.AsInteger() >= 1 ) Pl.SetItem( XKEY_ISC_MODE, ParA.AsInteger() );
    ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidIscEpsS2 );
    if( ParA != null && ParA.AsDouble() >= 0 ) Pl.SetItem( XKEY_ISC_EPS, (float)ParA.AsDouble() );
    ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidArb2 );
    if( ParA != null && ParA.AsInteger() != 0 ) Pl.SetItem( XKEY_ARB_IN_PERP, ParA.AsInteger() );
    // Texts: meshing options, ARM file, support and analysis material; an empty one is unset.
    foreach( Tuple<byte,Guid> Key in new[] { Tuple.Create( XKEY_TRI_OPTS, ExportToLiraForm.m_s_GuidOptTriOpts ), Tuple.Create( XKEY_ARM_LEN, ExportToLiraForm.m_s_GuidArm2 ),
                                             Tuple.Create( XKEY_SUPPORT, ExportToLiraForm.m_s_GuidSupport ), Tuple.Create( XKEY_SPF_MAT, ExportToLiraForm.m_s_GuidSpfMat2 ) } )
    {
      ParA = AnMdl.get_Parameter( Key.Item2 );
      if( ParA != null && !string.IsNullOrEmpty( ParA.AsString() ) ) Pl.SetItem( Key.Item1, ParA.AsString() );
    }
  }
}

/// <summary>
/// Plane and contours of plates. Points are in mm, in the model's coordinates.
/// </summary>
static class Contour
{
  /// <summary>
  /// Points nearer than this (mm) are one point; a plane holds points nearer than this to it.
  /// </summary>
  const double EPS = 0.01;
  
  /// <summary>
  /// The plane of the curves: origin at the centre of their points, Z along the normal of the
  /// largest loop (right-handed with its direction), X along its first edge. Null when the
  /// curves do not lie in one plane.
  /// </summary>
  public static KmUcs DefinePlane( CurveEnumeratorCurveArray Crvs )
  {
    List<List<KM.Point3D>> Lps = Loops( Crvs );
    List<KM.Point3D> Pts = new List<KM.Point3D>();
    List<KM.Point3D> Largest = null;
    foreach( List<KM.Point3D> Loop in Lps )
    {
      Pts.AddRange( Loop );
      if( Largest == null || Len( Normal( Loop ) ) > Len( Normal( Largest ) ) ) Largest = Loop;
    }
    if( Largest == null ) return null;
    KmUcs Ucs = PlaneOf( Largest, EPS );
    return Ucs != null && Deviation( Pts, Ucs ) <= EPS ? Ucs : null;
  }
  
  /// <summary>
  /// The closed loops of the curves as plates: each outline (counter-clockwise in Ucs) with the
  /// holes inside it (clockwise), outline first.
  /// </summary>
  public static LinkedList<KmContour[]> DefineContours( IList<Curve> Crvs, KmUcs Ucs )
  {
    List<List<KM.Point3D>> Lps = Loops( Crvs );
    // Larger loops first, so a loop's container is met before it.
    Lps.Sort( (a, b) => Math.Abs( Area( b, Ucs ) ).CompareTo( Math.Abs( Area( a, Ucs ) ) ) );
    List<List<List<KM.Point3D>>> Plates = new List<List<List<KM.Point3D>>>();
    List<List<KM.Point3D>> Placed = new List<List<KM.Point3D>>();
    List<int> PlateOf = new List<int>();
    foreach( List<KM.Point3D> Loop in Lps )
    {
      if( Loop.Count < 3 ) continue;
      // The smallest loop placed so far that holds this one.
      int iIn = -1;
      for( int k = 0; k < Placed.Count; k++ )
      {
        if( Inside( Loop[0], Placed[k], Ucs ) ) iIn = k;
      }
      bool bHole = iIn >= 0 && Plates[PlateOf[iIn]][0] == Placed[iIn];
      if( (Area( Loop, Ucs ) < 0) != bHole ) Loop.Reverse();
      if( bHole )
      {
        Plates[PlateOf[iIn]].Add( Loop );
        PlateOf.Add( PlateOf[iIn] );
      }
      else
      {
        Plates.Add( new List<List<KM.Point3D>> { Loop } );
        PlateOf.Add( Plates.Count - 1 );
      }
      Placed.Add( Loop );
    }
    LinkedList<KmContour[]> Contse = new LinkedList<KmContour[]>();
    foreach( List<List<KM.Point3D>> Pl in Plates )
    {
      Contse.AddLast( Pl.ConvertAll( NewContour ).ToArray() );
    }
    return Contse;
  }
  
  /// <summary>
  /// The tessellated curves, in mm, cut into loops: a loop closes where it comes back to its first
  /// point (which is not repeated). The curves follow each other along each loop.
  /// </summary>
  internal static List<List<KM.Point3D>> Loops( IEnumerable<Curve> Crvs )
  {
    List<List<KM.Point3D>> Res = new List<List<KM.Point3D>>();
    List<KM.Point3D> Cur = null;
    foreach( Curve Crv in Crvs )
    {
      IList<XYZ> Ps = Crv.Tessellate();
      if( Cur == null )
      {
        Cur = new List<KM.Point3D>();
        Res.Add( Cur );
      }
      for( int i = Cur.Count == 0 ? 0 : 1; i < Ps.Count; i++ )
      {
        Cur.Add( Mm( Ps[i] ) );
      }
      if( Cur.Count > 2 && Len( Sub( Cur[0], Cur[Cur.Count-1] ) ) <= EPS )
      {
        Cur.RemoveAt( Cur.Count - 1 );
        Cur = null;
      }
    }
    return Res;
  }
  
  /// <summary>
  /// Cuts a loop into strips from its first point on: each step takes the next point of the
  /// side that gives the shorter diagonal, and a piece ends when one more point would take it
  /// further than fTol from its plane.
  /// </summary>
  internal static List<List<KM.Point3D>> SplitCurved( List<KM.Point3D> L, double fTol )
  {
    List<List<KM.Point3D>> Pieces = new List<List<KM.Point3D>>();
    // The piece is L[i0..i] followed by L[j..j0].
    int i = 0, j = L.Count - 1, i0 = i, j0 = j;
    while( j - i > 1 )
    {
      bool bFwd = Len( Sub( L[i+1], L[j] ) ) <= Len( Sub( L[i], L[j-1] ) );
      int ni = bFwd ? i + 1 : i, nj = bFwd ? j : j - 1;
      if( (i != i0 || j != j0) && Deviation( Piece( L, i0, ni, nj, j0 ) ) > fTol )
      {
        Pieces.Add( Piece( L, i0, i, j, j0 ) );
        i0 = i;
        j0 = j;
      }
      i = ni;
      j = nj;
    }
    Pieces.Add( Piece( L, i0, i, j, j0 ) );
    return Pieces;
  }
  
  static List<KM.Point3D> Piece( List<KM.Point3D> L, int i0, int i, int j, int j0 )
  {
    List<KM.Point3D> P = L.GetRange( i0, i - i0 + 1 );
    P.AddRange( L.GetRange( j, j0 - j + 1 ) );
    return P;
  }
  
  /// <summary>
  /// The plane of the points (see DefinePlane), or null when they are on a line or further than
  /// fTol from it.
  /// </summary>
  internal static KmUcs PlaneOf( IList<KM.Point3D> Pts, double fTol )
  {
    KM.Point3D N = Normal( Pts );
    double fLen = Len( N );
    if( Pts.Count < 3 || fLen <= EPS * EPS ) return null;
    KmUcs Ucs = (KmUcs)KmCreator.New( "Km.KmUcs" );
    Ucs.AxisZ = Mul( N, 1 / fLen );
    foreach( KM.Point3D P in Pts ) Ucs.Origin = Add( Ucs.Origin, Mul( P, 1.0 / Pts.Count ) );
    for( int i = 1; i < Pts.Count; i++ )
    {
      KM.Point3D D = Sub( Pts[i], Pts[0] );
      D = Sub( D, Mul( Ucs.AxisZ, Dot( D, Ucs.AxisZ ) ) );
      if( Len( D ) > EPS )
      {
        Ucs.AxisX = Mul( D, 1 / Len( D ) );
        break;
      }
    }
    Ucs.AxisY = Cross( Ucs.AxisZ, Ucs.AxisX );
    return Deviation( Pts, Ucs ) <= fTol ? Ucs : null;
  }
  
  internal static KmContour NewContour( List<KM.Point3D> Pts )
  {
    KmContour Con = (KmContour)KmCreator.New( "Km.KmContour" );
    Con.Points.AddRange( Pts );
    return Con;
  }
  
  /// <summary>
  /// How far the points are from their plane; 0 for points on a line.
  /// </summary>
  static double Deviation( IList<KM.Point3D> Pts )
  {
    KmUcs Ucs = PlaneOf( Pts, double.MaxValue );
    return Ucs == null ? 0 : Deviation( Pts, Ucs );
  }
  
  static double Deviation( IList<KM.Point3D> Pts, KmUcs Ucs )
  {
    double fMax = 0;
    foreach( KM.Point3D P in Pts ) fMax = Math.Max( fMax, Math.Abs( Dot( Sub( P, Ucs.Origin ), Ucs.AxisZ ) ) );
    return fMax;
  }
  
  /// <summary>
  /// Newell's normal of a loop: its length is twice the area, its direction follows the loop.
  /// </summary>
  static KM.Point3D Normal( IList<KM.Point3D> Pts )
  {
    KM.Point3D N = new KM.Point3D();
    // Taken from the first point, so points far from the origin lose no precision.
    for( int i = 1; i + 1 < Pts.Count; i++ )
    {
      N = Add( N, Cross( Sub( Pts[i], Pts[0] ), Sub( Pts[i + 1], Pts[0] ) ) );
    }
    return N;
  }
  
  /// <summary>
  /// The signed area of the loop in the plane of Ucs, positive when counter-clockwise.
  /// </summary>
  static double Area( List<KM.Point3D> Pts, KmUcs Ucs )
  {
    return Dot( Normal( Pts ), Ucs.AxisZ ) / 2;
  }
  
  /// <summary>
  /// Whether the point is inside the loop, both seen in the plane of Ucs.
  /// </summary>
  static bool Inside( KM.Point3D P, List<KM.Point3D> Loop, KmUcs Ucs )
  {
    double x = Dot( P, Ucs.AxisX ), y = Dot( P, Ucs.AxisY );
    bool bIn = false;
    for( int i = 0, k = Loop.Count - 1; i < Loop.Count; k = i++ )
    {
      double xi = Dot( Loop[i], Ucs.AxisX ), yi = Dot( Loop[i], Ucs.AxisY );
      double xk = Dot( Loop[k], Ucs.AxisX ), yk = Dot( Loop[k], Ucs.AxisY );
      if( (yi > y) != (yk > y) && x < xi + (y - yi) * (xk - xi) / (yk - yi) ) bIn = !bIn;
    }
    return bIn;
  }
  
  /// <summary>
  /// An end of the line (0 the start, 1 the end), in the host's units.
  /// </summary>
  public static MathD.Point3D EndPoint( Line Ln, int i )
  {
    XYZ Pt = Ln.GetEndPoint( i );
    return new MathD.Point3D( Pt.X, Pt.Y, Pt.Z );
  }
  
  internal static KM.Point3D Mm( XYZ P )
  {
    return Pt( P.X * 304.8, P.Y * 304.8, P.Z * 304.8 );
  }
  
  static KM.Point3D Pt( double x, double y, double z )
  {
    KM.Point3D P;
    P.x = x;
    P.y = y;
    P.z = z;
    return P;
  }
  
  static KM.Point3D Add( KM.Point3D a, KM.Point3D b ) { return Pt( a.x + b.x, a.y + b.y, a.z + b.z ); }
  static KM.Point3D Sub( KM.Point3D a, KM.Point3D b ) { return Pt( a.x - b.x, a.y - b.y, a.z - b.z ); }
  static KM.Point3D Mul( KM.Point3D a, double f ) { return Pt( a.x * f, a.y * f, a.z * f ); }
  static double Dot( KM.Point3D a, KM.Point3D b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
  static double Len( KM.Point3D a ) { return Math.Sqrt( Dot( a, a ) ); }
  static KM.Point3D Cross( KM.Point3D a, KM.Point3D b ) { return Pt( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
}

/// <summary>
/// The curves of a contour, enumerated in their order.
/// </summary>
class CurveEnumeratorCurveArray : IEnumerable<Curve>
{
  readonly IList<Curve> m_Crvs;
  
  public CurveEnumeratorCurveArray( IList<Curve> Crvs )
  {
    m_Crvs = Crvs;
  }
  
  public IEnumerator<Curve> GetEnumerator() { return m_Crvs.GetEnumerator(); }
  IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
}
