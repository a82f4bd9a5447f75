// Stands in for the Revit API (Autodesk.Revit.UI.Events, Autodesk.Revit.DB.Events): the add-in
// imports these namespaces but handles no host event, so each holds only the argument type of
// the host's idle and document-changed notifications.
using System;

namespace Autodesk.Revit.UI.Events
{
  public class IdlingEventArgs : EventArgs {}
}

namespace Autodesk.Revit.DB.Events
{
  public class DocumentChangedEventArgs : EventArgs {}
}
