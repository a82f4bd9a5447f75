/*
 * Drives the export form's pages as a user would. Each test builds or reads a model into m_Doc,
 * opens the command's form through Open, sets controls found by their field names with Ctl, and
 * presses buttons with Click, which also runs the external events the click raised. Results are
 * then read back from element parameters, from the extensible-storage entity on the project
 * information, or from the exported S2L and LiraKm files. Open must run before Ctl or Click, since
 * both use m_Frm and m_App. Close in each finally ends the static form, so the next test starts
 * without one.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using RalriZo;
using Sapfir;
using Xunit;

namespace Tests.RalriZo
{
  /// <summary>
  /// The form's mesh, settings, parameters and materials pages, driven through their buttons and
  /// the host's external events, and its ini-file buttons and help.
  /// </summary>
  public class FormPagesTests
  {
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from this empty document
    /// unless it replaces m_Doc before calling Open.
    /// </summary>
    Document m_Doc = new Document( "House.rvt" );
    UIApplication m_App;
    ExportToLiraForm m_Frm;

    AnalyticalMember AddMember()
    {
      // A 10-unit member along X, added to m_Doc so the command can see it and tests can select it
      // by its Id.
      return m_Doc.Add( new AnalyticalMember( "B1", Line.CreateBound( new XYZ( 0, 0, 0 ), new XYZ( 10, 0, 0 ) ) ) );
    }

    /// <summary>
    /// Runs the command with the given selection and turns the form to the page of the name.
    /// </summary>
    void Open( string strPage, params ElementId[] Sel )
    {
      // Built on the current m_Doc, so a test that replaces the document must do so before calling
      // Open.
      m_App = new UIApplication( new Autodesk.Revit.ApplicationServices.Application(), m_Doc );
      m_App.ActiveUIDocument.Selection.SetElementIds( Sel );
      string strMsg = "";
      Assert.True( new ExportToLira().Execute( new ExternalCommandData( m_App ), ref strMsg, new ElementSet() ) == Result.Succeeded, strMsg );
      // Execute leaves its form in the static m_s_Frm, and the tests reach the form only through
      // it.
      m_Frm = ExportToLira.m_s_Frm;
      m_Frm.tab.SelectedTab = Ctl<TabPage>( strPage );
    }

    void Close()
    {
      // Guarded, since a test can fail before Open has made a form.
      if( ExportToLira.m_s_Frm != null ) ExportToLira.m_s_Frm.Close();
    }

    T Ctl<T>( string strName )
    {
      // Reads a private instance field of the form by name. A misspelled name makes GetField
      // return null and the call throw NullReferenceException; a wrong T throws
      // InvalidCastException.
      return (T)typeof(ExportToLiraForm).GetField( strName, BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( m_Frm );
    }

    /// <summary>
    /// Clicks the button and lets the host run what the click raised.
    /// </summary>
    void Click( string strButton )
    {
      Ctl<Button>( strButton ).PerformClick();
      // The assertions after a Click read the document, so the raised events must run before them.
      m_App.RunPendingExternalEvents();
    }

    [Fact]
    public void ApplyAndResetSetTheBarDivisionStepOfTheSelectedMember()
    {
      AnalyticalMember Am = AddMember();
      try
      {
        // Applied by default, the step becomes the project's; it stays so while steps are applied
        // only to the selection.
        Open( "tabPageTriang" );
        Ctl<TextBox>( "textBoxDivideBars" ).Text = "2";
        Click( "buttonAssign" );
        Close();
        Open( "tabPageTriang", Am.Id );
        // Unchecked, the next Assign writes the step to the selected member's parameter instead of
        // the project's default.
        Ctl<CheckBox>( "checkBoxApplyByDef" ).Checked = false;
        Ctl<TextBox>( "textBoxDivideBars" ).Text = "1.5";
        Click( "buttonAssign" );
        Assert.Equal( 1.5, Am.get_Parameter( ExportToLiraForm.m_s_GuidDefBarLen ).AsDouble() );

        // Not stored as the project's default, the step comes back from the selected member.
        Close();
        Open( "tabPageTriang", Am.Id );
        Assert.Equal( "1.5", Ctl<TextBox>( "textBoxDivideBars" ).Text );

        // Reset sets the member's step to 0 but leaves the project's stored step, which is still
        // "2" from the first Assign.
        Click( "buttonReset" );
        Assert.Equal( 0, Am.get_Parameter( ExportToLiraForm.m_s_GuidDefBarLen ).AsDouble() );
        // The form keeps its defaults in an entity of this schema on ProjectInformation, and
        // BarDivStep is read from it as a string.
        Schema Sch = ExportToLiraForm.GetOrCreateDefParsEStorageSchema();
        Assert.Equal( "2", m_Doc.ProjectInformation.GetEntity( Sch ).Get<string>( Sch.GetField( "BarDivStep" ) ) );
      }
      finally { Close(); }
    }

    [Fact]
    public void OkStoresTheFeOptionsAsTheProjectDefaults()
    {
      try
      {
        Open( "tabPageSettings" );
        // The settings page edits a SapfirFeaOptions object through the property grid, so changing
        // its fields here stands for editing the grid.
        SapfirFeaOptions Ops = (SapfirFeaOptions)m_Frm.propertyGrid1.SelectedObject;
        Ops.fEpsCoinc = 0.005;
        Ops.iRcNorms = 3;
        // OK writes the options into the project's extensible storage, and ReadSapfirOptions then
        // reads them back into a fresh object.
        Click( "buttonOK" );

        Schema Sch = ExportToLiraForm.GetOrCreateDefParsEStorageSchema();
        SapfirFeaOptions Read = new SapfirFeaOptions();
        ExportToLiraForm.ReadSapfirOptions( Sch, m_Doc.ProjectInformation.GetEntity( Sch ), ref Read );
        Assert.Equal( 0.005, Read.fEpsCoinc );
        Assert.Equal( 3, Read.iRcNorms );
      }
      finally { Close(); }
    }

    [Fact]
    public void TheExportPassesDefaultMaterialsOnceTheProjectAsksForThem()
    {
      // m_Doc is replaced before Open, so the command sees this one-beam frame rather than the
      // empty document.
      m_Doc = RevitHost.ModelReader.Read( "Frame.rvt", new[]
      {
        "material Concrete E=3000000 nu=0.2 rho=2.5",
        "symbol beam RectBeam:300x600 LIRA-SAPR_ProfileType=S0 B=0.984252 H=1.968504",
        "beam RectBeam:300x600 0 0 10 0 20 10 Concrete",
      } );
      string strS2L = Path.Combine( Path.GetTempPath(), "FormPagesTests.S2L" );
      try
      {
        Open( "tabPageMats" );
        // Any external event raised by the check runs before the page is changed.
        m_Frm.checkAssignMatByType.Checked = true;
        m_App.RunPendingExternalEvents();

        m_Frm.tab.SelectedTab = m_Frm.tabPageLira;
        m_Frm.editFileNameS2L.Text = strS2L;
        m_Frm.checkBoxOpenInVisor.Checked = false;
        // The click only raises the export's event, which runs inside RunLoop below.
        Ctl<Button>( "buttonExport1" ).PerformClick();
        using( Timer T = new Timer { Interval = 100 } )
        {
          // Closes the export's report; should the export never run, the form too.
          int nTicks = 0;
          T.Tick += ( s, e ) =>
          {
            foreach( Form Box in Application.OpenForms.Cast<Form>().Where( f => f.GetType().Name.Contains( "MessageBox" ) ).ToList() ) Box.Close();
            // At 100 ms a tick, 100 ticks give the export about 10 seconds before the form is
            // closed to end RunLoop.
            if( ++nTicks == 100 ) m_Frm.Close();
          };
          T.Start();
          RevitHost.Program.RunLoop( m_App );
        }
        // The beam's X16 must carry the default material text from the resources, not the Revit
        // material name Concrete.
        Assert.Contains( "X16=\"" + global::RalriZo.Properties.Resources.DEF_ANL_MAT_RC_BEAM + "\"", File.ReadAllText( strS2L ) );
      }
      finally { Close(); File.Delete( strS2L ); }
    }

    [Fact]
    public void MeshOptionsAndMaterialAppliedToTheFloorGoIntoItsPlate()
    {
      m_Doc = RevitHost.ModelReader.Read( "Slab.rvt", new[]
      {
        "material Concrete E=3000000 nu=0.2 rho=2.5",
        "floor Slab200 thk=0.656168 material=Concrete 0 0 10 40 0 10 40 20 10 0 20 10",
      } );
      string strKm = Path.Combine( Path.GetTempPath(), "FormPagesTests.LiraKm" );
      try
      {
        // The model's only floor is selected, so Assign writes the mesh step to that floor.
        Open( "tabPageTriang", new FilteredElementCollector( m_Doc ).OfClass( typeof(Floor) ).First().Id );
        Ctl<CheckBox>( "checkBoxApplyByDef" ).Checked = false;
        Ctl<TextBox>( "textBoxMeshStep" ).Text = "0.75";
        Click( "buttonAssign" );
        m_Frm.tab.SelectedTab = Ctl<TabPage>( "tabPageMats" );
        Click( "buttonMatsRefresh" );
        ListBox Lst = Ctl<ListBox>( "listBoxMats" );
        // IndexOf gives -1 if Refresh did not list Concrete, and SetSelected then throws.
        Lst.SetSelected( Lst.Items.IndexOf( "Concrete" ), true );
        Click( "buttonAssignMat" );

        // The export is called directly on the form's private ExportToLira, which skips the export
        // button and its report.
        Ctl<ExportToLira>( "m_ExpObj" ).ExportToLiraKmFile( strKm, false );
        // Single fails if the floor yields no plate or more than one.
        string strPlate = File.ReadAllLines( strKm ).Single( s => s.StartsWith( "PLATE 1 " ) );
        Assert.Contains( " X11=\"Method=", strPlate );
        Assert.Contains( "Step=0.75;", strPlate );
        Assert.Contains( " X16=\"Concrete\"", strPlate );
      }
      finally { Close(); File.Delete( strKm ); }
    }

    [Fact]
    public void CreateParametersBindsThemToMembersAndPanels()
    {
      AnalyticalMember Am = AddMember();
      AnalyticalPanel Ap = m_Doc.Add( new AnalyticalPanel( "P1" ) );
      try
      {
        Open( "tabPageSettings" );
        // The button fills the LIRA-SAPR group of the shared parameter file and binds its
        // definitions to elements.
        Click( "buttonCreateIndividualParams" );

        int nDefs = 0, nBars = 0, nPlates = 0;
        // Each definition is counted once, and once more for each of the two elements it is bound
        // to. The checks below expect 17 definitions, 9 on the member and 8 on the panel.
        foreach( ExternalDefinition Def in m_App.Application.OpenSharedParameterFile().Groups.get_Item( "LIRA-SAPR" ).Definitions )
        {
          nDefs++;
          if( Am.get_Parameter( Def.GUID ) != null ) nBars++;
          if( Ap.get_Parameter( Def.GUID ) != null ) nPlates++;
          if( Def.GUID == ExportToLiraForm.m_s_GuidEpsCoinc1 )
          {
            Assert.Equal( global::RalriZo.Properties.Resources.SETT_DESCR_EPS_COINC1, Def.Description );
          }
        }
        Assert.Equal( 17, nDefs );
        Assert.Equal( 9, nBars );
        Assert.Equal( 8, nPlates );
      }
      finally { Close(); }
    }

    [Fact]
    public void AMaterialOfTheModellerIsAssignedAndReset()
    {
      // Added to SapfirApplication's material list before Open, so that Refresh can list it.
      SapfirApplication.Materials.Add( "Concrete B25", true );
      AnalyticalMember Am = AddMember();
      try
      {
        Open( "tabPageMats", Am.Id );
        Click( "buttonMatsRefresh" );
        ListBox Lst = Ctl<ListBox>( "listBoxMats" );
        Lst.SetSelected( Lst.Items.IndexOf( "Concrete B25" ), true );
        Click( "buttonAssignMat" );
        Assert.Equal( "Concrete B25", Am.get_Parameter( ExportToLiraForm.m_s_GuidSpfMat1 ).AsString() );

        // Reset leaves the parameter in place with an empty string as its value.
        Click( "buttonResetMat" );
        Assert.Equal( "", Am.get_Parameter( ExportToLiraForm.m_s_GuidSpfMat1 ).AsString() );
      }
      finally { Close(); }
    }

    [Fact]
    public void OptionsEditAndF1OpenTheIniFilesAndTheHelpInTheViewer()
    {
      // PATH is saved here and restored in finally, because prepending the Bin folder changes it
      // for the whole process.
      string strPath = Environment.GetEnvironmentVariable( "PATH" );
      string strSett = Utility.GetDir( KM.LiraDirEnum.kSett );
      // The Bin folder goes first on PATH, so the programs started by name, notepad and chmsee,
      // are found there.
      Environment.SetEnvironmentVariable( "PATH", Utility.GetDir( KM.LiraDirEnum.kBin ) + Path.PathSeparator + strPath );
      try
      {
        // Earlier runs' lines are passed over.
        int nOld = ResultTests.Opened().Length;
        Open( "tabPageLira" );
        Click( "buttonOptions1" );
        Click( "buttonEdit1" );
        // F1 is sent through the form's private ProcessCmdKey, the way a key press reaches it,
        // with an empty Message.
        typeof(ExportToLiraForm).GetMethod( "ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( m_Frm, new object[] { new Message(), Keys.F1 } );

        // Each line holds a program name and its argument separated by a tab. Each check searches
        // all lines after nOld, so the order of these checks does not matter.
        ResultTests.AssertOpened( "notepad\t" + strSett + "\\KmRst.ini", nOld );
        ResultTests.AssertOpened( "notepad\t" + strSett + "\\RevitProfiles.ini", nOld );
        // The help opens at the page of the form's tab.
        ResultTests.AssertOpened( "chmsee\t" + Path.Combine( Utility.GetDir( KM.LiraDirEnum.kUtils ), "LiraFEM.chm" ) + "::/Explain/_EXPL_REVIT.htm#cmd_export_Lira", nOld );
      }
      finally
      {
        Close();
        Environment.SetEnvironmentVariable( "PATH", strPath );
      }
    }
  }
}
