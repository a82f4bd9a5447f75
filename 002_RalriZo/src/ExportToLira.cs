/*
 * Exports a Revit structural model into a KM model. Execute only opens a settings form;
 * ExecuteExport later reads the form's choices and writes S2L, LiraKm or IFC files. Analytical
 * members become bars, one per non-degenerate tessellated segment, and their cross-sections are
 * resolved once per symbol and material pair and then cached. Analytical panels and floors become
 * plates, with sections cached by material and thickness or by floor type. Initialize must run
 * before any creation call, because it loads the options, reopens the section files and clears
 * every cache and the error map; a non-empty error map after the export opens the warnings window.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Threading;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.StructuralSections;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using MathD;
using KM;

using RalriZo.Exceptions;

namespace RalriZo
{
[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public partial class ExportToLira : Autodesk.Revit.UI.IExternalCommand
{
  /// <summary>
  /// Kept from Initialize so the warnings window can be given the command data.
  /// </summary>
  ExternalCommandData m_CmdData;
  /// <summary>
  /// A new model is created and initialized on every Initialize, so each export starts from an
  /// empty model.
  /// </summary>
  KmModel m_KmModel;
  
  BrepFinder m_BrepFinder;
  KmBrepGuesser m_BrepGuesser; 
  /// <summary>
  /// Reopened on every Initialize with all *.srt files in the database Revit folder plus each file
  /// named in the options' SrtList.
  /// </summary>
  SrtFinder m_SrtFinder;
  SrtFinder m_SrtFinder2;
  
  ExportOptions m_Ops;
  
  SapfirFeaOptions m_FeaOps = new SapfirFeaOptions();
  
  SortedDictionary<string,SrtWriter> m_Writers;
  
  /// <summary>
  /// Maps error kinds to the elements they affect. Keys are matched through ExceptionComparer
  /// rather than by reference.
  /// </summary>
  Map<Exception,LinkedList<Element>> m_Errors;
  
  /// <summary>
  /// Lets all bars of one symbol and material pair share a single KM section, which is added to the
  /// model only once.
  /// </summary>
  SortedDictionary<RvtBeamSection,KmBeamSection> m_BeamsSecs;
  
  SortedDictionary<FloorType,KmPlateSection> m_FloorSecs;
  
  SortedDictionary<WallType,KmPlateSection> m_WallSecs;
  
  /// <summary>
  /// Keyed by material and thickness. A null lookup result is stored too, so TryGetValue finds it
  /// and the lookup is not repeated.
  /// </summary>
  SortedDictionary<Tuple<Material,double>,KmPlateSection> m_PanelSecs;
  
  SortedDictionary<LoadCase,KmLoadCase> m_LCases;
  
  /// <summary>
  /// Bars created per analytical member. Both creation routes key by the analytical member, so
  /// CreateKmBeamsAM can skip members already exported through their family instance.
  /// </summary>
  Map<Element,List<KmBeam>> m_CreatedBeams;
  SortedDictionary<Element,List<KmPlate>> m_CreatedPlates;
  
  /// <summary>
  /// Keys for the extra data attached to each bar and plate through IKmXData.
  /// </summary>
  const byte XKEY_DIV_STEP = 11;
  const byte XKEY_COINC = 12;
  const byte XKEY_ARB_IN_PERP = 13;
  const byte XKEY_ARM_LEN = 14;
  const byte XKEY_SPF_MAT = 16;
  const byte XKEY_PYLON_R = 17;
  const byte XKEY_BAR_LTN = 18;
  const byte XKEY_ISC_MODE = 19;
  const byte XKEY_ISC_EPS = 20;
  const byte XKEY_BAR_HINGES = 21;
  const byte XKEY_FORCE_IN_POINTS = 15;
  const byte XKEY_TRI_OPTS = 11;
  const byte XKEY_SUPPORT = 15;
  
  /// <summary>
  /// Built-in parameter ids read in CreateKmBeams. The set ending in 1 fills bits 0–5 of the hinge
  /// mask for the start node, and the set ending in 2 fills bits 8–13 for the end node.
  /// </summary>
  const int BUILTIN_SUPPORT_DISPLACEMENT_X1 = -1001517;
  const int BUILTIN_SUPPORT_DISPLACEMENT_Y1 = -1001518;
  const int BUILTIN_SUPPORT_DISPLACEMENT_Z1 = -1001519;
  const int BUILTIN_SUPPORT_ROTATION_X1 = -1001520;
  const int BUILTIN_SUPPORT_ROTATION_Y1 = -1001521;
  const int BUILTIN_SUPPORT_ROTATION_Z1 = -1001522;
  const int BUILTIN_SUPPORT_DISPLACEMENT_X2 = -1001523;
  const int BUILTIN_SUPPORT_DISPLACEMENT_Y2 = -1001524;
  const int BUILTIN_SUPPORT_DISPLACEMENT_Z2 = -1001525;
  const int BUILTIN_SUPPORT_ROTATION_X2 = -1001526;
  const int BUILTIN_SUPPORT_ROTATION_Y2 = -1001527;
  const int BUILTIN_SUPPORT_ROTATION_Z2 = -1001528;
  
  void Initialize( Autodesk.Revit.UI.ExternalCommandData CmdData )
  {
    m_CmdData = CmdData;
    // Options must be loaded before the loop below reads SrtList.
    m_Ops.LoadFromIni();
    m_KmModel = (KmModel)KmCreator.New("Km.KmModel");
    m_KmModel.InitNew();
    m_BrepFinder.Initialize( CmdData.Application );
    m_IniFileSec = ReadProfilesIni( Path.Combine( Utility.GetDir( LiraDirEnum.kSett ), "RevitProfiles.ini" ) );
    // Closing first keeps files from an earlier run from piling up on top of the newly opened set.
    m_SrtFinder.CloseFiles();
    string rvtDir = Utility.GetDir( LiraDirEnum.kDb );
    m_SrtFinder.OpenFiles( rvtDir+"\\Revit\\*.srt" );
    foreach( String s in m_Ops.SrtList )
    {
      m_SrtFinder.OpenFiles( rvtDir+"\\"+s );
    }
    System.IO.Directory.CreateDirectory( Utility.GetDir(LiraDirEnum.kDb)+"\\Revit" );
    // Every cache and the error map are emptied so that sections, bars and warnings from a
    // previous export do not leak into this one.
    m_Errors.Clear();
    m_BeamsSecs.Clear();
    m_FloorSecs.Clear();
    m_WallSecs.Clear();
    m_PanelSecs.Clear();
    m_LCases.Clear();
    m_CreatedBeams.Clear();
    m_CreatedPlates.Clear();
  }
  
  /// <summary>
  /// Dictionaries keyed by Revit objects use m_s_RvtComparer. The KM library is initialized before
  /// any KM object is created by name, and the thread culture is then switched to the configured
  /// language.
  /// </summary>
  public ExportToLira()
  {
    m_Ops = new ExportOptions();
    m_Writers = new SortedDictionary<string,SrtWriter>();
    m_BeamsSecs = new SortedDictionary<RvtBeamSection,KmBeamSection>();
    
    m_FloorSecs = new SortedDictionary<FloorType,KmPlateSection>( m_s_RvtComparer );
    m_WallSecs = new SortedDictionary<WallType,KmPlateSection>( m_s_RvtComparer );
    m_PanelSecs = new SortedDictionary<Tuple<Material,double>,KmPlateSection>( m_s_RvtComparer );
    m_LCases = new SortedDictionary<LoadCase,KmLoadCase>( m_s_RvtComparer );
    m_CreatedBeams = new Map<Element,List<KmBeam>>( m_s_RvtComparer );
    m_CreatedPlates = new SortedDictionary<Element,List<KmPlate>>( m_s_RvtComparer );
    m_Errors = new Map<Exception,LinkedList<Element>>( new ExceptionComparer() );
    
    m_BrepFinder = new BrepFinder();
    KmCreator.PushCurrentDirectory();
    KmCreator.UpdateLiraKmTlbRegistration();
    KmInitialize();
    m_BrepGuesser = (KmBrepGuesser)KmCreator.New("Km.KmBrepGuesser");
    m_SrtFinder = (SrtFinder)KmCreator.New("Km.SrtFinder");
    m_SrtFinder2 = (SrtFinder)KmCreator.New("Km.SrtFinder");

    // Set localization
    CultureInfo ci = CultureInfo.GetCultureInfo( Utility.GetLang() );
    Thread.CurrentThread.CurrentCulture = ci;
    Thread.CurrentThread.CurrentUICulture = ci;
  }
  
  /// <summary>
  /// Undoes the directory push and the KM initialization done in the constructor. It runs when the
  /// object is garbage-collected, not at a set point.
  /// </summary>
  ~ExportToLira()
  {
    KmCreator.PopCurrentDirectory();
    KmDeinitialize();
  }
  
  [System.Runtime.InteropServices.DllImport("KM.dll")]
  static extern Int32 KmInitialize();
  
  [System.Runtime.InteropServices.DllImport("KM.dll")]
  static extern Int32 KmDeinitialize();
  
  [System.Runtime.InteropServices.DllImport("SapMU.dll", EntryPoint="BaseCalc_Evaluate2", CharSet=CharSet.Unicode)]
  static extern int BaseCalc_Evaluate2( [MarshalAs(UnmanagedType.BStr)] ref string strExpression, string strVal, ref double pfVal );
  
  Document m_Doc;
  
  /// <summary>
  /// Реализация интерфейса IExternalCommand для выполнения из Revit
  /// </summary>
  /// <param name="CmdData">аргументы из Revit</param>
  /// <param name="RetMsg">сообщение, которое будет выдано если ReturnVal == Result.Failed</param>
  /// <param name="SelEls">выбранные пользователем элементы</param>
  /// <returns>метод Execute должен вернуть одну из констант Revit.IExternalCommand.Result</returns>
  public Autodesk.Revit.UI.Result Execute( Autodesk.Revit.UI.ExternalCommandData CmdData, ref string RetMsg, ElementSet SelEls )
  {
    // The result stays Failed only when an exception escapes the setup below.
    Autodesk.Revit.UI.Result Res = Autodesk.Revit.UI.Result.Failed;
    try
    {
      Initialize( CmdData );
      
      // Формируем имя стандартного файла для записи
      Document Doc = GetDocument();
      string Nm = Doc.Title;
      // Strips a trailing .rvt in any letter case, e.g. "House.RVT" becomes "House"; a title that
      // is exactly ".rvt" is left as it is.
      if( Nm.Length > 4 && Nm.Substring( Nm.Length-4 ).ToLower() == ".rvt" )
      {
        Nm = Nm.Remove( Nm.Length - 4 );
      }
      // The form is static and shared across command runs; it is built once with this command
      // object.
      if( m_s_Frm == null )
      {
        m_s_Frm = new ExportToLiraForm( CmdData.Application, this );
      }
      // Default file paths are reset only while the form is hidden, so an open form keeps whatever
      // the user typed. Each reset also unchecks IFC export and blanks its path field.
      if( !m_s_Frm.Visible )
      {
        m_s_Frm.m_strExportS2L = m_s_Frm.editFileNameS2L.Text = Utility.GetDir( LiraDirEnum.kInBin ) + @"\" + Nm + ".S2L";
        m_s_Frm.m_strExportLiraKm = m_s_Frm.editFileNameLiraKm.Text = Utility.GetDir( LiraDirEnum.kInBin ) + @"\" + Nm + ".LiraKm";
        m_s_Frm.checkBoxExportIfc.Checked = false;
        m_s_Frm.editFileNameIfc.Text = "";
        m_s_Frm.m_strExportIfc = Utility.GetDir( LiraDirEnum.kInBin ) + @"\" + Nm + ".ifc";
        m_s_Frm.Show( new RevitMainWnd() );
      }
      
      RetMsg = Properties.Resources.EXPORT_CANCELLED;
      // Succeeded is returned at once; the actual export runs later in ExecuteExport.
      Res = Autodesk.Revit.UI.Result.Succeeded;
      return Res;
    }
    catch( Exception e )
    {
      RetMsg = Properties.Resources.ERR_UNEXPECTED + e.Message;
    }
    return Res;
  }
  
  public void ExecuteExport()
  {
    string Str;
    
    try
    {
      // The FE options are those the form stored on the document's project information.
      Autodesk.Revit.DB.ExtensibleStorage.Schema Sch = ExportToLiraForm.GetOrCreateDefParsEStorageSchema();
      // When the project has no valid stored entity, m_FeaOps keeps its current values.
      Autodesk.Revit.DB.ExtensibleStorage.Entity Ent = GetDocument().ProjectInformation.GetEntity( Sch );
      if( Ent.IsValid() ) ExportToLiraForm.ReadSapfirOptions( Sch, Ent, ref m_FeaOps );
      // The selected tab decides the branch: the Lira tab handles the S2L file and the viewer, and
      // the other tab handles LiraKm, IFC and Sapfir.
      if( m_s_Frm.tab.SelectedTab == m_s_Frm.tabPageLira )
      {
        if( m_s_Frm.checkBoxExportS2L.Checked )
        {
          ExportToS2LFile( m_s_Frm.editFileNameS2L.Text, m_s_Frm.checkBoxDoIntersect.Checked, m_s_Frm.checkBoxDoMesh.Checked, m_s_Frm.checkBoxExportOnlyVisible1.Checked );
        }
        if( m_s_Frm.checkBoxOpenInVisor.Checked )
        {
          OpenInVisor( m_s_Frm.editFileNameS2L.Text );
        }
      }
      else
      {
        if( m_s_Frm.checkBoxExportLirakm.Checked )     
        {
          ExportToLiraKmFile( m_s_Frm.editFileNameLiraKm.Text, m_s_Frm.checkBoxExportOnlyVisible2.Checked );
        }
        if( m_s_Frm.checkBoxExportIfc.Checked )
        {
          ExportToIfcFile( m_s_Frm.editFileNameIfc.Text, m_s_Frm.checkBoxExportOnlyVisible2.Checked );
        }
        if( m_s_Frm.checkBoxOpenInSapfir.Checked )
        {
          OpenInSapfir( m_s_Frm.editFileNameLiraKm.Text, m_s_Frm.editFileNameIfc.Text );
        }
      }
      
      // Any element recorded during creation turns the result into a warning.
      if( m_Errors.Count == 0 )
      {
        Str = Properties.Resources.EXPORT_OK;
        MessageBox.Show( Str, Properties.Resources.APP_TITLE );
      }
      else
      {
        Str = Properties.Resources.EXPORT_WARNS;
        MessageBox.Show( Str, Properties.Resources.APP_TITLE );

        // Only one warnings window is kept: an open one is closed before the new one is shown.
        if( m_s_ErrorsForm != null )
        {
          m_s_ErrorsForm.Close();
        }
        m_s_ErrorsForm = new ErrorsForm( m_CmdData, m_Errors );
        m_s_ErrorsForm.Show( new RevitMainWnd() );

      }
    }
    catch( Exception e )
    {
      Str = Properties.Resources.ERR_UNEXPECTED + e.Message;
      // An exception with an empty message shows just the generic prefix.
      if( e.Message != null && e.Message == "" )
      {
        Str = Properties.Resources.ERR_UNEXPECTED;
      }
      MessageBox.Show( Str, Properties.Resources.APP_TITLE );
    }
  }
  
  /// <summary>
  /// Обработчик закрытия окна настроек
  /// </summary>
  public void ExportFormClosed()
  {
    // Clearing the shared reference makes the next Execute build a new form.
    m_s_Frm = null;
  }
  
  /// <summary>
  /// Only straight grid lines are exported. Endpoints are projected to XY by dropping Z and scaled
  /// from Revit's internal feet to millimetres, e.g. x = 10 ft becomes 3048 mm.
  /// </summary>
  void CreateAxis( Grid Grd )
  {
    Line ln = Grd.Curve as Line;
    if( ln == null ) return;
    Line2D Ln;
    Ln.Pt1 = (KM.Point2D)((MathD.Point2D)(MathD.Point3D)Contour.EndPoint( ln, 0 ) * 304.8);
    Ln.Pt2 = (KM.Point2D)((MathD.Point2D)(MathD.Point3D)Contour.EndPoint( ln, 1 ) * 304.8);
    m_KmModel.GridAxes.AddGridLine( Grd.Name, ref Ln );
  }
  
  /// <summary>
  /// Passes the instance's facing flip along so that FindSectionRotation can reverse bars.
  /// </summary>
  void CreateKmBeamsFI( FamilyInstance Src )
  {
    AnalyticalMember AnMdl = GetAnalyticalModelFrame( Src );
    if( Src != null && IsAnalyticalModelEnabled( AnMdl ) )
    {
      FamilySymbol FamType = Src.Document.GetElement( AnMdl.SectionTypeId ) as FamilySymbol;
      CreateKmBeams( new RevitFamilyReference( Src.Id, AnMdl, FamType, Src.FacingFlipped) );
    }
  }
  
  void CreateKmBeamsAM( AnalyticalMember AnMdl )
  {
    if( AnMdl != null && IsAnalyticalModelEnabled( AnMdl ) )
    {
      // Проверка, чтобы не создать одно и то же дважды
      if( m_CreatedBeams.ContainsKey( AnMdl ) ) return;

      // Here the section type comes from the analytical member itself, and with no instance
      // available the facing flip is taken as false.
      FamilySymbol FamType = AnMdl.Document.GetElement( AnMdl.SectionTypeId ) as FamilySymbol;
      CreateKmBeams( new RevitFamilyReference( AnMdl.Id, AnMdl, FamType, false) );
    }
  }
  
  /// <summary>
  /// Turns one analytical member into bars, one per segment of its tessellated curves. It gives all
  /// of them a section, an angle and optional XData read from the member's parameters, and records
  /// them under the member in m_CreatedBeams.
  /// </summary>
  void CreateKmBeams( RevitFamilyReference Inst )
  {
    AnalyticalMember AnMdl = GetAnalyticalModelFrame( Inst.El );
    if( AnMdl != null && Inst.Symbol != null )
    {
      RvtBeamSection BmSec;
      BmSec.Symb = Inst.Symbol;
      BmSec.Mat = ParamRvt.GetMaterial( Inst.El );
      IList<Curve> Crvs = GetCurvesFrame( AnMdl );
      KmBeamSection Sec = default(KmBeamSection);
      // Initial angle in degrees, negated from the element's angle in radians. It is replaced by
      // FindSectionRotation for every segment that yields a bar.
      double Orient = -ParamRvt.FindFi( Inst.El ) * 180 / Math.PI;
      foreach( Curve Crv in Crvs )
      {
        // An unbound curve has no endpoints to tessellate, so the whole member fails.
        if( !Crv.IsBound )
        {
          throw new ExportToLiraException( ExportToLiraException.Coz.kUnbCenter, null );
        }
        // Consecutive point pairs form the segments: a straight line gives 2 points and one bar,
        // while an arc tessellated into 8 points gives 7 bars.
        IList<XYZ> Tess = Crv.Tessellate();
        for( int i = 1, Sz = Tess.Count; i < Sz; i++ )
        {
          XYZ Pt1 = Tess[i-1];
          XYZ Pt2 = Tess[i];
          Line3D Ln;
          Ln.Pt1.x = Pt1.X * 304.8;
          Ln.Pt2.x = Pt2.X * 304.8;
          Ln.Pt1.y = Pt1.Y * 304.8;
          Ln.Pt2.y = Pt2.Y * 304.8;
          Ln.Pt1.z = Pt1.Z * 304.8;
          Ln.Pt2.z = Pt2.Z * 304.8;
          // Segments whose ends coincide within the Eq tolerance are skipped and produce no bar.
          if( !Ln.Pt1.x.Eq( Ln.Pt2.x ) ||
              !Ln.Pt1.y.Eq( Ln.Pt2.y ) ||
              !Ln.Pt1.z.Eq( Ln.Pt2.z ) )
          {
            bool Flip = Inst.FacingFlipped;
            // Flip may be changed by the call; when it comes back true, the segment's ends are
            // swapped.
            Orient = FindSectionRotation( Inst, Pt1, Pt2, ref Flip );
            if( Flip ){ MatD.Swap( ref Ln.Pt1, ref Ln.Pt2 ); }
            
            // Собственно создание сечения
            if( Sec.Sec == null && !m_BeamsSecs.TryGetValue( BmSec, out Sec ) )
            {
              // After the first segment Sec holds a section, so later segments skip the lookup. On
              // a cache miss, three sources are tried in order: a profile matched from
              // RevitProfiles.ini, a shape guessed from the element's geometry, and finally a
              // default section, with the symbol logged as an unknown section type.
              if( Sec.Sec == null )
              {
                bool bResult = false;
                SecData SecDt = new SecData();
                bResult = CreateCompatibleToRevitCrossSection( Inst, m_IniFileSec, ref SecDt );
                if( bResult )
                {
                  // A non-zero steel type also gets its section-table data looked up.
                  if( SecDt.Steel.iType != 0 )
                    FindSrts( Inst, ref SecDt, false );
                  Sec.Sec = CreateSect( Inst, SecDt.Steel.iType, SecDt.Std.eType, ref SecDt.Std.Dims );
                  Sec.strSrtSecData = SecDt.Steel.strSection;
                  Sec.DeltaFi = SecDt.Fi;
                }
                
                if( !bResult )
                {
                  bool bAnl = ParamRvt.IsSrt( Inst.El );
                  KmBeamData Data = new KmBeamData();
                  Line3D Ax = new Line3D();
                  // The geometry guess first calls FindBrep with true and retries with false only
                  // if guessing fails.
                  Array Arr  = m_BrepFinder.FindBrep( Inst, true, ref Ax );
                  bResult = m_BrepGuesser.GuessBeamBrep( ref Arr, bAnl, ref Data, ref Ax );
                  if( !bResult )
                  {
                    Arr = m_BrepFinder.FindBrep( Inst, false, ref Ax );
                    bResult = m_BrepGuesser.GuessBeamBrep( ref Arr, bAnl, ref Data, ref Ax );
                  }
                  if( bResult )
                  {
                    // If the guessed axis rises more than 500 mm between its ends, its angle is
                    // reduced by 90 degrees, e.g. Fi = 90 becomes 0.
                    if( Math.Abs( Ax.Pt2.z - Ax.Pt1.z ) > 500 )
                    {
                      Data.Fi -= 90;
                    }
                    RoundDimensions( ref Data.StdDims );
                    if( Data.IsSteelSec != 0 )
                      FindSrts( Inst, ref Data );
                    Sec.Sec = CreateSect( Inst, Data.IsSteelSec, Data.StdType, ref Data.StdDims );
                    Sec.strSrtSecData = Data.SteelStr;
                    Sec.DeltaFi = Data.Fi;
                  }
                }
                if( !bResult )
                {
                  Sec.Sec = CreateDefaultSection( Inst );
                  m_Errors[new ExportToLiraException( ExportToLiraException.Coz.kUnkSecType, Inst.Symbol.Name) ].AddLast( BmSec.Symb );
                }
              }
              // The default section is cached as well, so the same symbol and material pair is not
              // guessed or logged again during this run.
              m_BeamsSecs[BmSec] = Sec;
              
              m_KmModel.BeamSections.Add( Sec.Sec );
            }
            KmBeamPos Pos;
            Pos.Beg = Ln.Pt1;
            Pos.End = Ln.Pt2;
            // The bar angle is the segment rotation plus the section's own offset, e.g. 30 + (-90)
            // = -60 degrees.
            Pos.Fi = Orient + Sec.DeltaFi;
            KmBeam B = m_KmModel.Beams.Add( Sec.Sec, ref Pos, true );
            B.Part = Value( Inst.PartId ).ToString();
            // доп. свойства
            Autodesk.Revit.DB.Parameter ParA;
            
            // длина стержня
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidDefBarLen );
            // A zero value counts as unset. Length, tolerance, TR and ARB are written only when
            // non-zero; elongation and eps_s are written from zero upward, and the ISC mode only
            // from 1 upward.
            if( ParA != null && ParA.AsDouble() != 0 )
            {
              (B as IKmXData).SetItem( 11, (float)(ParA.AsDouble()) );
            }

            // допуск на совпадение
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidEpsCoinc1 );
            if( ParA != null && ParA.AsDouble() != 0 )
            {
              (B as IKmXData).SetItem( XKEY_COINC, (float)ParA.AsDouble() );
            }

            // ТР в 17 ключе
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidIscBarTR );
            if( ParA != null && ParA.AsDouble() != 0 )
            {
              (B as IKmXData).SetItem( 17, (float)ParA.AsDouble() );
            }

            // Lжест.уч. в 18 ключе
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidIscBarElong );
            if( ParA != null && ParA.AsDouble() >= 0 )
            {
              (B as IKmXData).SetItem( 18, (float)ParA.AsDouble() );
            }

            // ключ ISC
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidIscMethod1 );
            if( ParA != null && ParA.AsInteger() >= 1 )
            {
              (B as IKmXData).SetItem( XKEY_ISC_MODE, ParA.AsInteger() );
            }

            // ключ eps_s
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidIscEpsS1 );
            if( ParA != null && ParA.AsDouble() >= 0 )
            {
              (B as IKmXData).SetItem( XKEY_ISC_EPS, (float)ParA.AsDouble() );
            }
            
            // флаг АРБ
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidArb1 );
            if( ParA != null && ParA.AsInteger() != 0 )
            {
              (B as IKmXData).SetItem( 13, ParA.AsInteger() );
            }
            
            // АРМ-файл
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidArm1 );
            if( ParA != null )
            {
              // A missing or empty ARM string is not written.
              string s = ParA.AsString();
              if( s != null && s.Length > 0 )
              {
                (B as IKmXData).SetItem( 14, ParA.AsString() );
              }
            }

            // материал СПФ или applyOOSCheck
            string str = null;
            ParA = AnMdl.get_Parameter( ExportToLiraForm.m_s_GuidSpfMat1 );
            if( ParA != null )
            {
              str = ParA.AsString();
            }
            // With default materials enabled, a bar that has no material string and whose section
            // is a non-metal Lira section gets the default RC beam or column material chosen by
            // its symbol's category.
            if( m_FeaOps.bPassDefMats )
            {
              if( (str == null) || (str.Length == 0) )
              {
                // если СПФ - то применяем подобранный по типу семейства (rev 18102020)
                KmLiraBeamSection BS = Sec.Sec as KmLiraBeamSection;
                if( BS != null )
                {
                  if( !BS.Material.IsMetal )// Только для ЖБ
                  {
                    if( Value( Inst.Symbol.Category.Id ) == -2001320 ) // OST_StructuralFraming
                    {
                      str = Properties.Resources.DEF_ANL_MAT_RC_BEAM;
                    }
                    if( Value( Inst.Symbol.Category.Id ) == -2001330 ) // OST_StructuralColumns
                    {
                      str = Properties.Resources.DEF_ANL_MAT_RC_COL;
                    }
                  }
                }
              }
            }
            if( str != null && str.Length > 0 )
            {
              (B as IKmXData).SetItem( 16, str );
            }
            
            // допустимое перемещение узла 1
            int iXtra = 0;
            // Start releases go only on the first segment of the member's first curve.
            if( i == 1 && Crv == Crvs[0] )
            {
              // Start releases apply only on the first segment of the first curve. Each flag is
              // multiplied by its bit, so a value of 1 on X1 sets 1 and on Z1 sets 4.
              iXtra |= 1 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_DISPLACEMENT_X1 ).AsInteger();
              iXtra |= 2 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_DISPLACEMENT_Y1 ).AsInteger();
              iXtra |= 4 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_DISPLACEMENT_Z1 ).AsInteger();
              iXtra |= 8 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_ROTATION_X1 ).AsInteger();
              iXtra |= 16 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_ROTATION_Y1 ).AsInteger();
              iXtra |= 32 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_ROTATION_Z1 ).AsInteger();
            }
            // допустимое перемещение узла 2
            if( i == Sz-1 && Crv == Crvs[Crvs.Count-1] )
            {
              // End releases apply only on the last segment of the last curve, so a member with a
              // single segment gets both sets. For example, rotation Z2 sets 8192.
              iXtra |= 256 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_DISPLACEMENT_X2 ).AsInteger();
              iXtra |= 512 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_DISPLACEMENT_Y2 ).AsInteger();
              iXtra |= 1024 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_DISPLACEMENT_Z2 ).AsInteger();
              iXtra |= 2048 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_ROTATION_X2 ).AsInteger();
              iXtra |= 4096 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_ROTATION_Y2 ).AsInteger();
              iXtra |= 8192 * AnMdl.get_Parameter( (BuiltInParameter)BUILTIN_SUPPORT_ROTATION_Z2 ).AsInteger();
            }
            // A flipped bar starts at the member's end: each end's releases go to its own node.
            if( Flip ) iXtra = (iXtra & 255) << 8 | iXtra >> 8;
            // Effect of the swap above: a start X release (1) becomes 256, and an end Z rotation
            // release (8192) becomes 32.
            if( iXtra != 0 )
            {
              (B as IKmXData).SetItem( XKEY_BAR_HINGES, iXtra );
            }

            
            // Appends the bar to the member's list; this entry is what CreateKmBeamsAM's
            // ContainsKey check finds.
            m_CreatedBeams[AnMdl].Add( B );
          }
        }
      }
    }
  }
  
  /// <summary>
  /// False for a null element and for elements analysed as NotForModel or SlabOnGrade; true
  /// otherwise.
  /// </summary>
  bool IsAnalyticalModelEnabled( AnalyticalElement AnMdl )
  {
    if( AnMdl != null && AnMdl.AnalyzeAs != AnalyzeAs.NotForModel && AnMdl.AnalyzeAs != AnalyzeAs.SlabOnGrade )
    {
      return true;
    }
    return false;
  }
  
  /// <summary>
  /// Builds plates for an analytical panel, or for an element whose analytical model is a panel.
  /// The section is found by material and thickness, contours come from the panel's curves, and
  /// CreatePlatesFromContours creates the plates.
  /// </summary>
  void CreateKmPlateAP( Element Src )
  {
    AnalyticalPanel AnMdl = GetAnalyticalModel( Src ) as AnalyticalPanel;
    if( Src is AnalyticalPanel )
    {
      // Проверка, чтобы не создать одно и то же дважды
      if( m_CreatedPlates.ContainsKey( AnMdl ) ) return;
    }
    if( AnMdl != null && IsAnalyticalModelEnabled( AnMdl ) )
    {
      IList<Curve> Cs = GetCurves( AnMdl );
      if( Cs.Count == 0 )
      {
        throw new ExportToLiraException( ExportToLiraException.Coz.kPlateNoCurves, null );
      }
      KmPlateSection PlSec = null;
      // Fallback thickness, used for curved contours only when no plate section is found.
      double Thk = 100;
      Tuple<Material,double> T = new Tuple<Material,double>
        (
          AnMdl.Document.GetElement( AnMdl.MaterialId ) as Material,
          AnMdl.Thickness
        );
      if( !m_PanelSecs.TryGetValue( T, out PlSec) )
      {
        PlSec = FindPlateSectionAP( T, AnMdl );
        m_PanelSecs[T] = PlSec;
      }
      if( PlSec != null )
      {
        Thk = PlSec.Thickness;
      }
      // DefinePlane returns null when the curves do not lie in a single plane; that case goes to
      // FindCurvedConts, which fills Ucss itself.
      KmUcs UCS = Contour.DefinePlane( new CurveEnumeratorCurveArray( Cs ) );

      LinkedList<KmContour[]> Contse;
      List<KmUcs> Ucss = new List<KmUcs>();
      if( UCS == null )
      {
        // Не планарные контуры
        Contse = FindCurvedConts( AnMdl, Ucss, Thk );
      }
      else
      {
        Contse = Contour.DefineContours( Cs, UCS );
        // One UCS clone is added per contour group, so Ucss stays aligned index for index with
        // Contse.
        foreach( KmContour[] Con in Contse )
        {
          Ucss.Add( UCS.Clone() );
        }
      }
      CreatePlatesFromContours( Contse, Ucss, PlSec, Src, AnMdl );
    }
  }
  
  void CreateKmPlateF( Floor Flr )
  {
    // Floors take the analytical-panel route above.
    CreateKmPlateAP( Flr );
  }
  
  /// <summary>
  /// Floor variant that caches sections by floor type and builds them from the type's
  /// compound-structure layers. It then follows the same contour steps as CreateKmPlateAP, without
  /// the duplicate check.
  /// </summary>
  void CreateKmPlate( Floor Flr )
  {
    AnalyticalPanel AnMdl = GetAnalyticalModelFloor( Flr );
    if( IsAnalyticalModelEnabled( AnMdl ) )
    {
      IList<Curve> Cs = GetCurvesFloor( AnMdl );
      if( Cs.Count == 0 )
      {
        throw new ExportToLiraException( ExportToLiraException.Coz.kPlateNoCurves, null );
      }
      FloorType FlrTyp = Flr.FloorType;
      KmPlateSection PlSec = null;
      double Thk = 100;
      // A null section is cached for the floor type too, and the 100 mm fallback thickness is then
      // used.
      if( !m_FloorSecs.TryGetValue( FlrTyp, out PlSec) )
      {
        PlSec = FindPlateSection( FlrTyp, FlrTyp.GetCompoundStructure().GetLayers(), Flr );
        m_FloorSecs[FlrTyp] = PlSec;
      }
      if( PlSec != null )
      {
        Thk = PlSec.Thickness;
      }
      KmUcs UCS = Contour.DefinePlane( new CurveEnumeratorCurveArray( Cs ) );
      
      LinkedList<KmContour[]> Contse;
      List<KmUcs> Ucss = new List<KmUcs>();
      if( UCS == null )
      {
        // Не планарные контуры
        Contse = FindCurvedConts( AnMdl, Ucss, Thk );
      }
      else
      {
        Contse = Contour.DefineContours( Cs, UCS );
        foreach( KmContour[] Con in Contse )
        {
          Ucss.Add( UCS.Clone() );
        }
      }
      CreatePlatesFromContours( Contse, Ucss, PlSec, Flr, AnMdl );
    }
  }
}
}
