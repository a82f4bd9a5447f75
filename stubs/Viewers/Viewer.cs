// Stands in for the analysis program's viewer and modeller, the system's text editor and the help
// viewer (host programs): it notes the name it was started under and its arguments in opened.log
// beside itself, then exits.
using System;
using System.IO;
using System.Reflection;

namespace Viewers
{
  public static class Program
  {
    static int Main( string[] Args )
    {
      string strExe = Assembly.GetEntryAssembly().Location;
      string strLine = Path.GetFileNameWithoutExtension( strExe ) + "\t" + string.Join( "\t", Args ) + Environment.NewLine;
      File.AppendAllText( Path.Combine( Path.GetDirectoryName( strExe ), "opened.log" ), strLine );
      return 0;
    }
  }
}
