using System;

namespace RalriZo.Exceptions
{
  /// <summary>
  /// A problem with one element during export; the cause and the element's name tell the user
  /// what to fix, and ExceptionComparer groups equal ones in the error list.
  /// </summary>
  public class ExportToLiraException : Exception
  {
    public enum Coz
    {
      kUnkSecType,
      kUnbCenter,
      kPlateNoCurves
    }

    public ExportToLiraException( Coz eCause, string strName )
      : base( CauseText( eCause ) + (string.IsNullOrEmpty( strName ) ? "" : ": " + strName) )
    {
      Cause = eCause;
    }

    public Coz Cause { get; }

    static string CauseText( Coz eCause )
    {
      switch( eCause )
      {
        case Coz.kUnkSecType: return "Unknown section type, a default section is used";
        case Coz.kUnbCenter: return "The axis of the element is unbounded";
        default: return "The plate has no contour";
      }
    }
  }
}
