// Stands in for the Revit API (Autodesk.Revit.DB): points and curves in feet, as the host keeps
// them. Only bound straight lines are made here.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
  public class XYZ
  {
    public XYZ( double X, double Y, double Z )
    {
      this.X = X;
      this.Y = Y;
      this.Z = Z;
    }
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
  }

  public abstract class Curve
  {
    public abstract bool IsBound { get; }
    public abstract XYZ GetEndPoint( int Index );
    public abstract IList<XYZ> Tessellate();
  }

  public class Line : Curve
  {
    readonly XYZ m_P0, m_P1;

    Line( XYZ P0, XYZ P1 ) { m_P0 = P0; m_P1 = P1; }

    public static Line CreateBound( XYZ P0, XYZ P1 ) { return new Line( P0, P1 ); }

    public override bool IsBound { get { return true; } }
    public override XYZ GetEndPoint( int Index ) { return Index == 0 ? m_P0 : m_P1; }
    public override IList<XYZ> Tessellate() { return new List<XYZ> { m_P0, m_P1 }; }
  }
}
