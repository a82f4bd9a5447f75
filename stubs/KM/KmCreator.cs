// Stand-in for the KM library: creation of KM objects by ProgId and the process-wide helpers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace KM
{
  public static class KmCreator
  {
    static readonly Stack<string> m_s_Dirs = new Stack<string>();

    /// <summary>
    /// Creates the KM class whose [ProgId] matches strProgId (case-insensitive, as COM does).
    /// </summary>
    public static object New( string strProgId )
    {
      foreach( Type T in typeof(KmCreator).Assembly.GetTypes() )
      {
        ProgIdAttribute Attr = (ProgIdAttribute)Attribute.GetCustomAttribute( T, typeof(ProgIdAttribute) );
        if( Attr != null && string.Equals( Attr.Value, strProgId, StringComparison.OrdinalIgnoreCase ) )
        {
          return Activator.CreateInstance( T );
        }
      }
      // The COM error for an unknown ProgId (CO_E_CLASSSTRING).
      throw new COMException( "Invalid class string: " + strProgId, unchecked((int)0x800401F3) );
    }

    /// <summary>
    /// Saves the current directory; PopCurrentDirectory restores the last one saved.
    /// </summary>
    public static void PushCurrentDirectory()
    {
      lock( m_s_Dirs )
      {
        m_s_Dirs.Push( Environment.CurrentDirectory );
      }
    }

    public static void PopCurrentDirectory()
    {
      lock( m_s_Dirs )
      {
        if( m_s_Dirs.Count > 0 )
        {
          Environment.CurrentDirectory = m_s_Dirs.Pop();
        }
      }
    }

    /// <summary>
    /// Nothing is registered here: the stand-in classes are created without COM.
    /// </summary>
    public static void UpdateLiraKmTlbRegistration()
    {
    }
  }
}
