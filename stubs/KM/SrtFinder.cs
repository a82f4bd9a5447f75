// Stand-in for the KM library: the set of SRT assortment files to look profiles up in, and the
// SRT writer.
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

    public IList<string> Files { get { return m_Files.AsReadOnly(); } }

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
      // Callers build paths with '\'; on other systems it is turned into the local separator.
      if( Path.DirectorySeparatorChar != '\\' ) strMask = strMask.Replace( '\\', Path.DirectorySeparatorChar );
      string strDir = Path.GetDirectoryName( strMask );
      if( string.IsNullOrEmpty( strDir ) ) strDir = ".";
      if( !Directory.Exists( strDir ) ) return 0;
      Regex Re = new Regex( "^" + Regex.Escape( Path.GetFileName( strMask ) ).Replace( @"\*", ".*" ).Replace( @"\?", "." ) + "$",
                            RegexOptions.IgnoreCase );
      string[] Found = Directory.GetFiles( strDir );
      Array.Sort( Found, StringComparer.OrdinalIgnoreCase );
      int Cnt = 0;
      foreach( string strFile in Found )
      {
        string strFull = Path.GetFullPath( strFile );
        if( Re.IsMatch( Path.GetFileName( strFile ) ) && !m_Files.Contains( strFull ) )
        {
          m_Files.Add( strFull );
          Cnt++;
        }
      }
      return Cnt;
    }
  }

  [ProgId("Km.SrtWriter")]
  public class SrtWriter
  {
  }
}
