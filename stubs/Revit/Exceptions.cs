// Stands in for the Revit API (Autodesk.Revit.Exceptions): what the stand-in host throws when an
// add-in changes a document outside an open transaction.
namespace Autodesk.Revit.Exceptions
{
  public class InvalidOperationException : System.InvalidOperationException
  {
    public InvalidOperationException( string Msg ) : base( Msg ) {}
  }
}
