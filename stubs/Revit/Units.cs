// Stands in for the Revit API (Autodesk.Revit.DB): identifiers of data types, parameter groups
// and units, compared by their text.
using System;

namespace Autodesk.Revit.DB
{
  public class ForgeTypeId : IEquatable<ForgeTypeId>
  {
    public ForgeTypeId( string TypeId ) { this.TypeId = TypeId ?? ""; }
    public string TypeId { get; }

    public bool Equals( ForgeTypeId Other ) { return Other != null && Other.TypeId == TypeId; }
    public override bool Equals( object Obj ) { return Equals( Obj as ForgeTypeId ); }
    public override int GetHashCode() { return TypeId.GetHashCode(); }
    public override string ToString() { return TypeId; }
  }

  public static class SpecTypeId
  {
    /// <summary>
    /// In this stub the identifiers are short fixed strings; Revit's own TypeId values are longer
    /// namespaced strings, so only comparisons between these properties hold.
    /// </summary>
    public static ForgeTypeId Length { get; } = new ForgeTypeId( "spec:length" );
    public static ForgeTypeId Angle { get; } = new ForgeTypeId( "spec:angle" );
    public static ForgeTypeId Number { get; } = new ForgeTypeId( "spec:number" );

    public static class String
    {
      public static ForgeTypeId Text { get; } = new ForgeTypeId( "spec:text" );
    }

    public static class Boolean
    {
      public static ForgeTypeId YesNo { get; } = new ForgeTypeId( "spec:yesno" );
    }

    public static class Int
    {
      public static ForgeTypeId Integer { get; } = new ForgeTypeId( "spec:integer" );
    }
  }

  public static class GroupTypeId
  {
    public static ForgeTypeId StructuralAnalysis { get; } = new ForgeTypeId( "group:structuralanalysis" );
  }

  public static class UnitTypeId
  {
    public static ForgeTypeId General { get; } = new ForgeTypeId( "unit:general" );
  }
}
