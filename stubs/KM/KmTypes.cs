// Stand-in for the KM library: the value types and enums that RalriZo passes to and from KM.
using System;

namespace KM
{
  public struct Point2D
  {
    public double x;
    public double y;

    public static explicit operator Point2D( MathD.Point2D Pt )
    {
      Point2D Res;
      Res.x = Pt.x;
      Res.y = Pt.y;
      return Res;
    }
  }

  public struct Point3D
  {
    public double x;
    public double y;
    public double z;
  }

  public struct Line2D
  {
    public Point2D Pt1;
    public Point2D Pt2;
  }

  public struct Line3D
  {
    public Point3D Pt1;
    public Point3D Pt2;
  }

  /// <summary>
  /// Position of a bar: its ends and the rotation of its section in degrees.
  /// </summary>
  public struct KmBeamPos
  {
    public Point3D Beg;
    public Point3D End;
    public double Fi;
  }

  /// <summary>
  /// Dimensions of a standard (KmLiraSectionConfigEnum) section, in mm.
  /// </summary>
  public struct KmStdDims
  {
    public double B;
    public double H;
    public double B1;
    public double H1;
    public double B2;
    public double H2;
    public double H3;
  }

  /// <summary>
  /// A section guessed from a solid: a standard shape, or a steel one when IsSteelSec is not 0.
  /// </summary>
  public struct KmBeamData
  {
    public double Fi;
    public KmStdDims StdDims;
    public int IsSteelSec;
    public KmLiraSectionConfigEnum StdType;
    public string SteelStr;
  }

  public enum LiraDirEnum
  {
    kBin,
    kInBin,
    kDb,
    kSett,
    kUtils
  }

  /// <summary>
  /// Standard section shapes; -1 cast to this type means "not set".
  /// </summary>
  public enum KmLiraSectionConfigEnum
  {
    kRectangle,
    kDoubleT,
    kGutter,
    kTUboustnaya,
    kCShaped,
    kLShaped,
    kRing,
    kZShaped,
    kU_Shaped,
    kT_Shaped,
    kE_Shaped,
    kF_Shaped
  }

  /// <summary>
  /// Steel section kinds; 0 means "no steel section".
  /// </summary>
  public enum KmLiraSectionSteelEnum
  {
    kNone = 0,
    kAngle,
    kDoubleT,
    kChan,
    kC,
    kT,
    kGAT,
    kPipe,
    kTube,
    kSquare,
    kCylinder,
    kLiana,
    kRect,
    kAngleV,
    kChanBox,
    kChanChanApart,
    ks2xSheetT,
    kDoubleTBox,
    kChanChan,
    k4xAngle,
    k2xAngle,
    k3Pipe,
    k2xSheetT,
    k2xSheetR,
    k2xSheetTA,
    k_z_Pipe,
    k_z_Tubing,
    k_z_HSection,
    k_z_HChannel,
    k_s_HChannel,
    k_s_HAngle,
    k_z_2xSheetT,
    k_z_2xSheetKR,
    k_z_2xSheetCl,
    k_z_2PipeKR
  }

  /// <summary>
  /// Profile kinds of the SRT assortment files; 0 is no profile.
  /// </summary>
  public enum SrtProfEnum
  {
    ref_SrtProfEnum_Angle = 1,
    ref_SrtProfEnum_Angle_unequal,
    ref_SrtProfEnum_DoubleT_Symmetrical,
    ref_SrtProfEnum_Channel,
    ref_SrtProfEnum_C_Like,
    ref_SrtProfEnum_Tavr,
    ref_SrtProfEnum_Z_Like,
    ref_SrtProfEnum_Pipe,
    ref_SrtProfEnum_Tabe,
    ref_SrtProfEnum_Tabe_With_Flanges,
    ref_SrtProfEnum_Square,
    ref_SrtProfEnum_Round,
    ref_SrtProfEnum_Strap,
    ref_SrtProfEnum_Flat,
    ref_SrtProfEnum_Rect
  }
}
