using System;
using System.ComponentModel;
using System.Globalization;

namespace RalriZo
{
  /// <summary>
  /// Whether bars are cut at their intersections.
  /// </summary>
  public enum DoIsc
  {
    eNo,
    eYes
  }

  /// <summary>
  /// Whether parallel bars lying on each other are intersected too.
  /// </summary>
  public enum IscParlBars
  {
    eNo,
    eYes
  }

  /// <summary>
  /// Project-wide options of the analysis model, kept in the document's extensible storage and
  /// edited in the form's property grid. Lengths in metres, angles in degrees.
  /// </summary>
  public class SapfirFeaOptions
  {
    [Category("Intersection"), DisplayName("Tolerance of intersection")]
    public double fEpsIsc { get; set; } = 0.001;
    [Category("Intersection"), DisplayName("Tolerance of angles")]
    public double fEpsAng { get; set; } = 1;
    [Category("Intersection"), DisplayName("Intersect bars")]
    public DoIsc eIscMethod { get; set; } = DoIsc.eYes;
    [Category("Intersection"), DisplayName("Intersect parallel bars")]
    public IscParlBars eIscParlBars { get; set; } = IscParlBars.eNo;
    [Category("Intersection"), DisplayName("Radius of bar intersection")]
    public double fIscBarR { get; set; }

    [Category("Geometry"), DisplayName("Step of curve approximation")]
    public double fStepAppr { get; set; } = 0.5;
    [Category("Geometry"), DisplayName("Tolerance of coincident nodes")]
    public double fEpsCoinc { get; set; } = 0.001;
    [Category("Geometry"), DisplayName("Tolerance of node union")]
    public double fEpsUnion { get; set; } = 0.001;
    [Category("Geometry"), DisplayName("Lengthening of bars")]
    public double fDLenthenBar { get; set; }

    [Category("Rigid bodies"), DisplayName("Angle of rigid bodies")]
    public double fArbAng { get; set; }
    [Category("Rigid bodies"), DisplayName("Rigid bodies on axes")]
    public bool bArbAxes { get; set; }
    [Category("Rigid bodies"), DisplayName("Rigid bodies on bars")]
    public bool bArbBars { get; set; }

    [Category("Loads"), DisplayName("Step of load discretisation")]
    public double fLoadDiscr { get; set; } = 0.5;
    [Category("Loads"), DisplayName("Radius of loads")]
    public double fLoadR { get; set; }
    [Category("Loads"), DisplayName("Radius of moment loads")]
    public double fLoadRm { get; set; }
    [Category("Loads"), DisplayName("Length of loads")]
    public double fLoadL { get; set; }

    [Category("Materials"), DisplayName("Design code of reinforced concrete")]
    public int iRcNorms { get; set; } = 7;
    [Category("Materials"), DisplayName("Pass default materials by type")]
    public bool bPassDefMats { get; set; }
  }

  public enum TriMethodEnum
  {
    eTriang,
    eQuadAdapt,
    eQuad
  }

  /// <summary>
  /// How bars are divided and plates meshed. The string forms are what the form shows and what
  /// the shared parameters and the document keep; a setter given null or "" keeps the value and
  /// returns true, one given a bad value keeps it and returns false. Lengths in metres.
  /// </summary>
  public class TriOpts
  {
    public double fBarDivStep;
    public TriMethodEnum eTriMethod = TriMethodEnum.eQuadAdapt;
    public double fTriStep = 0.5;
    public double fTriAngle = 20;
    public bool bAddNewPts = true;
    public bool bMakeTriangles;

    public string GetBarDivStepStr() { return Utility.ToStringC_G( fBarDivStep ); }
    public string GetTriStepStr() { return Utility.ToStringC_G( fTriStep ); }
    public string GetTriAngleStr() { return Utility.ToStringC_G( fTriAngle ); }

    public void SetTriMethod( TriMethodEnum eMeth ) { eTriMethod = eMeth; }

    /// <summary>
    /// 0 leaves bars whole.
    /// </summary>
    public bool SetBarDivStepStr( string Str ) { return SetNumber( Str, 0, false, double.MaxValue, ref fBarDivStep ); }

    public bool SetTriStepStr( string Str ) { return SetNumber( Str, 0, true, double.MaxValue, ref fTriStep ); }

    /// <summary>
    /// The smallest angle of a triangle, under 60 degrees.
    /// </summary>
    public bool SetTriAngleStr( string Str ) { return SetNumber( Str, 0, true, 60, ref fTriAngle ); }

    public string GetTriOptsStr()
    {
      return "Method=" + (int)eTriMethod + "; Step=" + GetTriStepStr() + "; Angle=" + GetTriAngleStr() +
             "; AddPoints=" + (bAddNewPts ? 1 : 0) + "; Triangles=" + (bMakeTriangles ? 1 : 0);
    }

    public bool SetTriOptsStr( string Str )
    {
      if( string.IsNullOrEmpty( Str ) ) return true;
      TriOpts T = (TriOpts)MemberwiseClone();
      foreach( string strPart in Str.Split( ';' ) )
      {
        if( strPart.Trim().Length == 0 ) continue;
        string[] KeyVal = strPart.Split( '=' );
        if( KeyVal.Length != 2 ) return false;
        string strVal = KeyVal[1].Trim();
        int i;
        bool bOk;
        switch( KeyVal[0].Trim() )
        {
          case "Method":
            bOk = int.TryParse( strVal, out i ) && Enum.IsDefined( typeof(TriMethodEnum), i );
            if( bOk ) T.eTriMethod = (TriMethodEnum)i;
            break;
          case "Step": bOk = strVal.Length > 0 && T.SetTriStepStr( strVal ); break;
          case "Angle": bOk = strVal.Length > 0 && T.SetTriAngleStr( strVal ); break;
          case "AddPoints": bOk = strVal == "0" || strVal == "1"; T.bAddNewPts = strVal == "1"; break;
          case "Triangles": bOk = strVal == "0" || strVal == "1"; T.bMakeTriangles = strVal == "1"; break;
          default: bOk = false; break;
        }
        if( !bOk ) return false;
      }
      eTriMethod = T.eTriMethod;
      fTriStep = T.fTriStep;
      fTriAngle = T.fTriAngle;
      bAddNewPts = T.bAddNewPts;
      bMakeTriangles = T.bMakeTriangles;
      return true;
    }

    /// <summary>
    /// Reads a number written with a point or a comma; it must be over fMin (or equal to it, if
    /// not bMinExcl) and under fMax.
    /// </summary>
    static bool SetNumber( string Str, double fMin, bool bMinExcl, double fMax, ref double fDst )
    {
      if( string.IsNullOrEmpty( Str ) ) return true;
      double f;
      if( !double.TryParse( Str.Trim().Replace( ',', '.' ), NumberStyles.Float, CultureInfo.InvariantCulture, out f ) )
      {
        return false;
      }
      if( f < fMin || (bMinExcl && f == fMin) || f >= fMax ) return false;
      fDst = f;
      return true;
    }
  }
}
