// Stands in for the analysis program's viewer and modeller, the system's text editor and the help
// viewer (host programs): it notes the name it was started under and its arguments in opened.log
// beside itself, then exits. Programs started at once take turns through opened.log.lock, so that
// no line is lost.
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Viewers
{
  public static class Program
  {
    static int Main( string[] Args )
    {
      string strExe = Assembly.GetEntryAssembly().Location;
      string strLine = Path.GetFileNameWithoutExtension( strExe ) + "\t" + string.Join( "\t", Args ) + Environment.NewLine;
      string strLog = Path.Combine( Path.GetDirectoryName( strExe ), "opened.log" );
      // A lock left by a program that died is taken over after 10 s.
      for( int i = 0; i < 200; i++ )
      {
        try
        {
          new FileStream( strLog + ".lock", FileMode.CreateNew ).Dispose();
          break;
        }
        catch( IOException )
        {
          Thread.Sleep( 50 );
        }
      }
      try
      {
        File.AppendAllText( strLog, strLine );
      }
      finally
      {
        File.Delete( strLog + ".lock" );
      }
      return 0;
    }
  }
}
