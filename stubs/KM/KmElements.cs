// Stand-in for the KM library: bars, plates, contours, coordinate systems, load cases and the
// extra data attached to elements.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace KM
{
  /// <summary>
  /// Extra data of an element: values (float, int, string) by a one-byte key.
  /// </summary>
  public interface IKmXData
  {
    void SetItem( byte Key, object Value );
  }

  /// <summary>
  /// What bars and plates share: the model's id, the source part and the extra data.
  /// </summary>
  public abstract class KmElement : IKmXData
  {
    internal readonly SortedDictionary<byte,object> m_Items = new SortedDictionary<byte,object>();

    public int Id { get; internal set; }
    public string Part { get; set; }

    /// <summary>
    /// A null value removes the key.
    /// </summary>
    public void SetItem( byte Key, object Value )
    {
      if( Value == null ) m_Items.Remove( Key );
      else m_Items[Key] = Value;
    }
  }

  public class KmBeam : KmElement
  {
    public KmBeamSection Section { get; internal set; }
    public KmBeamPos Pos { get; internal set; }
  }

  public class KmPlate : KmElement
  {
    public KmPlateSection Section { get; internal set; }
    public KmContour[] Contours { get; internal set; }
    public KmUcs Ucs { get; internal set; }
  }

  /// <summary>
  /// A closed polygon; the first contour of a plate is its outline, the others are holes.
  /// </summary>
  [ProgId("Km.KmContour")]
  public class KmContour
  {
    public List<Point3D> Points { get; } = new List<Point3D>();
  }

  /// <summary>
  /// A local coordinate system: origin and three axes, global by default.
  /// </summary>
  [ProgId("Km.KmUcs")]
  public class KmUcs
  {
    public Point3D Origin;
    public Point3D AxisX;
    public Point3D AxisY;
    public Point3D AxisZ;

    public KmUcs()
    {
      AxisX.x = 1;
      AxisY.y = 1;
      AxisZ.z = 1;
    }

    public KmUcs Clone()
    {
      return (KmUcs)MemberwiseClone();
    }
  }

  [ProgId("Km.KmLoadCase")]
  public class KmLoadCase
  {
  }
}
