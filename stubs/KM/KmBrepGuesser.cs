// Stand-in for the KM library: guessing a bar section from a solid. Only the plainest solid is
// guessed: a box gives the rectangle across its length.
using System;
using System.Runtime.InteropServices;

namespace KM
{
  [ProgId("Km.KmBrepGuesser")]
  public class KmBrepGuesser
  {
    /// <summary>
    /// Brep holds the solids, each an array of its vertices (mm). One solid that is a box gives a
    /// rectangle (Fi 0, not steel) of its sides across its longest edges: H the side that rises
    /// more (for an upright box, the one more along y), B the other; Axis becomes the line through
    /// its middle along its length. Anything else is not guessed: false, Data and Axis untouched.
    /// </summary>
    public bool GuessBeamBrep( ref Array Brep, bool bAnl, ref KmBeamData Data, ref Line3D Axis )
    {
      Point3D[] Pts = Brep != null && Brep.Length == 1 ? Brep.GetValue( 0 ) as Point3D[] : null;
      if( Pts == null || Pts.Length != 8 ) return false;
      // Three edges from the first corner: square to each other, their sums reach every corner.
      for( int a = 1; a < 8; a++ )
      {
        for( int b = a + 1; b < 8; b++ )
        {
          for( int c = b + 1; c < 8; c++ )
          {
            Point3D[] E = { Sub( Pts[a], Pts[0] ), Sub( Pts[b], Pts[0] ), Sub( Pts[c], Pts[0] ) };
            if( !IsBox( Pts, E ) ) continue;
            Array.Sort( E, ( p, q ) => Len( p ).CompareTo( Len( q ) ) );
            bool bFirstRises = Rises( E[0], E[1] );
            Data = new KmBeamData();
            Data.StdType = KmLiraSectionConfigEnum.kRectangle;
            Data.StdDims = new KmStdDims { B = Len( E[bFirstRises ? 1 : 0] ), H = Len( E[bFirstRises ? 0 : 1] ) };
            Axis.Pt1 = Add( Pts[0], Mul( Add( E[0], E[1] ), 0.5 ) );
            Axis.Pt2 = Add( Axis.Pt1, E[2] );
            return true;
          }
        }
      }
      return false;
    }

    static bool IsBox( Point3D[] Pts, Point3D[] E )
    {
      const double EPS = 0.01;
      for( int i = 0; i < 3; i++ )
      {
        if( Len( E[i] ) <= EPS || Math.Abs( Dot( E[i], E[(i + 1) % 3] ) ) > EPS * Len( E[i] ) ) return false;
      }
      for( int i = 0; i < 8; i++ )
      {
        Point3D P = Add( Pts[0], Add( Mul( E[0], i & 1 ), Add( Mul( E[1], (i >> 1) & 1 ), Mul( E[2], i >> 2 ) ) ) );
        if( !Array.Exists( Pts, Q => Len( Sub( P, Q ) ) <= EPS ) ) return false;
      }
      return true;
    }

    /// <summary>
    /// Whether side a rises more than side b; when neither rises more, whether it lies more along y.
    /// </summary>
    static bool Rises( Point3D a, Point3D b )
    {
      double fA = Math.Abs( a.z ) / Len( a ), fB = Math.Abs( b.z ) / Len( b );
      return Math.Abs( fA - fB ) > 1e-9 ? fA > fB : Math.Abs( a.y ) / Len( a ) > Math.Abs( b.y ) / Len( b );
    }

    static Point3D Pt( double x, double y, double z )
    {
      Point3D P;
      P.x = x;
      P.y = y;
      P.z = z;
      return P;
    }

    static Point3D Add( Point3D a, Point3D b ) { return Pt( a.x + b.x, a.y + b.y, a.z + b.z ); }
    static Point3D Sub( Point3D a, Point3D b ) { return Pt( a.x - b.x, a.y - b.y, a.z - b.z ); }
    static Point3D Mul( Point3D a, double f ) { return Pt( a.x * f, a.y * f, a.z * f ); }
    static double Dot( Point3D a, Point3D b ) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    static double Len( Point3D a ) { return Math.Sqrt( Dot( a, a ) ); }
  }
}
