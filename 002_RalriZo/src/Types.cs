using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using RalriZo.Exceptions;

namespace RalriZo
{
  /// <summary>
  /// A sorted map whose indexer, like std::map::operator[], creates the value of a missing key.
  /// </summary>
  public class Map<K,V> : SortedDictionary<K,V> where V : new()
  {
    public Map( IComparer<K> Cmp ) : base( Cmp ) {}

    public new V this[K Key]
    {
      get
      {
        V Val;
        if( !TryGetValue( Key, out Val ) )
        {
          Val = new V();
          base[Key] = Val;
        }
        return Val;
      }
      set { base[Key] = value; }
    }
  }

  /// <summary>
  /// Orders errors by cause, then by text, so equal problems of many elements share one entry.
  /// </summary>
  public class ExceptionComparer : IComparer<Exception>
  {
    public int Compare( Exception A, Exception B )
    {
      if( ReferenceEquals( A, B ) ) return 0;
      if( A == null ) return -1;
      if( B == null ) return 1;
      ExportToLiraException Ea = A as ExportToLiraException, Eb = B as ExportToLiraException;
      int iRes = (Ea == null ? -1 : (int)Ea.Cause).CompareTo( Eb == null ? -1 : (int)Eb.Cause );
      if( iRes == 0 ) iRes = string.CompareOrdinal( A.GetType().FullName, B.GetType().FullName );
      if( iRes == 0 ) iRes = string.CompareOrdinal( A.Message, B.Message );
      return iRes;
    }
  }

  /// <summary>
  /// Orders elements by id (null first) and panel keys by material, then thickness.
  /// </summary>
  public class RvtComparer : IComparer<Element>, IComparer<Tuple<Material,double>>
  {
    public int Compare( Element A, Element B )
    {
      if( ReferenceEquals( A, B ) ) return 0;
      if( A == null ) return -1;
      if( B == null ) return 1;
      return A.Id.IntegerValue.CompareTo( B.Id.IntegerValue );
    }

    public int Compare( Tuple<Material,double> A, Tuple<Material,double> B )
    {
      if( ReferenceEquals( A, B ) ) return 0;
      if( A == null ) return -1;
      if( B == null ) return 1;
      int iRes = Compare( A.Item1, B.Item1 );
      return iRes != 0 ? iRes : A.Item2.CompareTo( B.Item2 );
    }
  }

  /// <summary>
  /// The key of a shared bar section: the family type and the material.
  /// </summary>
  public struct RvtBeamSection : IComparable<RvtBeamSection>
  {
    public FamilySymbol Symb;
    public Material Mat;

    public int CompareTo( RvtBeamSection Other )
    {
      RvtComparer Cmp = new RvtComparer();
      int iRes = Cmp.Compare( Symb, Other.Symb );
      return iRes != 0 ? iRes : Cmp.Compare( Mat, Other.Mat );
    }
  }

  /// <summary>
  /// Limits a section dimension must keep; the _DefIs ones also give the value of a missing one.
  /// </summary>
  public enum DimLimitEnum
  {
    kPositive,
    kNonNegative,
    kNonNegative_DefIs0,
    kAny_DefIs0,
    kAny_DefIs1
  }

  /// <summary>
  /// One rolled or plate profile of a steel section, as looked up in the SRT files; dimensions
  /// in mm.
  /// </summary>
  public struct SteelProf
  {
    public struct DimsData
    {
      public float B, H, B2, D, D2, R, r1, r2, Tf, Tw, Slope, Slope2;
    }

    public SrtProfEnum eProf;
    public string strProfSrtFile;
    public string strNote;
    public string strNorms;
    public string strProf;
    public bool bIsColdFormed;
    public DimsData Dims;
  }

  /// <summary>
  /// A section read from a family type: a standard shape (Std) or a steel one (Steel), and the
  /// turn of the section in degrees.
  /// </summary>
  public struct SecData
  {
    public struct StdData
    {
      public KmLiraSectionConfigEnum eType;
      public KmStdDims Dims;
    }

    public struct SteelData
    {
      public int iType;
      public string strSection;
      public SteelProf[] Prof;
    }

    public StdData Std;
    public SteelData Steel;
    public double Fi;
  }

  /// <summary>
  /// The element a bar comes from, with its analytical member and family type.
  /// </summary>
  public class RevitFamilyReference
  {
    public RevitFamilyReference( ElementId Id, AnalyticalMember AnMdl, FamilySymbol Symb, bool bFacingFlipped )
    {
      PartId = Id;
      El = AnMdl.Document.GetElement( Id );
      Symbol = Symb;
      FacingFlipped = bFacingFlipped;
    }

    public ElementId PartId { get; }
    public Element El { get; }
    public FamilySymbol Symbol { get; }
    public bool FacingFlipped { get; }
  }

  /// <summary>
  /// The host's main window as the owner of the add-in's modeless windows: the process's main
  /// window, or, where the system names none, the first window the process opened.
  /// </summary>
  public class RevitMainWnd : IWin32Window
  {
    public IntPtr Handle
    {
      get
      {
        IntPtr hWnd = Process.GetCurrentProcess().MainWindowHandle;
        if( hWnd == IntPtr.Zero && Application.OpenForms.Count > 0 )
        {
          hWnd = Application.OpenForms[0].Handle;
        }
        return hWnd;
      }
    }
  }
}
