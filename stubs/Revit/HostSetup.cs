// Stands in for the Revit API (Autodesk.Revit.DB, Autodesk.Revit.DB.Structure): what the host
// keeps of analytical elements beyond their own data: the outer contour of an analytical panel,
// and which analytical element belongs to which physical element (a beam, a column, a floor).
// The host example (Host/) sets them up.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
  /// <summary>
  /// A chain of curves, closed when the last one ends where the first begins.
  /// </summary>
  public class CurveLoop : IEnumerable<Curve>
  {
    readonly List<Curve> m_Crvs = new List<Curve>();

    public static CurveLoop Create( IList<Curve> Crvs )
    {
      CurveLoop Loop = new CurveLoop();
      foreach( Curve Crv in Crvs ) Loop.Append( Crv );
      return Loop;
    }

    public void Append( Curve Crv ) { m_Crvs.Add( Crv ); }

    public IEnumerator<Curve> GetEnumerator() { return m_Crvs.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
  }
}

namespace Autodesk.Revit.DB.Structure
{
  public partial class AnalyticalPanel
  {
    CurveLoop m_Outer = new CurveLoop();

    public CurveLoop GetOuterContour() { return m_Outer; }
    public void SetOuterContour( CurveLoop Loop ) { m_Outer = Loop; }
  }

  /// <summary>
  /// The pairs of an analytical element and its physical element, one manager per document.
  /// </summary>
  public class AnalyticalToPhysicalAssociationManager
  {
    static readonly ConditionalWeakTable<Document,AnalyticalToPhysicalAssociationManager> s_Mgrs =
      new ConditionalWeakTable<Document,AnalyticalToPhysicalAssociationManager>();
    readonly Dictionary<ElementId,ElementId> m_Pairs = new Dictionary<ElementId,ElementId>();

    public static AnalyticalToPhysicalAssociationManager GetAnalyticalToPhysicalAssociationManager( Document Doc )
    {
      return s_Mgrs.GetValue( Doc, d => new AnalyticalToPhysicalAssociationManager() );
    }

    public void AddAssociation( ElementId AnalyticalId, ElementId PhysicalId )
    {
      m_Pairs[AnalyticalId] = PhysicalId;
      m_Pairs[PhysicalId] = AnalyticalId;
    }

    /// <summary>
    /// The element paired with Id (either side), or null when it has none.
    /// </summary>
    public ElementId GetAssociatedElementId( ElementId Id )
    {
      ElementId Other;
      return Id != null && m_Pairs.TryGetValue( Id, out Other ) ? Other : null;
    }
  }
}
