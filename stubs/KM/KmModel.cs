// Stand-in for the KM library: the analysis model. It keeps what it is given and writes it as
// plain text; intersection and meshing belong to the analysis program and are only recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace KM
{
  public class KmList<T> : IEnumerable<T>
  {
    internal readonly List<T> m_Items = new List<T>();

    public int Count { get { return m_Items.Count; } }

    public IEnumerator<T> GetEnumerator() { return m_Items.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return m_Items.GetEnumerator(); }
  }

  public struct KmGridLine
  {
    public string Name;
    public Line2D Ln;
  }

  public class KmGridAxes : KmList<KmGridLine>
  {
    public void AddGridLine( string strName, ref Line2D Ln )
    {
      KmGridLine Axis;
      Axis.Name = strName;
      Axis.Ln = Ln;
      m_Items.Add( Axis );
    }
  }

  /// <summary>
  /// Sections get ids 1, 2, ... in the order they are added; a section is held once.
  /// </summary>
  public class KmSectionList<T> : KmList<T> where T : class
  {
    public int Add( T Sec )
    {
      if( Sec == null ) throw new ArgumentNullException( "Sec" );
      int Id = GetId( Sec );
      if( Id != 0 ) return Id;
      m_Items.Add( Sec );
      return m_Items.Count;
    }

    /// <summary>
    /// The id of the section, 0 if it is not in the model.
    /// </summary>
    public int GetId( T Sec )
    {
      return m_Items.IndexOf( Sec ) + 1;
    }
  }

  public class KmBeamSections : KmSectionList<KmBeamSection> { }

  public class KmPlateSections : KmSectionList<KmPlateSection> { }

  public class KmBeams : KmList<KmBeam>
  {
    readonly KmBeamSections m_Secs;

    internal KmBeams( KmBeamSections Secs ) { m_Secs = Secs; }

    /// <summary>
    /// Adds a bar. A section not yet in the model is added when bAddSection is set, else refused.
    /// </summary>
    public KmBeam Add( KmBeamSection Sec, ref KmBeamPos Pos, bool bAddSection )
    {
      if( Sec == null ) throw new ArgumentNullException( "Sec" );
      if( m_Secs.GetId( Sec ) == 0 )
      {
        if( !bAddSection ) throw new ArgumentException( "The section is not in the model", "Sec" );
        m_Secs.Add( Sec );
      }
      KmBeam B = new KmBeam();
      B.Section = Sec;
      B.Pos = Pos;
      m_Items.Add( B );
      B.Id = m_Items.Count;
      return B;
    }
  }

  public class KmPlates : KmList<KmPlate>
  {
    readonly KmPlateSections m_Secs;

    internal KmPlates( KmPlateSections Secs ) { m_Secs = Secs; }

    /// <summary>
    /// Adds a plate bounded by Conts (outline first, then holes); its section, if any, is added
    /// to the model when missing.
    /// </summary>
    public KmPlate Add( KmPlateSection Sec, KmContour[] Conts, KmUcs Ucs )
    {
      if( Conts == null || Conts.Length == 0 ) throw new ArgumentException( "A plate needs a contour", "Conts" );
      if( Sec != null ) m_Secs.Add( Sec );
      KmPlate P = new KmPlate();
      P.Section = Sec;
      P.Contours = Conts;
      P.Ucs = Ucs;
      m_Items.Add( P );
      P.Id = m_Items.Count;
      return P;
    }
  }

  [ProgId("Km.KmModel")]
  public class KmModel
  {
    public KmGridAxes GridAxes { get; private set; }
    public KmBeamSections BeamSections { get; private set; }
    public KmBeams Beams { get; private set; }
    public KmPlateSections PlateSections { get; private set; }
    public KmPlates Plates { get; private set; }

    public KmModel()
    {
      InitNew();
    }

    /// <summary>
    /// Empties the model.
    /// </summary>
    public void InitNew()
    {
      GridAxes = new KmGridAxes();
      BeamSections = new KmBeamSections();
      Beams = new KmBeams( BeamSections );
      PlateSections = new KmPlateSections();
      Plates = new KmPlates( PlateSections );
    }

    public void SaveS2L( string strFile, bool bIntersect, bool bMesh )
    {
      Save( strFile, "S2L intersect=" + (bIntersect ? 1 : 0) + " mesh=" + (bMesh ? 1 : 0) );
    }

    public void SaveLiraKm( string strFile )
    {
      Save( strFile, "LiraKm" );
    }

    void Save( string strFile, string strHeader )
    {
      // Callers build paths with '\'; on other systems it is turned into the local separator.
      if( Path.DirectorySeparatorChar != '\\' ) strFile = strFile.Replace( '\\', Path.DirectorySeparatorChar );
      using( StreamWriter W = new StreamWriter( strFile, false, new UTF8Encoding( false ) ) )
      {
        W.WriteLine( "KM " + strHeader );
        W.WriteLine( "AXES " + GridAxes.Count );
        foreach( KmGridLine Axis in GridAxes )
        {
          W.WriteLine( "AXIS " + Q( Axis.Name ) + " " + P( Axis.Ln.Pt1 ) + " " + P( Axis.Ln.Pt2 ) );
        }
        W.WriteLine( "SECTIONS " + BeamSections.Count );
        foreach( KmBeamSection Sec in BeamSections )
        {
          string Str = "SECTION " + BeamSections.GetId( Sec ) + " " + Q( Sec.Name );
          KmLiraBeamSection LSec = Sec as KmLiraBeamSection;
          if( LSec != null )
          {
            if( (int)LSec.StdType != -1 )
            {
              KmStdDims D = LSec.StdDims;
              Str += " STD " + LSec.StdType + " B=" + N( D.B ) + " H=" + N( D.H ) + " B1=" + N( D.B1 ) + " H1=" + N( D.H1 ) +
                     " B2=" + N( D.B2 ) + " H2=" + N( D.H2 ) + " H3=" + N( D.H3 );
            }
            if( LSec.SteelType != KmLiraSectionSteelEnum.kNone )
            {
              Str += " STEEL " + LSec.SteelType + " " + Q( LSec.SteelSection );
            }
            Str += " METAL=" + (LSec.Material.IsMetal ? 1 : 0);
          }
          W.WriteLine( Str );
        }
        W.WriteLine( "PLATESECTIONS " + PlateSections.Count );
        foreach( KmPlateSection Sec in PlateSections )
        {
          W.WriteLine( "PLATESECTION " + PlateSections.GetId( Sec ) + " " + Q( Sec.Name ) + " THICKNESS=" + N( Sec.Thickness ) +
                       " METAL=" + (Sec.Material.IsMetal ? 1 : 0) );
        }
        W.WriteLine( "BARS " + Beams.Count );
        foreach( KmBeam B in Beams )
        {
          W.WriteLine( "BAR " + B.Id + " SECTION=" + BeamSections.GetId( B.Section ) + " BEG=" + P( B.Pos.Beg ) + " END=" + P( B.Pos.End ) +
                       " FI=" + N( B.Pos.Fi ) + " PART=" + Q( B.Part ) + XData( B ) );
        }
        W.WriteLine( "PLATES " + Plates.Count );
        foreach( KmPlate Pl in Plates )
        {
          W.WriteLine( "PLATE " + Pl.Id + " SECTION=" + (Pl.Section == null ? 0 : PlateSections.GetId( Pl.Section )) + " PART=" + Q( Pl.Part ) +
                       XData( Pl ) );
          foreach( KmContour Con in Pl.Contours )
          {
            StringBuilder Sb = new StringBuilder( "CONTOUR " + Con.Points.Count );
            foreach( Point3D Pt in Con.Points ) Sb.Append( " " ).Append( P( Pt ) );
            W.WriteLine( Sb.ToString() );
          }
        }
      }
    }

    static string XData( KmElement El )
    {
      StringBuilder Sb = new StringBuilder();
      foreach( KeyValuePair<byte,object> Item in El.m_Items )
      {
        Sb.Append( " X" ).Append( Item.Key ).Append( '=' );
        if( Item.Value is string ) Sb.Append( Q( (string)Item.Value ) );
        else if( Item.Value is IFormattable ) Sb.Append( ((IFormattable)Item.Value).ToString( null, CultureInfo.InvariantCulture ) );
        else Sb.Append( Q( Item.Value.ToString() ) );
      }
      return Sb.ToString();
    }

    static string N( double f )
    {
      return f.ToString( "G", CultureInfo.InvariantCulture );
    }

    static string P( Point2D Pt )
    {
      return N( Pt.x ) + " " + N( Pt.y );
    }

    static string P( Point3D Pt )
    {
      return N( Pt.x ) + " " + N( Pt.y ) + " " + N( Pt.z );
    }

    static string Q( string Str )
    {
      if( Str == null ) Str = "";
      return "\"" + Str.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" ).Replace( "\r", "\\r" ).Replace( "\n", "\\n" ) + "\"";
    }
  }
}
