/*
 * Gives the add-in's user-visible texts and images as static read-only properties. Every text
 * getter returns a fixed English literal with no culture lookup, so the same words show whatever
 * the host's language is. Every image getter builds a fresh blank bitmap. The texts fall into
 * groups by prefix: window and program titles, export outcome messages, default analysis material
 * names, undo action labels, element parameter names with their descriptions, setting names with
 * their descriptions, input error messages and file dialog filters.
 */
using System.Drawing;

namespace RalriZo.Properties
{
  /// <summary>
  /// The add-in's texts and pictures. The mesh previews and the info icon are blank pictures;
  /// each call gives a new bitmap.
  /// </summary>
  internal static class Resources
  {
    internal static string APP_TITLE { get { return "Export to analysis"; } }
    internal static string LIRA_SAPR { get { return "Analysis"; } }
    /// <summary>
    /// Fixed to "en"; it does not change with the culture name that Utility.GetLang reads.
    /// </summary>
    internal static string LANG_SUFFIX { get { return "en"; } }

    internal static string EXPORT_OK { get { return "The export is done."; } }
    internal static string EXPORT_WARNS { get { return "The export is done with warnings; see the list of problems."; } }
    internal static string EXPORT_CANCELLED { get { return "The export is cancelled."; } }
    /// <summary>
    /// Ends in a colon and a space, so text appended after it reads as the error's detail.
    /// </summary>
    internal static string ERR_UNEXPECTED { get { return "Unexpected error: "; } }

    internal static string DEF_ANL_MAT_RC_BEAM { get { return "RC beam"; } }
    internal static string DEF_ANL_MAT_RC_COL { get { return "RC column"; } }

    internal static string UNDO_ACT_TRI_OPT { get { return "Set meshing options"; } }
    internal static string UNDO_ACT_FE_GEN_PARAMS { get { return "Set analysis model options"; } }
    internal static string UNDO_ACT_ANALYT_MATS { get { return "Set analysis materials"; } }

    /// <summary>
    /// The suffix 1 marks the bar form and 2 the plate form, here and in the numbered SETT_NAME
    /// pairs below.
    /// </summary>
    internal static string PARS_SPF_MAT1 { get { return "Analysis material of bar"; } }
    internal static string PARS_SPF_MAT2 { get { return "Analysis material of plate"; } }
    internal static string PARS_SPF_MAT_DESCR { get { return "Name of the analysis material of the element"; } }
    internal static string PARS_PLATE_TRI_OPTS { get { return "Meshing options of plate"; } }
    internal static string PARS_PLATE_TRI_OPTS_DESCR { get { return "How the plate is meshed: method, step, angle"; } }
    internal static string PARS_BAR_DIV_STEP { get { return "Division step of bar"; } }
    internal static string PARS_BAR_DIV_STEP_DESCR { get { return "Length of the parts the bar is divided into, m; 0 keeps it whole"; } }

    /// <summary>
    /// Lengths in these texts are in metres, unlike the millimetres of the SteelProf dimensions.
    /// </summary>
    internal static string SETT_NAME_EPS_COINC1 { get { return "Tolerance of coincident nodes of bar"; } }
    internal static string SETT_NAME_EPS_COINC2 { get { return "Tolerance of coincident nodes of plate"; } }
    internal static string SETT_DESCR_EPS_COINC1 { get { return "Nodes of the bar closer than this, m, are joined"; } }
    internal static string SETT_DESCR_EPS_COINC2 { get { return "Nodes of the plate closer than this, m, are joined"; } }
    internal static string SETT_NAME_ARB1 { get { return "Rigid body of bar"; } }
    internal static string SETT_NAME_ARB2 { get { return "Rigid body of plate"; } }
    /// <summary>
    /// One description serves both the bar name and the plate name above it; SETT_DESCR_ARM and
    /// SETT_DESCR_EPS_ISC do the same.
    /// </summary>
    internal static string SETT_DESCR_ARB { get { return "The element is modelled as a rigid body"; } }
    internal static string SETT_NAME_ARM1 { get { return "Reinforcement file of bar"; } }
    internal static string SETT_NAME_ARM2 { get { return "Reinforcement file of plate"; } }
    internal static string SETT_DESCR_ARM { get { return "File of reinforcement data of the element"; } }
    internal static string SETT_NAME_SUPPORT { get { return "Support of plate"; } }
    internal static string SETT_DESCR_SUPPORT { get { return "Constraints of the plate's nodes"; } }
    internal static string SETT_NAME_ISC_METHOD { get { return "Intersection mode of bar"; } }
    internal static string SETT_NAME_ISC_METHOD2 { get { return "Intersection mode of plate"; } }
    internal static string SETT_DESCR_ISC_METHOD { get { return "How the element is cut where it meets others; 0 uses the project option"; } }
    internal static string SETT_NAME_EPS_ISC { get { return "Tolerance of intersection of bar"; } }
    internal static string SETT_NAME_EPS_ISC2 { get { return "Tolerance of intersection of plate"; } }
    internal static string SETT_DESCR_EPS_ISC { get { return "Elements closer than this, m, are taken as intersecting"; } }
    internal static string SETT_NAME_ISC_BARLTN { get { return "Lengthening of bar at intersection"; } }
    internal static string SETT_DESCR_ISC_BARLTN { get { return "How far, m, the bar is lengthened to meet others"; } }
    internal static string SETT_NAME_ISC_BAR_TR { get { return "Intersection radius of bar"; } }
    internal static string SETT_DESCR_ISC_BAR_TR { get { return "Radius, m, within which the bar is joined to others"; } }

    internal static string ERR_TRI_BAR_DIV { get { return "The division step of bars must be a number, 0 or more."; } }
    /// <summary>
    /// States the accepted ranges as text only; the property itself checks nothing.
    /// </summary>
    internal static string ERR_TRI_STEP { get { return "The mesh step must be a number over 0, and the angle a number from 0 to 60."; } }
    internal static string ERR_ANALYT_MAT_ACTIVE_DOC_EXIST { get { return "Close the open document of the modeller first."; } }

    /// <summary>
    /// Label and pattern pairs are joined by '|', the form a Windows Forms file dialog's Filter
    /// takes; the second pair lets any file be chosen.
    /// </summary>
    internal static string FILTER_FILE_S2L { get { return "S2L files (*.S2L)|*.S2L|All files (*.*)|*.*"; } }
    internal static string FILTER_FILE_LIRAKM { get { return "LiraKm files (*.LiraKm)|*.LiraKm|All files (*.*)|*.*"; } }
    internal static string FILTER_FILE_IFC { get { return "IFC files (*.ifc)|*.ifc|All files (*.*)|*.*"; } }

    /// <summary>
    /// Each read allocates a new 96 by 96 bitmap of fully transparent pixels; the caller owns it
    /// and, as with any GDI+ Bitmap, should dispose it when done.
    /// </summary>
    internal static Bitmap mesher0 { get { return new Bitmap( 96, 96 ); } }
    internal static Bitmap mesher1 { get { return new Bitmap( 96, 96 ); } }
    internal static Bitmap mesher2 { get { return new Bitmap( 96, 96 ); } }
    /// <summary>
    /// A 16 by 16 size, the usual small-icon size, but blank like the previews.
    /// </summary>
    internal static Bitmap IconInfo { get { return new Bitmap( 16, 16 ); } }
  }
}
