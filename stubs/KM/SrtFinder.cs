// Stand-in for the KM library: the set of SRT assortment files to look profiles and steels up
// in, and the SRT writer; both read and write the files through the .srt container (SrtFile).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace KM
{
  [ProgId("Km.SrtFinder")]
  public class SrtFinder
  {
    readonly List<string> m_Files = new List<string>();
    readonly Dictionary<string,KeyValuePair<DateTime,SrtContainer>> m_Conts = new Dictionary<string,KeyValuePair<DateTime,SrtContainer>>();

    public void CloseFiles()
    {
      m_Files.Clear();
    }

    /// <summary>
    /// Adds the files that match strMask (a folder and a file pattern with * and ?, matched
    /// without regard to case). Returns how many were added; a missing folder adds none.
    /// </summary>
    public int OpenFiles( string strMask )
    {
      strMask = LocalPath( strMask );
      string strDir = Path.GetDirectoryName( strMask );
      if( string.IsNullOrEmpty( strDir ) ) strDir = ".";
      if( !Directory.Exists( strDir ) ) return 0;
      Regex Re = new Regex( "^" + Regex.Escape( Path.GetFileName( strMask ) ).Replace( @"\*", ".*" ).Replace( @"\?", "." ) + "$",
                            RegexOptions.IgnoreCase );
      string[] Found = Directory.GetFiles( strDir );
      Array.Sort( Found, StringComparer.OrdinalIgnoreCase );
      int iCnt = 0;
      foreach( string strFile in Found )
      {
        string strFull = Path.GetFullPath( strFile );
        if( Re.IsMatch( Path.GetFileName( strFile ) ) && !m_Files.Contains( strFull ) )
        {
          m_Files.Add( strFull );
          iCnt++;
        }
      }
      return iCnt;
    }

    /// <summary>
    /// The first opened file of the kind of eProf that holds a profile named strName (case and
    /// spaces aside); files whose name is strFileHint (with or without its extension) are searched
    /// first. Null when none has it; files that cannot be read are passed over.
    /// </summary>
    public string FindProfile( SrtProfEnum eProf, string strName, string strFileHint )
    {
      if( string.IsNullOrEmpty( strName ) ) return null;
      List<string> Order = new List<string>( m_Files );
      if( !string.IsNullOrEmpty( strFileHint ) )
      {
        string strHint = Path.GetFileNameWithoutExtension( LocalPath( strFileHint ) );
        Order.Sort( ( a, b ) => IsHint( b, strHint ).CompareTo( IsHint( a, strHint ) ) );
      }
      int[] Kinds = KindCodes( eProf );
      foreach( string strFile in Order )
      {
        SrtContainer C = Get( strFile );
        if( C == null || Array.IndexOf( Kinds, C.Kind ) < 0 ) continue;
        for( int i = 0; i < C.ProfCount; i++ )
        {
          if( SameName( C.GetProfName( i ), strName ) ) return strFile;
        }
      }
      return null;
    }

    /// <summary>
    /// The name of the steel of strFile named strName (case and spaces aside), else of its first
    /// steel; null when the file has no steel.
    /// </summary>
    public string FindSteel( string strFile, string strName )
    {
      SrtContainer C = Get( LocalPath( strFile ) );
      if( C == null || C.SteelCount == 0 ) return null;
      for( int i = 0; i < C.SteelCount; i++ )
      {
        if( SameName( C.GetSteelName( i ), strName ) ) return C.GetSteelName( i );
      }
      return C.GetSteelName( 0 );
    }

    /// <summary>
    /// The kind codes of the .srt files that hold profiles of eProf (the code a database is made
    /// with: (profile type + 1) x 100; open-based I-beams 10003). Plates of all shapes are sheets.
    /// </summary>
    public static int[] KindCodes( SrtProfEnum eProf )
    {
      switch( eProf )
      {
        case SrtProfEnum.ref_SrtProfEnum_Angle: return new[] { 100 };
        case SrtProfEnum.ref_SrtProfEnum_Angle_unequal: return new[] { 200 };
        case SrtProfEnum.ref_SrtProfEnum_DoubleT_Symmetrical: return new[] { 300, 10003 };
        case SrtProfEnum.ref_SrtProfEnum_Channel: return new[] { 400 };
        case SrtProfEnum.ref_SrtProfEnum_Tavr: return new[] { 600 };
        case SrtProfEnum.ref_SrtProfEnum_Pipe: return new[] { 700 };
        case SrtProfEnum.ref_SrtProfEnum_Tabe: return new[] { 800 };
        case SrtProfEnum.ref_SrtProfEnum_Tabe_With_Flanges: return new[] { 900 };
        case SrtProfEnum.ref_SrtProfEnum_C_Like: return new[] { 1000 };
        case SrtProfEnum.ref_SrtProfEnum_Round: return new[] { 1100 };
        case SrtProfEnum.ref_SrtProfEnum_Square: return new[] { 1200 };
        case SrtProfEnum.ref_SrtProfEnum_Z_Like: return new[] { 1400 };
        default: return new[] { 500 };
      }
    }

    internal static bool SameName( string A, string B )
    {
      return string.Equals( (A ?? "").Replace( " ", "" ), (B ?? "").Replace( " ", "" ), StringComparison.OrdinalIgnoreCase );
    }

    /// <summary>
    /// Callers build paths with '\'; on other systems it is turned into the local separator.
    /// </summary>
    internal static string LocalPath( string strPath )
    {
      return Path.DirectorySeparatorChar != '\\' ? strPath.Replace( '\\', Path.DirectorySeparatorChar ) : strPath;
    }

    static int IsHint( string strFile, string strHint )
    {
      return string.Equals( Path.GetFileNameWithoutExtension( strFile ), strHint, StringComparison.OrdinalIgnoreCase ) ? 1 : 0;
    }

    /// <summary>
    /// The file read back, again when it changed since; null when it is no .srt file.
    /// </summary>
    SrtContainer Get( string strFile )
    {
      if( !File.Exists( strFile ) ) return null;
      DateTime Time = File.GetLastWriteTimeUtc( strFile );
      KeyValuePair<DateTime,SrtContainer> Entry;
      if( !m_Conts.TryGetValue( strFile, out Entry ) || Entry.Key != Time )
      {
        SrtContainer C;
        try { C = SrtContainer.Open( strFile ); }
        catch( Exception e ) when( e is InvalidDataException || e is EndOfStreamException || e is IOException ) { C = null; }
        m_Conts[strFile] = Entry = new KeyValuePair<DateTime,SrtContainer>( Time, C );
      }
      return Entry.Value;
    }
  }

  /// <summary>
  /// Writes profiles and steels into one .srt file (of one profile kind) through the .srt
  /// container's writer; what the file already holds is kept.
  /// </summary>
  [ProgId("Km.SrtWriter")]
  public class SrtWriter
  {
    SrtContainer m_Cont;
    readonly List<string> m_Profs = new List<string>();
    readonly List<string> m_Steels = new List<string>();

    public string FileName { get; private set; }

    /// <summary>
    /// Starts on strFile: an existing file is read back first, else a new one of the kind of eProf
    /// is begun. Nothing is written before Save.
    /// </summary>
    public void Open( string strFile, SrtProfEnum eProf )
    {
      FileName = SrtFinder.LocalPath( strFile );
      m_Profs.Clear();
      m_Steels.Clear();
      m_Cont = new SrtContainer( SrtFinder.KindCodes( eProf )[0] );
      // A new file has the four steel property groups the section editor starts a database with.
      m_Cont.SteelPropCount = 4;
      if( !File.Exists( FileName ) ) return;
      SrtContainer Old = SrtContainer.Open( FileName );
      m_Cont.Kind = Old.Kind;
      m_Cont.MatId = Old.MatId;
      m_Cont.SteelPropCount = Old.SteelPropCount;
      m_Cont.Sort = Old.Sort;
      m_Cont.SortCost = Old.SortCost;
      m_Cont.E = Old.E;
      m_Cont.G = Old.G;
      m_Cont.Ro = Old.Ro;
      for( int i = 0; i < Old.ProfCount; i++ )
      {
        m_Cont.AddProf( Old.GetProfName( i ), Old.GetProf( i ), Old.GetProfKccName( i ), Old.GetProfKccData( i ) );
        m_Profs.Add( Old.GetProfName( i ) );
      }
      for( int i = 0; i < Old.SteelCount; i++ )
      {
        m_Cont.AddSteel( Old.GetSteelName( i ), Old.GetSteelNorm( i ), Old.GetSteel( i ) );
        m_Steels.Add( Old.GetSteelName( i ) );
      }
      for( int i = 0; i < Old.CombCount; i++ )
      {
        m_Cont.AddComb( Old.GetCombProf( i ), Old.GetCombSteel( i ), Old.GetComb( i ) );
      }
    }

    public bool HasProfile( string strName ) { return m_Profs.Exists( s => SrtFinder.SameName( s, strName ) ); }
    public bool HasSteel( string strName ) { return m_Steels.Exists( s => SrtFinder.SameName( s, strName ) ); }

    /// <summary>
    /// Adds a profile given by its dimensions in mm; they go into the record's slots of height,
    /// width, web, flange and the two radii, in cm as the records keep them.
    /// </summary>
    public void AddProfile( string strName, float H, float B, float Tw, float Tf, float R, float r1 )
    {
      SrtProfData3 Rec = default(SrtProfData3);
      Rec.Work6 = H / 10;
      Rec.bf = B / 10;
      Rec.Work10 = Tw / 10;
      Rec.tf = Tf / 10;
      Rec.rm = R / 10;
      Rec.rb = r1 / 10;
      m_Cont.AddProf( strName, Rec, "", null );
      m_Profs.Add( strName );
    }

    /// <summary>
    /// Adds a steel grade with no strength data.
    /// </summary>
    public void AddSteel( string strName, string strNorm )
    {
      m_Cont.AddSteel( strName, strNorm ?? "", default(SrtSteelData5) );
      m_Steels.Add( strName );
    }

    public void Save()
    {
      m_Cont.Save( FileName );
    }
  }
}
