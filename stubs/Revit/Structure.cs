// Stands in for the Revit API (Autodesk.Revit.DB.Structure): the analytical model of members
// and panels, which the host keeps beside the physical elements.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Structure
{
  /// <summary>
  /// How the analysis treats an element; NotForModel and SlabOnGrade keep it out of the model.
  /// </summary>
  public enum AnalyzeAs { Gravity, NotForModel, SlabOnGrade }

  public abstract class AnalyticalElement : Element
  {
    protected AnalyticalElement( string Name, BuiltInCategory Bic ) : base( Name, Bic ) {}
    public AnalyzeAs AnalyzeAs { get; set; }
    public ElementId MaterialId { get; set; }
  }

  public class AnalyticalMember : AnalyticalElement
  {
    readonly Curve m_Curve;
    public AnalyticalMember( string Name, Curve Crv ) : base( Name, BuiltInCategory.OST_AnalyticalMember ) { m_Curve = Crv; }
    public ElementId SectionTypeId { get; set; }
    public Curve GetCurve() { return m_Curve; }

    /// <summary>
    /// The turn of the section about the member's axis, in radians.
    /// </summary>
    public double CrossSectionRotation { get; set; }
  }

  public partial class AnalyticalPanel : AnalyticalElement
  {
    public AnalyticalPanel( string Name ) : base( Name, BuiltInCategory.OST_AnalyticalPanel ) {}
    public double Thickness { get; set; }
  }
}

namespace Autodesk.Revit.DB.Structure.StructuralSections
{
  /// <summary>
  /// Only the kind of a structural section's shape; the add-in imports the namespace and reads
  /// sections from family parameters instead.
  /// </summary>
  public enum StructuralSectionShape { NotDefined }
}
