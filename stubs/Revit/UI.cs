// Stands in for the Revit API (Autodesk.Revit.UI): the host application, its active document,
// the user's selection, external commands and external events. External events raised by an
// add-in wait in a queue until the host's idle loop (RunPendingExternalEvents) runs them. The
// host has a main window, open while the host runs, that owns the add-in's modeless windows.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
  public enum Result { Failed = -1, Succeeded = 0 }

  public interface IExternalCommand
  {
    Result Execute( ExternalCommandData commandData, ref string message, ElementSet elements );
  }

  public class ExternalCommandData
  {
    public ExternalCommandData( UIApplication App ) { Application = App; }
    public UIApplication Application { get; }
  }

  public class UIApplication
  {
    readonly System.Windows.Forms.Form m_MainWnd;

    public UIApplication( ApplicationServices.Application App, Document ActiveDoc )
    {
      Application = App;
      ActiveUIDocument = ActiveDoc == null ? null : new UIDocument( ActiveDoc );
      m_MainWnd = new System.Windows.Forms.Form();
      m_MainWnd.Text = ActiveDoc == null ? "Host" : ActiveDoc.Title;
      m_MainWnd.Show();
    }

    public ApplicationServices.Application Application { get; }
    public UIDocument ActiveUIDocument { get; }

    /// <summary>
    /// The host's idle loop: runs the handlers of the external events raised so far, each once,
    /// in raising order. Returns how many ran.
    /// </summary>
    public int RunPendingExternalEvents()
    {
      int n = 0;
      while( ExternalEvent.s_Pending.Count > 0 )
      {
        ExternalEvent Ev = ExternalEvent.s_Pending.Dequeue();
        Ev.m_bPending = false;
        if( Ev.m_Handler != null )
        {
          Ev.m_Handler.Execute( this );
          n++;
        }
      }
      return n;
    }
  }

  public class UIDocument
  {
    public UIDocument( Document Doc )
    {
      Document = Doc;
      Selection = new Selection.Selection();
    }
    public Document Document { get; }
    public Selection.Selection Selection { get; }
  }

  public interface IExternalEventHandler
  {
    void Execute( UIApplication app );
  }

  public enum ExternalEventRequest { Accepted, Pending, Denied }

  public class ExternalEvent : IDisposable
  {
    internal static readonly Queue<ExternalEvent> s_Pending = new Queue<ExternalEvent>();
    internal IExternalEventHandler m_Handler;
    internal bool m_bPending;

    ExternalEvent( IExternalEventHandler Handler ) { m_Handler = Handler; }

    public static ExternalEvent Create( IExternalEventHandler Handler )
    {
      if( Handler == null ) throw new ArgumentNullException( nameof(Handler) );
      return new ExternalEvent( Handler );
    }

    public ExternalEventRequest Raise()
    {
      if( m_Handler == null ) return ExternalEventRequest.Denied;
      if( m_bPending ) return ExternalEventRequest.Pending;
      m_bPending = true;
      s_Pending.Enqueue( this );
      return ExternalEventRequest.Accepted;
    }

    public void Dispose()
    {
      m_Handler = null;
    }
  }
}

namespace Autodesk.Revit.UI.Selection
{
  public class Selection
  {
    List<ElementId> m_Ids = new List<ElementId>();

    public ICollection<ElementId> GetElementIds() { return new List<ElementId>( m_Ids ); }

    public void SetElementIds( ICollection<ElementId> Ids ) { m_Ids = new List<ElementId>( Ids ); }
  }
}
