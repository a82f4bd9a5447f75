using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace RalriZo
{
/// <summary>
/// Placeholders of what later issues write; each throws naming its issue until then.
/// </summary>
static class PendingIssue
{
  internal const string S2L = "RalriZo: export to S2L and LiraKm — axes, bars and their sections";
  internal const string PLATES = "RalriZo: plates from floors and analytical panels";
  internal const string IFC = "RalriZo: IFC export, opening the results, and the error list";
}

public partial class ExportToLira
{
  void ExportToS2LFile( string strFile, bool bDoIntersect, bool bDoMesh, bool bOnlyVisible ) { throw new NotImplementedException( PendingIssue.S2L ); }
  void ExportToLiraKmFile( string strFile, bool bOnlyVisible ) { throw new NotImplementedException( PendingIssue.S2L ); }
  AnalyticalMember GetAnalyticalModelFrame( Element El ) { throw new NotImplementedException( PendingIssue.S2L ); }
  IList<Curve> GetCurvesFrame( AnalyticalMember AnMdl ) { throw new NotImplementedException( PendingIssue.S2L ); }
  double FindSectionRotation( RevitFamilyReference Inst, XYZ Pt1, XYZ Pt2, ref bool Flip ) { throw new NotImplementedException( PendingIssue.S2L ); }
  internal static long Value( ElementId Id ) { throw new NotImplementedException( PendingIssue.S2L ); }
  void RoundDimensions( ref KmStdDims Dims ) { throw new NotImplementedException( PendingIssue.S2L ); }
  KM.KmBeamSection CreateSect( RevitFamilyReference Inst, int iSteelType, KmLiraSectionConfigEnum eStdType, ref KmStdDims Dims ) { throw new NotImplementedException( PendingIssue.S2L ); }
  KM.KmBeamSection CreateDefaultSection( RevitFamilyReference Inst ) { throw new NotImplementedException( PendingIssue.S2L ); }
  void FindSrts( RevitFamilyReference Inst, ref SecData Dat, bool b ) { throw new NotImplementedException( PendingIssue.S2L ); }
  void FindSrts( RevitFamilyReference Inst, ref KmBeamData Data ) { throw new NotImplementedException( PendingIssue.S2L ); }
  double ConvertToSi( Parameter Par ) { throw new NotImplementedException( PendingIssue.S2L ); }
  float CalcParameterF( string strName, ref string ppar, DimLimitEnum eLim ) { throw new NotImplementedException( PendingIssue.S2L ); }
  string CalcParameterS( string strName, Dictionary<string,string> OtherProps, ref string ppar ) { throw new NotImplementedException( PendingIssue.S2L ); }
  void FillMaterialStr( RevitFamilyReference Inst, ref string E, ref string nu, ref string rho ) { throw new NotImplementedException( PendingIssue.S2L ); }

  internal static AnalyticalElement GetAnalyticalModel( Element El ) { throw new NotImplementedException( PendingIssue.PLATES ); }
  IList<Curve> GetCurves( AnalyticalPanel AnMdl ) { throw new NotImplementedException( PendingIssue.PLATES ); }
  AnalyticalPanel GetAnalyticalModelFloor( Floor Flr ) { throw new NotImplementedException( PendingIssue.PLATES ); }
  IList<Curve> GetCurvesFloor( AnalyticalPanel AnMdl ) { throw new NotImplementedException( PendingIssue.PLATES ); }
  KmPlateSection FindPlateSectionAP( Tuple<Material,double> Key, AnalyticalPanel AnMdl ) { throw new NotImplementedException( PendingIssue.PLATES ); }
  KmPlateSection FindPlateSection( FloorType FlrTyp, IList<CompoundStructureLayer> Layers, Floor Flr ) { throw new NotImplementedException( PendingIssue.PLATES ); }
  LinkedList<KmContour[]> FindCurvedConts( AnalyticalPanel AnMdl, List<KmUcs> Ucss, double Thk ) { throw new NotImplementedException( PendingIssue.PLATES ); }
  void CreatePlatesFromContours( LinkedList<KmContour[]> Contse, List<KmUcs> Ucss, KmPlateSection PlSec, Element Src, AnalyticalPanel AnMdl ) { throw new NotImplementedException( PendingIssue.PLATES ); }

  void ExportToIfcFile( string strFile, bool bOnlyVisible ) { throw new NotImplementedException( PendingIssue.IFC ); }
  void OpenInVisor( string strS2L ) { throw new NotImplementedException( PendingIssue.IFC ); }
  void OpenInSapfir( string strLiraKm, string strIfc ) { throw new NotImplementedException( PendingIssue.IFC ); }
}

static class ParamRvt
{
  public static bool IsSrt( Element El ) { throw new NotImplementedException( PendingIssue.S2L ); }
  public static Material GetMaterial( Element El ) { throw new NotImplementedException( PendingIssue.S2L ); }
  public static double FindFi( Element El ) { throw new NotImplementedException( PendingIssue.S2L ); }
}

static class Contour
{
  public static MathD.Point3D EndPoint( Line Ln, int i ) { throw new NotImplementedException( PendingIssue.S2L ); }
  public static KmUcs DefinePlane( CurveEnumeratorCurveArray Crvs ) { throw new NotImplementedException( PendingIssue.PLATES ); }
  public static LinkedList<KmContour[]> DefineContours( IList<Curve> Crvs, KmUcs Ucs ) { throw new NotImplementedException( PendingIssue.PLATES ); }
}

class CurveEnumeratorCurveArray
{
  public CurveEnumeratorCurveArray( IList<Curve> Crvs ) { throw new NotImplementedException( PendingIssue.PLATES ); }
}

/// <summary>
/// Finds the solid of an element; Initialize is done, FindBrep is pending.
/// </summary>
class BrepFinder
{
  UIApplication m_App;

  public void Initialize( UIApplication App ) { m_App = App; }

  public Array FindBrep( RevitFamilyReference Inst, bool bAnl, ref KM.Line3D Ax ) { throw new NotImplementedException( PendingIssue.S2L ); }
}

class ErrorsForm : Form
{
  public ErrorsForm( ExternalCommandData CmdData, Map<Exception,LinkedList<Element>> Errors ) { throw new NotImplementedException( PendingIssue.IFC ); }
}
}
