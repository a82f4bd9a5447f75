using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace RalriZo
{
  /// <summary>
  /// Folders of the analysis program (through KM), the language, and number text.
  /// </summary>
  public static class Utility
  {
    public static object GetKmDirs()
    {
      return KmCreator.New( "Km.KmLiraDirectories" );
    }

    public static string GetDir( LiraDirEnum eDir )
    {
      return ((IKmLiraDirectories)GetKmDirs()).GetDir( eDir );
    }

    /// <summary>
    /// The culture name of the host's user interface, which the add-in follows.
    /// </summary>
    public static string GetLang()
    {
      return CultureInfo.CurrentUICulture.Name;
    }

    /// <summary>
    /// Culture-invariant "G" text, e.g. 0.5 gives "0.5" whatever the user's decimal separator.
    /// </summary>
    public static string ToStringC_G( double f )
    {
      return f.ToString( "G", CultureInfo.InvariantCulture );
    }

    /// <summary>
    /// As for double, with the float's own digits, so 300.5f gives "300.5".
    /// </summary>
    public static string ToStringC_G( float f )
    {
      return f.ToString( "G", CultureInfo.InvariantCulture );
    }
  }

  /// <summary>
  /// Export settings kept in KmRst.ini of the settings folder, the file the form's Options
  /// buttons open. A line "Srt=mask" names extra SRT files, relative to the data base folder.
  /// </summary>
  public class ExportOptions
  {
    readonly List<string> m_SrtList = new List<string>();

    public IEnumerable<string> SrtList { get { return m_SrtList; } }

    public void LoadFromIni()
    {
      m_SrtList.Clear();
      string strFile = Path.Combine( Utility.GetDir( LiraDirEnum.kSett ), "KmRst.ini" );
      if( !File.Exists( strFile ) ) return;
      foreach( string strLine in File.ReadAllLines( strFile ) )
      {
        int iEq = strLine.IndexOf( '=' );
        if( iEq > 0 && strLine.Substring( 0, iEq ).Trim().Equals( "Srt", StringComparison.OrdinalIgnoreCase ) )
        {
          string strVal = strLine.Substring( iEq + 1 ).Trim();
          if( strVal.Length > 0 ) m_SrtList.Add( strVal );
        }
      }
    }
  }
}
