// Plays the host's part (stand-in for Revit): opens a model file as the active document, runs the
// add-in's command as the host runs an external command, and keeps the host's message loop going
// while the add-in's windows are open, running each raised external event's handler when idle.
// The model file's select lines give the user's selection when the command starts.
//   RevitHost.exe <model file>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalriZo;

namespace RevitHost
{
  public static class Program
  {
    [STAThread]
    static int Main( string[] Args )
    {
      if( Args.Length != 1 )
      {
        Console.Error.WriteLine( "Usage: RevitHost <model file>" );
        return 2;
      }
      List<ElementId> Sel = new List<ElementId>();
      UIApplication App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), ModelReader.Read( Args[0], Sel ) );
      App.ActiveUIDocument.Selection.SetElementIds( Sel );
      string strMsg = "";
      Result Res = RunCommand( App, ref strMsg );
      if( Res != Result.Succeeded )
      {
        Console.Error.WriteLine( strMsg );
        return 1;
      }
      RunLoop( App );
      return 0;
    }

    /// <summary>
    /// The host's call of the add-in's external command, with an empty selection.
    /// </summary>
    public static Result RunCommand( UIApplication App, ref string strMsg )
    {
      IExternalCommand Cmd = new ExportToLira();
      return Cmd.Execute( new ExternalCommandData( App ), ref strMsg, new ElementSet() );
    }

    /// <summary>
    /// The host's message loop: each time it is idle it runs the pending external events; it
    /// returns when no add-in window (one whose type is not the host's or WinForms' own) is open.
    /// </summary>
    public static void RunLoop( UIApplication App )
    {
      EventHandler OnIdle = ( s, e ) =>
      {
        App.RunPendingExternalEvents();
        if( !Application.OpenForms.Cast<Form>().Any( f => f.GetType().Assembly != typeof(Form).Assembly ) )
        {
          Application.ExitThread();
        }
      };
      Application.Idle += OnIdle;
      try
      {
        Application.Run();
      }
      finally
      {
        Application.Idle -= OnIdle;
      }
    }
  }
}
