// Stand-in for the KM library: guessing a bar section from a solid. The analysis program's
// engine for this is not rebuilt, so no section is ever guessed.
using System;
using System.Runtime.InteropServices;

namespace KM
{
  [ProgId("Km.KmBrepGuesser")]
  public class KmBrepGuesser
  {
    /// <summary>
    /// Always false: Data and Axis are left as they are.
    /// </summary>
    public bool GuessBeamBrep( ref Array Brep, bool bAnl, ref KmBeamData Data, ref Line3D Axis )
    {
      return false;
    }
  }
}
