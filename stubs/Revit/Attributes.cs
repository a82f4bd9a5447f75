// Stands in for the Revit API (Autodesk.Revit.Attributes): the attributes an external command
// carries to tell the host how it handles transactions and regeneration.
using System;

namespace Autodesk.Revit.Attributes
{
  public enum TransactionMode { Manual }

  public enum RegenerationOption { Manual }

  [AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = false )]
  public class TransactionAttribute : Attribute
  {
    public TransactionAttribute( TransactionMode Mode ) { this.Mode = Mode; }
    public TransactionMode Mode { get; }
  }

  [AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = false )]
  public class RegenerationAttribute : Attribute
  {
    public RegenerationAttribute( RegenerationOption Option ) { this.Option = Option; }
    public RegenerationOption Option { get; }
  }
}
