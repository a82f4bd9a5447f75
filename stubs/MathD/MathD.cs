// Stand-in for the MathD geometry library: only the points, conversions and helpers that
// RalriZo calls.
using System;

namespace MathD
{
  /// <summary>
  /// A point or vector in the plane.
  /// </summary>
  public struct Point2D
  {
    public double x;
    public double y;

    public Point2D( double fX, double fY )
    {
      x = fX;
      y = fY;
    }

    public static Point2D operator *( Point2D Pt, double f )
    {
      return new Point2D( Pt.x * f, Pt.y * f );
    }

    /// <summary>
    /// Projection onto the XY plane: z is dropped.
    /// </summary>
    public static explicit operator Point2D( Point3D Pt )
    {
      return new Point2D( Pt.x, Pt.y );
    }
  }

  /// <summary>
  /// A point or vector in space.
  /// </summary>
  public struct Point3D
  {
    public double x;
    public double y;
    public double z;

    public Point3D( double fX, double fY, double fZ )
    {
      x = fX;
      y = fY;
      z = fZ;
    }
  }

  /// <summary>
  /// Small numeric helpers.
  /// </summary>
  public static class MatD
  {
    /// <summary>
    /// Absolute tolerance of Eq.
    /// </summary>
    public const double Eps = 1e-6;

    public static void Swap<T>( ref T A, ref T B )
    {
      T Tmp = A;
      A = B;
      B = Tmp;
    }

    /// <summary>
    /// True when the two values differ by no more than Eps.
    /// </summary>
    public static bool Eq( this double f1, double f2 )
    {
      return Math.Abs( f1 - f2 ) <= Eps;
    }
  }
}
