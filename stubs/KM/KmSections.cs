// Stand-in for the KM library: bar and plate sections with their material.
using System;
using System.Runtime.InteropServices;

namespace KM
{
  /// <summary>
  /// Any bar section the model can hold.
  /// </summary>
  public interface KmBeamSection
  {
    string Name { get; set; }
  }

  public class KmLiraMaterial
  {
    public bool IsMetal { get; set; }
  }

  /// <summary>
  /// A bar section: a standard shape (StdType not -1) with its dimensions in mm, and/or a steel
  /// section (SteelType not kNone) described by its SRT section string.
  /// </summary>
  [ProgId("Km.KmLiraBeamSection")]
  public class KmLiraBeamSection : KmBeamSection
  {
    public string Name { get; set; }
    public KmLiraSectionConfigEnum StdType { get; set; } = (KmLiraSectionConfigEnum)(-1);
    public KmStdDims StdDims { get; set; }
    public KmLiraSectionSteelEnum SteelType { get; set; }
    public string SteelSection { get; set; }
    public KmLiraMaterial Material { get; } = new KmLiraMaterial();
  }

  /// <summary>
  /// A plate section: thickness in mm and material.
  /// </summary>
  [ProgId("Km.KmPlateSection")]
  public class KmPlateSection
  {
    public string Name { get; set; }
    public double Thickness { get; set; }
    public KmLiraMaterial Material { get; } = new KmLiraMaterial();
  }
}
