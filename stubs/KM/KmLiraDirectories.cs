// Stand-in for the KM library: the folders of the analysis program, all under one root.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace KM
{
  public interface IKmLiraDirectories
  {
    string GetDir( LiraDirEnum eDir );
  }

  /// <summary>
  /// The root is the environment variable LIRA_ROOT, else the first line of LiraRoot.txt beside
  /// KM.dll, else a LiraRoot folder in the temp dir. Each folder is created when first asked for.
  /// </summary>
  [ProgId("Km.KmLiraDirectories")]
  public class KmLiraDirectories : IKmLiraDirectories
  {
    public const string ROOT_VAR = "LIRA_ROOT";
    public const string ROOT_FILE = "LiraRoot.txt";

    public string GetDir( LiraDirEnum eDir )
    {
      string strSub;
      switch( eDir )
      {
        case LiraDirEnum.kBin: strSub = "Bin"; break;
        case LiraDirEnum.kInBin: strSub = "InBin"; break;
        case LiraDirEnum.kDb: strSub = "Db"; break;
        case LiraDirEnum.kSett: strSub = "Settings"; break;
        case LiraDirEnum.kUtils: strSub = "Utils"; break;
        default: throw new ArgumentOutOfRangeException( "eDir" );
      }
      string strDir = Path.Combine( GetRoot(), strSub );
      Directory.CreateDirectory( strDir );
      return strDir;
    }

    public static string GetRoot()
    {
      string strRoot = Environment.GetEnvironmentVariable( ROOT_VAR );
      if( !string.IsNullOrWhiteSpace( strRoot ) ) return strRoot.Trim();
      string strAsm = typeof(KmLiraDirectories).Assembly.Location;
      string strFile = strAsm.Length > 0 ? Path.Combine( Path.GetDirectoryName( strAsm ), ROOT_FILE ) : null;
      if( strFile != null && File.Exists( strFile ) )
      {
        foreach( string strLine in File.ReadAllLines( strFile ) )
        {
          if( strLine.Trim().Length > 0 ) return strLine.Trim();
        }
      }
      return Path.Combine( Path.GetTempPath(), "LiraRoot" );
    }
  }
}
