// Stands in for the Revit API (Autodesk.Revit.ApplicationServices, Autodesk.Revit.Creation):
// the host application with its shared-parameter file setting and the factory of category sets
// and bindings. Shared-parameter files are held in memory, one per path, for the session; the
// file itself only has to exist, as the host requires.
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
  public class Application
  {
    readonly Dictionary<string,DefinitionFile> m_DefFiles = new Dictionary<string,DefinitionFile>();

    public Application()
    {
      Create = new Creation.Application();
    }

    public string SharedParametersFilename { get; set; } = "";

    public Creation.Application Create { get; }

    /// <summary>
    /// The file named by SharedParametersFilename, or null when it is not set or does not exist.
    /// </summary>
    public DefinitionFile OpenSharedParameterFile()
    {
      if( string.IsNullOrEmpty( SharedParametersFilename ) || !File.Exists( SharedParametersFilename ) )
      {
        return null;
      }
      string Key = Path.GetFullPath( SharedParametersFilename );
      DefinitionFile F;
      if( !m_DefFiles.TryGetValue( Key, out F ) )
      {
        F = new DefinitionFile();
        m_DefFiles[Key] = F;
      }
      return F;
    }
  }
}

namespace Autodesk.Revit.Creation
{
  public class Application
  {
    public CategorySet NewCategorySet() { return new CategorySet(); }

    public InstanceBinding NewInstanceBinding( CategorySet Cats ) { return new InstanceBinding( Cats ); }
  }
}
