/*
 * Builds the dialog that edits meshing, analysis and material settings for a Revit model and
 * starts the export. Starting values come from an extensible-storage entity on ProjectInformation
 * and from shared parameters on the selected analytical members and panels; the constructor loads
 * them into m and m_Ops and copies them to the controls. Click handlers read the controls back,
 * refresh the selection flags and pass the work to an ExternalEvent handler with Raise, so no
 * event handler here changes the document directly. ApplyPropToSel and
 * SetDefParsToActiveDoc_Transacted open the transactions that write to the document. Static fields
 * keep the storage schema, the material name list and the last tab across dialog instances.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Data;
using System.Runtime;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;

namespace RalriZo
{
	/// <summary>
	/// ExportToLiraForm contains all the information for the user interface for the ExportToLira command.
	/// It allows the user to set the output filenames and export.
	/// It also holds on to plug-in specific options that the user can modify.
	/// </summary>
	class ExportToLiraForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parameter group under which every binding made in
		/// EnsureLiraSharedParametersInElsAreCreated is inserted or reinserted.
		/// </summary>
		static Autodesk.Revit.DB.ForgeTypeId GroupForgeTypeId_StructuralAnalysis = GroupTypeId.StructuralAnalysis;

        /// <summary>
        /// Fixed GUIDs of the shared parameters that EnsureLiraSharedParametersInElsAreCreated
        /// creates and binds, and that get_Parameter uses to find them on elements, so changing one
        /// makes values stored under the old GUID unreachable from this code. Names ending in 1 are
        /// bound to analytical members and names ending in 2 to analytical panels, through the
        /// index arrays in that method.
        /// </summary>
        public static Guid m_s_GuidSpfMat1 = new Guid("D9B25E99-E378-493A-9CA8-9F3580ED1E4C");
        public static Guid m_s_GuidSpfMat2 = new Guid("097CF3A9-3E16-43F1-88CB-25708BC6D435");
        public static Guid m_s_GuidOptTriOpts = new Guid("4500E595-E090-49E1-A7B2-292A4E99DABA");
        public static Guid m_s_GuidDefBarLen = new Guid("78383847-B066-4D14-8217-E14291411968");
        public static Guid m_s_GuidEpsCoinc1 = new Guid("7F532297-2C5E-4437-B91D-42BEDE81D715");
        public static Guid m_s_GuidEpsCoinc2 = new Guid("FF8DD8EF-372E-498C-A1C3-86DC4E8BBDF2");
        public static Guid m_s_GuidArb1 = new Guid("327EE816-A9E1-409F-A768-DBD72F04115F");
        public static Guid m_s_GuidArb2 = new Guid("9BBE3098-D6D7-46D7-8115-FA957AFC01F5");
        public static Guid m_s_GuidArm1 = new Guid("F751567E-F0C8-44AF-9282-2674939F3333");
        public static Guid m_s_GuidArm2 = new Guid("8F34BEB6-41E7-433C-B44F-5B15F0F4B5F6");
        public static Guid m_s_GuidSupport = new Guid("FF890A11-D2EA-45F5-863A-F64A81768490");

        /// <summary>
        /// Same pattern for the intersection settings: IscMethod1, IscEpsS1, IscBarElong and
        /// IscBarTR are bound to analytical members, IscMethod2 and IscEpsS2 to panels.
        /// </summary>
        public static Guid m_s_GuidIscMethod1   = new Guid("2589A8E1-B98F-4363-BE91-E34B0972AC2C");
        public static Guid m_s_GuidIscMethod2   = new Guid("BA53DBAE-CCAF-4A67-ABC6-424249B5325B");
        public static Guid m_s_GuidIscEpsS1     = new Guid("4B16D8D1-BE10-47F3-997D-2E31635D7DE6");
        public static Guid m_s_GuidIscEpsS2     = new Guid("0931D6D5-6246-485F-876A-8D3499737005");
        public static Guid m_s_GuidIscBarElong  = new Guid("838B5571-125E-49A8-AF88-1980606CF583");
        public static Guid m_s_GuidIscBarTR     = new Guid("0B8DC803-EBB3-403B-B880-64397491C622");

		/// <summary>
		/// Cached schema shared by all instances; GetOrCreateDefParsEStorageSchema fills it on
		/// first use and afterwards returns it without another lookup.
		/// </summary>
		static Schema m_s_LiraSaprEStorageSchema = null;

		// Last selected tab page
		static int m_s_iLastSelIndex = 0;

		/// <summary>
		/// Every document access goes through ActiveUIDocument of this handle, so each call works
		/// on whichever document is active at that moment.
		/// </summary>
		private Autodesk.Revit.UI.UIApplication m_App;
        /// <summary>
        /// Starts true and is overwritten from checkBoxApplyByDef each time GetDataFromCtrls runs.
        /// When true, GetDataFromCtrls parses the bar and mesh controls even without a matching
        /// selection, and SetDefParsToActiveDoc writes BarDivStep and TriOpts from m instead of
        /// keeping the stored ones.
        /// </summary>
        private bool m_bDefault = true;

		/// <summary>
		/// Receives ExecuteExport from ExportAndClose and ExportFormClosed when the form closes.
		/// </summary>
		private ExportToLira m_ExpObj;
        private TriOpts m = new TriOpts();
        /// <summary>
        /// Analysis options read from the settings entity, shown in propertyGrid1 and written back
        /// by SetDefParsToActiveDoc.
        /// </summary>
        private SapfirFeaOptions m_Ops = new SapfirFeaOptions();
        /// <summary>
        /// True when the current selection holds at least one analytical member, or panel for the
        /// next flag. UpdateSelFlags sets them and GetDataFromCtrls and ApplyPropToSel read them,
        /// so each handler refreshes them before it queues work.
        /// </summary>
        private bool m_bSelBars;
        private bool m_bSelPlates;

        /// <summary>
        /// Last file names taken from the export boxes when their checkbox was cleared, used to
        /// refill the box when it is checked again.
        /// </summary>
        public string m_strExportLiraKm = "";
        public string m_strExportIfc = "";
        public string m_strExportS2L = "";

        // Enables TriOpts UI update by control events
        private bool m_bHandleModified;

        // Active document updates are made in external events
        private ExternalEvent m_ExternalEvent;
		/// <summary>
		/// Holds what a click asks for; m_ExternalEvent.Raise then asks Revit to run it later,
		/// outside the control event.
		/// </summary>
		private ExportToLiraForm_ExternalEventHandler m_ExternalEventHandler;

		/// <summary>
		/// Names of materials with analysis data, static so a later dialog reuses them; empty until
		/// RefillSapfirMats adds any.
		/// </summary>
		static List<String> m_s_SapfirMats = new List<String>();

        // Own scheme with own GUID
		static readonly Guid m_s_GuidSchema = new Guid("21F12FB3-5AE2-4371-9ED9-DBC90C132C32");

		/// <summary>
		/// Order matters: the controls must exist before values are loaded into them, and
		/// m_bHandleModified stays false until they hold the loaded values. Update_textBoxParVal
		/// calls GetDataFromCtrls, which copies checkBoxApplyByDef into m_bDefault; if it ran while
		/// SetDataToCtrls fills textBoxMeshStep, the checkbox's designer state would overwrite the
		/// loaded m_bDefault before SetDataToCtrls copied it to the checkbox.
		/// </summary>
		public ExportToLiraForm(Autodesk.Revit.UI.UIApplication App, ExportToLira ExpObj)
		{
			m_App = App;
			m_ExpObj = ExpObj;
            
            InitializeComponent();

            // Loads defaults from the document and then from the selection; SetDataToCtrls shows
            // the result.
            GetParsFromActiveDocOrSel();
            SetDataToCtrls();

            // The list is filled here only if an earlier dialog cached it; otherwise listBoxMats
            // keeps its designer items and no material list is loaded until Refresh is pressed.
            if (m_s_SapfirMats.Count > 0)
            {
				UpdateMatList();
			}

            // Select last active tab
			tab.SelectedIndex = m_s_iLastSelIndex;

            m_bHandleModified = true;
            // With handling on, the preview text and picture are brought in line with the loaded
            // controls.
            Update_textBoxParVal(null, null);

            // Update 'external event handling' object and raise 'external event' each time any UI is hit;
            // all of the 'active document' updates are made outside of the UI, in external events
            m_ExternalEventHandler = new ExportToLiraForm_ExternalEventHandler();
			// Created last; every later click handler uses both fields, and FormClosed disposes
			// the event.
			m_ExternalEvent = ExternalEvent.Create(m_ExternalEventHandler);
		}

		/// <summary>
		/// Returns the schema of the settings entity on ProjectInformation, found by m_s_GuidSchema
		/// or built when none is registered. Field names and types here must match the reads in
		/// GetParsFromActiveDocOrSel and ReadSapfirOptions and the writes in SetDefParsToActiveDoc,
		/// since GetField returns null for an unknown name. A built schema cannot change, so a
		/// different field list needs a new GUID. Double fields carry SpecTypeId.Number, which is
		/// why they are read and written with UnitTypeId.General.
		/// </summary>
		public static Schema GetOrCreateDefParsEStorageSchema()
        {
			// look up existing scheme
			if (m_s_LiraSaprEStorageSchema == null)
            {
				m_s_LiraSaprEStorageSchema = Schema.Lookup(m_s_GuidSchema);
            }

            // create scheme if it does not exist
            if (m_s_LiraSaprEStorageSchema == null)
            {
				// Create a schema builder and set the GUID
				Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder schemaBuilder = 
					new Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder(m_s_GuidSchema);

				// Set read and write access level to public
				schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
				// Public access means Revit limits neither reads nor writes of this schema to one
				// add-in.
				schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);

				// Set schema name
				schemaBuilder.SetSchemaName("LiraSaprSchema");

				// Both are kept as the strings SetDefParsToActiveDoc takes from GetBarDivStepStr
				// and GetTriOptsStr.
				schemaBuilder.AddSimpleField("BarDivStep", typeof(string));
				schemaBuilder.AddSimpleField("TriOpts", typeof(string));

                // SapfirOptions
                schemaBuilder.AddSimpleField("EpsIsc", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("EpsAng", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("StepAppr", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("EpsCoinc", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("EpsUnion", typeof(double)).SetSpec( SpecTypeId.Number);
                // Enum-valued options such as this one and IscParlBars are stored as int and cast
                // back in ReadSapfirOptions.
                schemaBuilder.AddSimpleField("IscMethod", typeof(int));
                schemaBuilder.AddSimpleField("DLenthenBar", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("ArbAng", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("ArbAxes", typeof(bool));
                schemaBuilder.AddSimpleField("ArbBars", typeof(bool));
                schemaBuilder.AddSimpleField("IscParlBars", typeof(int));
                schemaBuilder.AddSimpleField("IscBarR", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("LoadDiscr", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("LoadR", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("LoadRm", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("LoadL", typeof(double)).SetSpec( SpecTypeId.Number);
                schemaBuilder.AddSimpleField("RcNorms", typeof(int));
                schemaBuilder.AddSimpleField("PassDefMats", typeof(bool));
				// Finish registers the schema; caching the result lets later calls skip both
				// lookup and build.
				m_s_LiraSaprEStorageSchema = schemaBuilder.Finish();
			}
			return m_s_LiraSaprEStorageSchema;
        }


        /// <summary>
        /// Parses the triangulation controls into m; if any field fails, all messages are shown
        /// together and nothing is queued. Otherwise the bar step and the TriOpts string are queued
        /// for the selected elements with both flags true, under the triangulation undo name.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
		{
            // Refreshed first because GetDataFromCtrls reads m_bSelBars and m_bSelPlates to decide
            // which controls to parse.
            UpdateSelFlags();

            string strErrMessage = GetDataFromCtrls(m);
			if (strErrMessage != "")
            {
				System.Windows.Forms.MessageBox.Show(strErrMessage);
				return;
            }

			// Values and GUIDs pair by position, as ApplyPropToSel indexes them: the step goes to
			// m_s_GuidDefBarLen and the string to m_s_GuidOptTriOpts.
			object[] props = new object[] { m.fBarDivStep, m.GetTriOptsStr() };
            Guid[] guids = new Guid[] { m_s_GuidDefBarLen, m_s_GuidOptTriOpts };

			// Commit data into active document
			m_ExternalEventHandler.SetApplyToSelData(this, true, true, props, guids, RalriZo.Properties.Resources.UNDO_ACT_TRI_OPT);
			// go
			m_ExternalEvent.Raise();
		}

		/// <summary>
		/// Does nothing unless the selection holds an analytical member or panel. The literal 0.0
		/// is a double, so ApplyPropToSel sets it through the double overload; written as 0 it
		/// would be an int and take the int overload.
		/// </summary>
		private void buttonReset_Click(object sender, EventArgs e)
		{
            UpdateSelFlags();

            if (m_bSelBars == false && m_bSelPlates == false) { return; }

			// Commit data into active document

            // NB: Do not call SetDefParsToActiveDoc() for reset, since this system properties must be RETAINED
			m_ExternalEventHandler.SetApplyToSelData(this, false, false,
				new object[] { 0.0, "" }, 
				new Guid[] { m_s_GuidDefBarLen, m_s_GuidOptTriOpts }, RalriZo.Properties.Resources.UNDO_ACT_TRI_OPT);
			// go
			m_ExternalEvent.Raise();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Nothing is read from the controls here: the values sent are those already in m_Ops, and
		/// m_bDefault keeps the value from the last GetDataFromCtrls call, under the
		/// general-parameters undo name.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			UpdateSelFlags();

			// Commit default data into active document
			m_ExternalEventHandler.SetApplyToSelData(this, true, false, new object[] { }, new Guid[] { }, RalriZo.Properties.Resources.UNDO_ACT_FE_GEN_PARAMS);
			// go
			m_ExternalEvent.Raise();
		}

		/// <summary>
		/// One shared parameters file per resource language suffix, in the settings directory
		/// returned by Utility.GetDir.
		/// </summary>
		private static string CalcSharedParsFilePathName()
        {
            // Shared parameters file
			return Utility.GetDir(LiraDirEnum.kSett) + @"\RalriZo_" + RalriZo.Properties.Resources.LANG_SUFFIX + ".ini";
		}

		/// <summary>
		/// One shared parameter to ensure: name and description from resources, fixed GUID, data
		/// type, and Def, the definition found or created for it. Being a struct, a copy taken from
		/// the array must be stored back once Def is filled.
		/// </summary>
		struct ParData
		{
			public string strName;
			public string strDescr;
			public Guid Guid;
			public Autodesk.Revit.DB.ForgeTypeId eType;
			public ExternalDefinition Def;
			public ParData(string aName, string aDescr, Guid aGuid, Autodesk.Revit.DB.ForgeTypeId aType)
			{
				this.strName = aName;
				this.strDescr = aDescr;
				this.Guid = aGuid;
				this.eType = aType;
				this.Def = null;
			}
		}

		/// <summary>
		/// Makes sure every entry of arParData has a definition in the shared parameters file's
		/// group and an instance binding to analytical members or panels in the active document.
		/// Definitions are matched by GUID, not by name, so existing ones are reused and only
		/// missing ones are created. Binding changes the document, so this must run inside an open
		/// transaction, as ApplyPropToSel provides. It also points the application-wide
		/// SharedParametersFilename at this file and leaves it there.
		/// </summary>
		private void EnsureLiraSharedParametersInElsAreCreated()
        {
			// Without an application or open document there is nothing to bind to, so it returns
			// quietly.
			if (m_App == null) return;
			if (m_App.ActiveUIDocument == null) return;

			// Ensure shared parameters file exists
			string strFileName = CalcSharedParsFilePathName();
            if (!File.Exists(strFileName))
            {
				// An empty file is enough: OpenSharedParameterFile needs the file to exist, and
				// the group and definitions are then added to it.
				File.Create(strFileName).Close();	// create empty file
            }

			// The application-wide setting is changed only when it points elsewhere.
			if (m_App.Application.SharedParametersFilename != strFileName)
			{
				m_App.Application.SharedParametersFilename = strFileName;
			}

			DefinitionFile defFile = m_App.Application.OpenSharedParameterFile();
			BindingMap revitBindings	= m_App.ActiveUIDocument.Document.ParameterBindings;

			// get_Item returns null for a missing group, which is then created.
			DefinitionGroup defGroup = defFile.Groups.get_Item("LIRA-SAPR");
			if (null == defGroup)
			{
				defGroup = defFile.Groups.Create("LIRA-SAPR");
			}

            // Create data for Lira parameters
            ForgeTypeId iStrParDataType  = SpecTypeId.String.Text;
            ForgeTypeId iDoubleParDataType  = SpecTypeId.Number;
            ForgeTypeId iBoolParDataType = SpecTypeId.Boolean.YesNo;
            ForgeTypeId iIntParDataType  = SpecTypeId.Int.Integer;

            // Order is significant: the index arrays below refer to entries by position, e.g. 3 is
            // the bar division step and 2 the TriOpts string, so inserting or moving an entry
            // shifts every index after it.
            ParData[] arParData = new ParData[]
            {
	            new ParData(RalriZo.Properties.Resources.PARS_SPF_MAT1, RalriZo.Properties.Resources.PARS_SPF_MAT_DESCR, m_s_GuidSpfMat1, iStrParDataType),
	            new ParData(RalriZo.Properties.Resources.PARS_SPF_MAT2, RalriZo.Properties.Resources.PARS_SPF_MAT_DESCR, m_s_GuidSpfMat2, iStrParDataType),
	            new ParData(RalriZo.Properties.Resources.PARS_PLATE_TRI_OPTS, RalriZo.Properties.Resources.PARS_PLATE_TRI_OPTS_DESCR, m_s_GuidOptTriOpts, iStrParDataType),
	            new ParData(RalriZo.Properties.Resources.PARS_BAR_DIV_STEP, RalriZo.Properties.Resources.PARS_BAR_DIV_STEP_DESCR, m_s_GuidDefBarLen, iDoubleParDataType),

                new ParData(RalriZo.Properties.Resources.SETT_NAME_EPS_COINC1, RalriZo.Properties.Resources.SETT_DESCR_EPS_COINC1, m_s_GuidEpsCoinc1, iDoubleParDataType),
				new ParData(RalriZo.Properties.Resources.SETT_NAME_EPS_COINC2, RalriZo.Properties.Resources.SETT_DESCR_EPS_COINC2, m_s_GuidEpsCoinc2, iDoubleParDataType),

				new ParData(RalriZo.Properties.Resources.SETT_NAME_ARB1, RalriZo.Properties.Resources.SETT_DESCR_ARB, m_s_GuidArb1, iBoolParDataType),
				new ParData(RalriZo.Properties.Resources.SETT_NAME_ARB2, RalriZo.Properties.Resources.SETT_DESCR_ARB, m_s_GuidArb2, iBoolParDataType),

                new ParData(RalriZo.Properties.Resources.SETT_NAME_ARM1, RalriZo.Properties.Resources.SETT_DESCR_ARM, m_s_GuidArm1, iStrParDataType),
				new ParData(RalriZo.Properties.Resources.SETT_NAME_ARM2, RalriZo.Properties.Resources.SETT_DESCR_ARM, m_s_GuidArm2, iStrParDataType),
				new ParData(RalriZo.Properties.Resources.SETT_NAME_SUPPORT, RalriZo.Properties.Resources.SETT_DESCR_SUPPORT, m_s_GuidSupport, iStrParDataType),

                new ParData(RalriZo.Properties.Resources.SETT_NAME_ISC_METHOD,  RalriZo.Properties.Resources.SETT_DESCR_ISC_METHOD, m_s_GuidIscMethod1, iIntParDataType),
                new ParData(RalriZo.Properties.Resources.SETT_NAME_ISC_METHOD2, RalriZo.Properties.Resources.SETT_DESCR_ISC_METHOD, m_s_GuidIscMethod2, iIntParDataType),
                new ParData(RalriZo.Properties.Resources.SETT_NAME_EPS_ISC,  RalriZo.Properties.Resources.SETT_DESCR_EPS_ISC, m_s_GuidIscEpsS1, iDoubleParDataType),
                new ParData(RalriZo.Properties.Resources.SETT_NAME_EPS_ISC2, RalriZo.Properties.Resources.SETT_DESCR_EPS_ISC, m_s_GuidIscEpsS2, iDoubleParDataType),
                new ParData(RalriZo.Properties.Resources.SETT_NAME_ISC_BARLTN,  RalriZo.Properties.Resources.SETT_DESCR_ISC_BARLTN, m_s_GuidIscBarElong, iDoubleParDataType),
                new ParData(RalriZo.Properties.Resources.SETT_NAME_ISC_BAR_TR,  RalriZo.Properties.Resources.SETT_DESCR_ISC_BAR_TR, m_s_GuidIscBarTR, iDoubleParDataType)
            };

            // Arrays of parameter numbers for bars and plates
            int[] ParsForBars = { 0, 11, 13, 15, 16, 6, 3, 4, 8 };
            // Members get positions 0, 3, 4, 6, 8, 11, 13, 15 and 16, panels get 1, 2, 5, 7, 9,
            // 10, 12 and 14, so each of the 17 entries is bound to exactly one of the two
            // categories.
            int[] ParsForPlates = { 1, 12, 14, 7, 2, 5, 9, 10 };

			// A definition whose GUID matches an entry fills that entry's Def directly in the
			// array; entries left with a null Def are created next.
			foreach (ExternalDefinition def in defGroup.Definitions)
			{
				if (def != null)
				{
					for (int i = 0; i < arParData.Length; i++)
					{
                        // If param is NOT found, then it will be created below
						if (def.GUID.CompareTo(arParData[i].Guid) == 0)
						{
							arParData[i].Def = def;
							break;
						}
					}
				}
			}

            // Now create new data parameters that were not found above
            for (int i = 0; i < arParData.Length; i++)
            {
				// aParData is a copy, hence the write-back after Def is set.
				ParData aParData = arParData[i];

				if (aParData.Def == null)
				{
					// The new definition gets the entry's fixed GUID, so a later call finds it in
					// the matching loop and does not create it twice.
					ExternalDefinitionCreationOptions options = new ExternalDefinitionCreationOptions(aParData.strName, aParData.eType);
					options.GUID = aParData.Guid;
                    options.Description = aParData.strDescr;

					aParData.Def = defGroup.Definitions.Create(options) as ExternalDefinition;

					arParData[i] = aParData;
				}
			}
			
			// Bind parameters to analytical members
			Category revitCatBar = m_App.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_AnalyticalMember);
            
            // Three cases per member parameter: an unbound definition gets a new binding whose set
            // holds only analytical members; a binding lacking that category gets it added and is
            // reinserted, keeping the categories it had; a binding that already covers members is
            // left alone.
            foreach (int iParNumBars in ParsForBars)
            {
				// The result is null when the definition has no instance binding yet.
				InstanceBinding revitElemBinding = revitBindings.get_Item(arParData[iParNumBars].Def) as InstanceBinding;
                if (null == revitElemBinding)
                {
					// Create new binding with a new category set
					CategorySet catSet1 = m_App.Application.Create.NewCategorySet();
					catSet1.Insert(revitCatBar);

					InstanceBinding instanceBinding1 = m_App.Application.Create.NewInstanceBinding(catSet1);
					revitBindings.Insert(arParData[iParNumBars].Def, instanceBinding1, GroupForgeTypeId_StructuralAnalysis);
				}

                // Ensure category exists in binding
                else if (!revitElemBinding.Categories.Contains(revitCatBar))
                {
					CategorySet catSet1 = revitElemBinding.Categories;
					if (!catSet1.Contains(revitCatBar))
					{
						catSet1.Insert(revitCatBar);
					}

					InstanceBinding instanceBinding1 = m_App.Application.Create.NewInstanceBinding(catSet1);
					revitBindings.ReInsert(arParData[iParNumBars].Def, instanceBinding1, GroupForgeTypeId_StructuralAnalysis);
				}
			}
			
			// Bind parameters to analytical panels
			Category revitCatPlate = m_App.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_AnalyticalPanel);
            
            // Same three cases for the panel parameters with the analytical panel category.
            foreach (int iParNumPlates in ParsForPlates)
            {
				InstanceBinding revitElemBinding = revitBindings.get_Item(arParData[iParNumPlates].Def) as InstanceBinding;
                if (null == revitElemBinding)
                {
					// Create new binding with a new category set
					CategorySet catSet1 = m_App.Application.Create.NewCategorySet();
					catSet1.Insert(revitCatPlate);
                    
					InstanceBinding instanceBinding1 = m_App.Application.Create.NewInstanceBinding(catSet1);
					revitBindings.Insert(arParData[iParNumPlates].Def, instanceBinding1, GroupForgeTypeId_StructuralAnalysis);
				}

                // Ensure category exists in binding
                else if (!revitElemBinding.Categories.Contains(revitCatPlate))
                {
					CategorySet catSet1 = revitElemBinding.Categories;
					if (!catSet1.Contains(revitCatPlate))
					{
						catSet1.Insert(revitCatPlate);
					}

					InstanceBinding instanceBinding1 = m_App.Application.Create.NewInstanceBinding(catSet1);
					revitBindings.ReInsert(arParData[iParNumPlates].Def, instanceBinding1, GroupForgeTypeId_StructuralAnalysis);
				}
			}
        }

		private void buttonClose3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

		/// <summary>
		/// Opens KmRst.ini in the settings directory; Process.Start does not wait for the editor,
		/// so the dialog stays usable meanwhile.
		/// </summary>
		private void buttonOptions_Click(object sender, EventArgs e)
		{
			// The editor is looked up on the PATH; the path is quoted, so spaces and backslashes reach
			// it as they are.
			Process.Start(new ProcessStartInfo("notepad.exe", "\"" + Utility.GetDir(LiraDirEnum.kSett) + @"\KmRst.ini""") { UseShellExecute = false });
		}

        private void buttonOptions2_Click(object sender, EventArgs e)
        {
            this.buttonOptions_Click(sender, e);
        }

        /// <summary>
        /// Makes the two open-after-export choices exclusive: checking one clears the other, while
        /// both may be unchecked.
        /// </summary>
        private void checkBoxOpenInVisor_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxOpenInVisor.Checked == true)
            {
                checkBoxOpenInSapfir.Checked = false;
            }
        }

        private void checkBoxOpenInSapfir_CheckedChanged(object sender, EventArgs e)
        {
			if (checkBoxOpenInSapfir.Checked == true)
			{
				checkBoxOpenInVisor.Checked = false;
			}
		}


        /// <summary>
        /// Runs the export synchronously and only then closes, so FormClosed, and with it
        /// ExportFormClosed, follows the finished export.
        /// </summary>
        public void ExportAndClose()
        {
            m_ExpObj.ExecuteExport();
            this.Close();
        }

		/// <summary>
		/// The export is not run here; SetExport hands the form to the external event handler and
		/// Raise queues it. Both export buttons behave the same.
		/// </summary>
		private void buttonExport1_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_ExternalEventHandler.SetExport(this);

            // go
            m_ExternalEvent.Raise();
		}

		private void buttonExport2_Click(object sender, System.EventArgs e)
        {
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			m_ExternalEventHandler.SetExport(this);

			// go
			m_ExternalEvent.Raise();
		}


		/// <summary>
		/// Recomputes the two selection flags. Each selected id is resolved to an analytical
		/// element, directly or through ExportToLira.GetAnalyticalModel, and its category is
		/// compared with the member and panel categories; a mixed selection sets both flags and an
		/// empty one leaves both false.
		/// </summary>
		private void UpdateSelFlags()
        {
			m_bSelBars = m_bSelPlates = false;

			Autodesk.Revit.DB.Document revitDoc = m_App.ActiveUIDocument.Document;
			ICollection<ElementId> selIds = m_App.ActiveUIDocument.Selection.GetElementIds();
			foreach (ElementId elId in selIds)
			{
				Element revitEl = revitDoc.GetElement(elId);
				AnalyticalElement analytEl;
				analytEl = revitEl as AnalyticalElement;
				if (analytEl == null)
				{
					analytEl = ExportToLira.GetAnalyticalModel(revitEl);
				}

				if (analytEl != null)
				{
					// Category ids are compared as long values against the built-in category
					// numbers.
					long lCatId = ExportToLira.Value(analytEl.Category.Id);
					if (lCatId == (long)BuiltInCategory.OST_AnalyticalMember)
					{
						m_bSelBars = true;
					}
					if (lCatId == (long)BuiltInCategory.OST_AnalyticalPanel)
					{
						m_bSelPlates = true;
					}
				}
			}
		}

		/// <summary>
		/// Fills Ops field by field from an entity of the settings schema. If any read throws, for
		/// example because a field is absent, Ops is replaced by a fresh SapfirFeaOptions, so
		/// values read before the failure are dropped as well; that replacement is why Ops is
		/// passed by ref.
		/// </summary>
		public static void ReadSapfirOptions(Schema Schema, Entity Entity, ref SapfirFeaOptions Ops)
        {
            try
            {
				Ops.fEpsIsc = Entity.Get<double>(Schema.GetField("EpsIsc"), UnitTypeId.General);
				Ops.fEpsAng = Entity.Get<double>(Schema.GetField("EpsAng"), UnitTypeId.General);
				Ops.fStepAppr = Entity.Get<double>(Schema.GetField("StepAppr"), UnitTypeId.General);
				Ops.fEpsCoinc = Entity.Get<double>(Schema.GetField("EpsCoinc"), UnitTypeId.General);
				Ops.fEpsUnion = Entity.Get<double>(Schema.GetField("EpsUnion"), UnitTypeId.General);
				Ops.eIscMethod = (DoIsc)Entity.Get<int>(Schema.GetField("IscMethod"));
				Ops.fDLenthenBar = Entity.Get<double>(Schema.GetField("DLenthenBar"), UnitTypeId.General);
				Ops.fArbAng = Entity.Get<double>(Schema.GetField("ArbAng"), UnitTypeId.General);
				Ops.bArbAxes = Entity.Get<bool>(Schema.GetField("ArbAxes"));
				Ops.bArbBars = Entity.Get<bool>(Schema.GetField("ArbBars"));
				Ops.eIscParlBars = (IscParlBars)Entity.Get<int>(Schema.GetField("IscParlBars"));
				Ops.fIscBarR = Entity.Get<double>(Schema.GetField("IscBarR"), UnitTypeId.General);
				Ops.fLoadDiscr = Entity.Get<double>(Schema.GetField("LoadDiscr"), UnitTypeId.General);
				Ops.fLoadR = Entity.Get<double>(Schema.GetField("LoadR"), UnitTypeId.General);
				Ops.fLoadRm = Entity.Get<double>(Schema.GetField("LoadRm"), UnitTypeId.General);
				Ops.fLoadL = Entity.Get<double>(Schema.GetField("LoadL"), UnitTypeId.General);
				Ops.iRcNorms = Entity.Get<int>(Schema.GetField("RcNorms"));
				Ops.bPassDefMats = Entity.Get<bool>(Schema.GetField("PassDefMats"));
			}
            catch (Exception)
            {
				Ops = new SapfirFeaOptions();   // Load defaults
			}
        }

		/// <summary>
		/// Loads starting values in two passes. The settings entity on ProjectInformation, when
		/// valid, fills m_Ops and m. Then the selection is scanned for the first analytical element
		/// with a non-zero bar step and the first with a TriOpts parameter, and both strings are
		/// passed to m at the end; with no analytical element in the selection both stay empty and
		/// are still passed.
		/// </summary>
		private void GetParsFromActiveDocOrSel()
		{
            // Get active document data from revit ProjectInformation
            Schema schema = GetOrCreateDefParsEStorageSchema();
			Autodesk.Revit.DB.Document revitDoc = m_App.ActiveUIDocument.Document;
            Autodesk.Revit.DB.Element RevitLiraSettings = revitDoc.ProjectInformation;
            Entity entity = RevitLiraSettings.GetEntity(schema);
            // GetEntity returns an invalid entity when nothing was stored, which is the case on a
            // document never saved with these settings.
            if (entity != null && entity.IsValid())
			{
				string strBarDivStep = entity.Get<string>(schema.GetField("BarDivStep"));
				string strDocTriOpts = entity.Get<string>(schema.GetField("TriOpts"));

                ReadSapfirOptions(schema, entity, ref m_Ops);

				m.SetBarDivStepStr(strBarDivStep);
				m.SetTriOptsStr(strDocTriOpts);
			}

			// Get selected data to set controls (since we are now before user changed any specific values for selection)
			ICollection<ElementId> selIds = m_App.ActiveUIDocument.Selection.GetElementIds();
			string strBarDiv = "";
			string strTriOpts = "";

			// Refreshed here so the first GetDataFromCtrls sees the selection the dialog opened
			// with.
			UpdateSelFlags();

			// Scan for bars or plates to get defaults
			foreach (ElementId elId in selIds)
			{
				Element revitEl = revitDoc.GetElement(elId);
				AnalyticalElement analytEl;
				analytEl = revitEl as AnalyticalElement;
				if (analytEl == null)
				{
					analytEl = ExportToLira.GetAnalyticalModel(revitEl);
				}

				if (analytEl != null)
				{
					if (strBarDiv != null && strBarDiv.Length == 0)
					{
						Parameter elParam1 = analytEl.get_Parameter(m_s_GuidDefBarLen);
						// The step is stored as a number; 0 means none of its own, as the export reads it.
						if (elParam1 != null && elParam1.AsDouble() != 0)
						{
							strBarDiv = Utility.ToStringC_G(elParam1.AsDouble());
						}
					}
					// AsString can return null; once strTriOpts is null no later element is asked
					// for it and the early break below cannot happen.
					if (strTriOpts != null && strTriOpts.Length == 0)
					{
						Parameter elParam2 = analytEl.get_Parameter(m_s_GuidOptTriOpts);
						if (elParam2 != null)
						{
							strTriOpts = elParam2.AsString();
						}
					}
					// Stops once both are found: if the first analytical element yields both, the
					// loop ends there; otherwise later elements fill whichever value is still
					// empty.
					if (strBarDiv != null && strBarDiv.Length > 0 && strTriOpts != null && strTriOpts.Length > 0)
					{
						break;
					}
				}
			}
            
            m.SetBarDivStepStr(strBarDiv);
            m.SetTriOptsStr(strTriOpts);
        }

        /// <summary>
        /// Called by ApplyPropToSel and SetDefParsToActiveDoc_Transacted, each of which supplies
        /// the transaction.
        /// </summary>
        internal void SetDefParsToActiveDoc()
        {
			// Get active document data from revit ProjectInformation
			Schema schema = GetOrCreateDefParsEStorageSchema();

			// A fresh Entity replaces the one already stored on ProjectInformation for this
			// schema. When m_bDefault is false, BarDivStep and TriOpts keep their stored values.
			// The caller must hold an open transaction.
			Entity entity = new Entity(schema);
			Field barDivStep, triOpts;
			if (m_bDefault)
			{
				barDivStep = schema.GetField("BarDivStep");
				entity.Set<string>(barDivStep, m.GetBarDivStepStr());

				triOpts = schema.GetField("TriOpts");
				entity.Set<string>(triOpts, m.GetTriOptsStr());
			}
			else
			{
				// With no valid stored entity the two string fields are not set in the new one.
				Entity stored = m_App.ActiveUIDocument.Document.ProjectInformation.GetEntity(schema);
				if (stored != null && stored.IsValid())
				{
					barDivStep = schema.GetField("BarDivStep");
					entity.Set<string>(barDivStep, stored.Get<string>(barDivStep));

					triOpts = schema.GetField("TriOpts");
					entity.Set<string>(triOpts, stored.Get<string>(triOpts));
				}
			}
			
			// Each name must exist in the schema built by GetOrCreateDefParsEStorageSchema;
			// GetField returns null for an unknown name and the Set call then fails.
			Field epsIsc = schema.GetField("EpsIsc");
			entity.Set<double>(epsIsc, m_Ops.fEpsIsc, UnitTypeId.General);
			Field epsAng = schema.GetField("EpsAng");
			entity.Set<double>(epsAng, m_Ops.fEpsAng, UnitTypeId.General);
			Field stepAppr = schema.GetField("StepAppr");
			entity.Set<double>(stepAppr, m_Ops.fStepAppr, UnitTypeId.General);
			Field epsCoinc = schema.GetField("EpsCoinc");
			entity.Set<double>(epsCoinc, m_Ops.fEpsCoinc, UnitTypeId.General);
			Field epsUnion = schema.GetField("EpsUnion");
			entity.Set<double>(epsUnion, m_Ops.fEpsUnion, UnitTypeId.General);
			Field iscMethod = schema.GetField("IscMethod");
			entity.Set<int>(iscMethod, (int)m_Ops.eIscMethod);
			Field dLenthenBar = schema.GetField("DLenthenBar");
			entity.Set<double>(dLenthenBar, m_Ops.fDLenthenBar, UnitTypeId.General);
			Field arbAng = schema.GetField("ArbAng");
			entity.Set<double>(arbAng, m_Ops.fArbAng, UnitTypeId.General);
			Field arbAxes = schema.GetField("ArbAxes");
			entity.Set<bool>(arbAxes, m_Ops.bArbAxes);
			Field arbBars = schema.GetField("ArbBars");
			entity.Set<bool>(arbBars, m_Ops.bArbBars);
			Field iscParlBars = schema.GetField("IscParlBars");
			entity.Set<int>(iscParlBars, (int)m_Ops.eIscParlBars);
			Field iscBarR = schema.GetField("IscBarR");
			entity.Set<double>(iscBarR, m_Ops.fIscBarR, UnitTypeId.General);
			Field loadDiscr = schema.GetField("LoadDiscr");
			entity.Set<double>(loadDiscr, m_Ops.fLoadDiscr, UnitTypeId.General);
			Field loadR = schema.GetField("LoadR");
			entity.Set<double>(loadR, m_Ops.fLoadR, UnitTypeId.General);
			Field loadRm = schema.GetField("LoadRm");
			entity.Set<double>(loadRm, m_Ops.fLoadRm, UnitTypeId.General);
			Field loadL = schema.GetField("LoadL");
			entity.Set<double>(loadL, m_Ops.fLoadL, UnitTypeId.General);
			Field rcNorms = schema.GetField("RcNorms");
			entity.Set<int>(rcNorms, m_Ops.iRcNorms);
			Field passDefMats = schema.GetField("PassDefMats");
			entity.Set<bool>(passDefMats, m_Ops.bPassDefMats);

			Autodesk.Revit.DB.Element RevitLiraSettings = m_App.ActiveUIDocument.Document.ProjectInformation;
            RevitLiraSettings.SetEntity(entity);
        }

        /// <summary>
        /// Maps a 1-based norm number to the combo box: with its 11 designer items, 3 selects index
        /// 2, 15 has no item and is shown as text, and 0 or less selects index 6, the seventh item,
        /// matching the default 7 in GetRcNormsFromComboBox.
        /// </summary>
        private void SetRcNormsToComboBox(int iNorms)
        {
			if (iNorms >= 1 && iNorms <= comboBoxRcNorms.Items.Count)
			{
				comboBoxRcNorms.SelectedIndex = iNorms - 1;
			}
			else if(iNorms >= 1)
			{
				comboBoxRcNorms.Text =  iNorms.ToString() ;
			}
			else
			{
				comboBoxRcNorms.SelectedIndex = 6;
            }
        }

		/// <summary>
		/// Copies m, m_bDefault and m_Ops onto the controls; while the constructor runs, the change
		/// events this fires do not refresh the preview.
		/// </summary>
		private void SetDataToCtrls()
        {
            textBoxDivideBars.Text = m.GetBarDivStepStr();

			radioButtonMeshTriang.Checked = m.eTriMethod == TriMethodEnum.eTriang;
			radioButtonMeshQuadAdapt.Checked = m.eTriMethod == TriMethodEnum.eQuadAdapt;
            radioButtonMeshQuad.Checked = m.eTriMethod == TriMethodEnum.eQuad;

			textBoxMeshStep.Text = m.GetTriStepStr();
			checkBoxAddNewPts.Checked = m.bAddNewPts;
			checkBoxConvertToTriangs.Checked = m.bMakeTriangles;

			textBoxMinTriangAngle.Text = m.GetTriAngleStr();

			checkBoxApplyByDef.Checked = m_bDefault;

            propertyGrid1.SelectedObject = m_Ops;
            // Setting this fires checkAssignMatByType_CheckedChanged on a change, but the values
            // are then equal, so nothing is queued; that matters because the external event
            // handler does not exist yet during construction.
            checkAssignMatByType.Checked = m_Ops.bPassDefMats;

            SetRcNormsToComboBox(m_Ops.iRcNorms);

			// Update triangulation parameter text
			Update_textBoxParVal(null, null);
		}

		/// <summary>
		/// Retries RefillSapfirMats whenever the cache is empty, so a failed load is tried again on
		/// every call; the designer items are cleared even if the list comes back empty.
		/// </summary>
		private void UpdateMatList()
		{
			if (m_s_SapfirMats.Count == 0)
            {
				RefillSapfirMats();
			}

			listBoxMats.Items.Clear();
			foreach (string strMat in m_s_SapfirMats)
			{
				listBoxMats.Items.Add(strMat);
			}

			UpdateAnalytMatButtonState();
		}

		/// <summary>
		/// Starts a SapfirApplication and keeps only materials whose HasAnalysisData is true, in
		/// index order. Any exception ends the loop and is swallowed, leaving the names gathered so
		/// far.
		/// </summary>
		private static void RefillSapfirMats()
		{
			m_s_SapfirMats.Clear();

			try
			{
				SapfirApplication SpfApp = new SapfirApplication(false);
				SapfirMaterials SpfMats = SpfApp.GetSetMaterials();
				int nMats = SpfMats.GetCount();

				for (int i = 0; i < nMats; i++)
				{
					SapfirMaterial SpfMat = SpfMats.GetMaterialByIndex(i);
					if (SpfMat.HasAnalysisData())
					{
						m_s_SapfirMats.Add(SpfMat.GetName());
					}
				}
			}
			catch
			{
				// Not handled
			}
		}

		/// <summary>
		/// Takes the leading number of the combo text, split on dots, spaces and commas: "3. name"
		/// gives 3, "12, name" gives 12, and empty text or text not starting with a number gives 7.
		/// </summary>
		private int GetRcNormsFromComboBox()
		{
			int iNorms = 7;	// 7 is default
			string[] strArr = comboBoxRcNorms.Text.Split(new Char[] { '.', ' ', ',' });
			int iParsed;
			if (strArr != null && strArr.Length > 0 && int.TryParse(strArr[0], out iParsed))
            {
				iNorms = iParsed;
            }

			return iNorms;
		}

		private string GetDataFromCtrls()
		{
			return GetDataFromCtrls(m, true);
		}

		/// <summary>
		/// Used with m by buttonApply_Click and with a scratch TriOpts by Update_textBoxParVal;
		/// both forms also parse the bar step.
		/// </summary>
		private string GetDataFromCtrls(TriOpts Dst)
        {
			return GetDataFromCtrls(Dst, true);
        }


		/// <summary>
		/// Sets fields from Controls to Dst. If Dst = null sets fields from Controls to this.m
		/// if (bGetBarDivStep == false) - does not update bar triangulation data
		/// </summary>
		private string GetDataFromCtrls(TriOpts Dst, bool bGetBarDivStep)
		{
			if (Dst == null)
            {
				Dst = m;
            }

			string strRes = "";
            // Every call, including the preview refresh with a scratch TriOpts, copies
            // checkBoxApplyByDef into m_bDefault.
            m_bDefault = checkBoxApplyByDef.Checked;

			if (bGetBarDivStep)
			{
				// The bar step is parsed only as default or for a selected member; otherwise a bad
				// value in its box raises no error.
				if (m_bDefault || m_bSelBars)
				{
					if (true != Dst.SetBarDivStepStr(textBoxDivideBars.Text))
					{
						strRes += RalriZo.Properties.Resources.ERR_TRI_BAR_DIV + "\n";
					}
				}
			}

			// Mesh settings likewise need the default flag or a selected panel; without either,
			// Dst's mesh values stay as they were and no error is reported for them.
			if (m_bDefault || m_bSelPlates)
			{
				if (true != Dst.SetTriStepStr(textBoxMeshStep.Text))
				{
					strRes += RalriZo.Properties.Resources.ERR_TRI_STEP + "\n";
				}
				// The minimum angle is parsed only for the triangle method; each failed field
				// appends one message line, so two failures give two lines.
				if(radioButtonMeshTriang.Checked && true != Dst.SetTriAngleStr(textBoxMinTriangAngle.Text))
				{
					strRes += RalriZo.Properties.Resources.ERR_TRI_STEP + "\n";
				}

				// With no radio button checked the quad method is taken.
				TriMethodEnum Meth;
                if (radioButtonMeshTriang.Checked)
                {
                    Meth = TriMethodEnum.eTriang;
                }
                else if (radioButtonMeshQuadAdapt.Checked)
                {
                    Meth = TriMethodEnum.eQuadAdapt;
                }
                else
                {
                    Meth = TriMethodEnum.eQuad;
                }

				Dst.SetTriMethod(Meth);

				Dst.bAddNewPts = checkBoxAddNewPts.Checked;
				Dst.bMakeTriangles = checkBoxConvertToTriangs.Checked;
			}

			return strRes;
		}

		/// <summary>
		/// Removes the triangulation, settings and materials pages, leaving the two export pages.
		/// </summary>
		private void HideTriangOptions()
		{
			tab.TabPages.Remove(tabPageTriang);
			tab.TabPages.Remove(tabPageSettings);
            tab.TabPages.Remove(tabPageMats);
        }

		/// <summary>
		/// Rebuilds the read-only preview from the controls into a scratch TriOpts, leaving m
		/// unchanged. The text is replaced only when parsing succeeded, so the last valid string
		/// stays on screen, while the picture follows the chosen method in either case.
		/// </summary>
		private void Update_textBoxParVal(object sender, EventArgs e)
        {
			if (!m_bHandleModified)
            {
				return;
            }

			TriOpts Opts = new TriOpts();
			String strErr = GetDataFromCtrls(Opts);
			if (strErr == "")
			{
                textBoxParVal.Text = Opts.GetTriOptsStr(); 
			}

			if (Opts.eTriMethod == TriMethodEnum.eTriang && labelPicture.Image != RalriZo.Properties.Resources.mesher0)
			{
				labelPicture.Image = RalriZo.Properties.Resources.mesher0;
			}
            if (Opts.eTriMethod == TriMethodEnum.eQuadAdapt && labelPicture.Image != RalriZo.Properties.Resources.mesher1)
            {
				labelPicture.Image = RalriZo.Properties.Resources.mesher1;
			}
			if (Opts.eTriMethod == TriMethodEnum.eQuad && labelPicture.Image != RalriZo.Properties.Resources.mesher2)
			{
				labelPicture.Image = RalriZo.Properties.Resources.mesher2;
			}
		}



        /// <summary>
        /// Starts the shared save dialog from the box text and writes the chosen path back only on
        /// OK. The three browse buttons share saveFileDlg, so each sets its own filter before
        /// showing it.
        /// </summary>
        private void buttonBrowseForFileS2L_Click(object sender, EventArgs e)
		{
			saveFileDlg.FileName = editFileNameS2L.Text;
			saveFileDlg.Filter = RalriZo.Properties.Resources.FILTER_FILE_S2L;

			if (DialogResult.OK == saveFileDlg.ShowDialog())
			{
				editFileNameS2L.Text = saveFileDlg.FileName;
			}
		}

		private void buttonBrowseForFileLirakm_Click(object sender, EventArgs e)
		{
			saveFileDlg.FileName = editFileNameLiraKm.Text;
			saveFileDlg.Filter = RalriZo.Properties.Resources.FILTER_FILE_LIRAKM;

			if (DialogResult.OK == saveFileDlg.ShowDialog())
			{
				editFileNameLiraKm.Text = saveFileDlg.FileName;
			}
		}

        private void buttonBrowseForFileIfc_Click(object sender, EventArgs e)
        {
			saveFileDlg.FileName = editFileNameIfc.Text;
			saveFileDlg.Filter = RalriZo.Properties.Resources.FILTER_FILE_IFC;

			if (DialogResult.OK == saveFileDlg.ShowDialog())
			{
				editFileNameIfc.Text = saveFileDlg.FileName;
			}
		}

		/// <summary>
		/// Opens RevitProfiles.ini from the settings directory without waiting for the editor.
		/// </summary>
		private void buttonEdit_Click(object sender, EventArgs e)
		{
			// The editor is looked up on the PATH; the path is quoted, so spaces and backslashes reach
			// it as they are.
			Process.Start(new ProcessStartInfo("notepad.exe", "\"" + Utility.GetDir(LiraDirEnum.kSett) + @"\RevitProfiles.ini""") { UseShellExecute = false });
		}

		/// <summary>
		/// The parsed norm number goes into m_Ops at once, then the settings write is queued under
		/// the triangulation undo name.
		/// </summary>
		private void buttonApplyRcNorms_Click(object sender, EventArgs e)
        {
            m_Ops.iRcNorms = GetRcNormsFromComboBox();

			// Send to revit
			// Commit data into active document
			m_ExternalEventHandler.SetDefParsToActiveDocData(this, RalriZo.Properties.Resources.UNDO_ACT_TRI_OPT);
			// go
			m_ExternalEvent.Raise();
		}

		/// <summary>
		/// Gives SetDefParsToActiveDoc its own transaction; Revit does not allow starting it while
		/// another transaction is open on the document.
		/// </summary>
		internal void SetDefParsToActiveDoc_Transacted()
        {
			Autodesk.Revit.DB.Transaction tr = new Autodesk.Revit.DB.Transaction(m_App.ActiveUIDocument.Document, RalriZo.Properties.Resources.UNDO_ACT_TRI_OPT);
			tr.Start();

			SetDefParsToActiveDoc();

			tr.Commit();
		}

        /// <summary>
        /// Queues a write only on a real change of m_Ops.bPassDefMats, so setting the checkbox from
        /// m_Ops in SetDataToCtrls queues nothing.
        /// </summary>
        private void checkAssignMatByType_CheckedChanged(object sender, EventArgs e)
        {
			if (m_Ops.bPassDefMats != checkAssignMatByType.Checked)
            {
				m_Ops.bPassDefMats = checkAssignMatByType.Checked;

				// Send to revit
				// Commit data into active document
				m_ExternalEventHandler.SetDefParsToActiveDocData(this, RalriZo.Properties.Resources.UNDO_ACT_TRI_OPT);
				// go
				m_ExternalEvent.Raise();
			}
        }

		/// <summary>
		/// Refuses with an error while SapfirApplication reports an active document; otherwise
		/// clears the cache so UpdateMatList loads it again, and hides the edit hint.
		/// </summary>
		private void buttonMatsRefresh_Click(object sender, EventArgs e)
		{
			SapfirApplication SpfApp = new SapfirApplication(false);
			var doc = SpfApp.GetActiveDoc();
			if (doc != null)
			{
				MessageBox.Show(RalriZo.Properties.Resources.ERR_ANALYT_MAT_ACTIVE_DOC_EXIST, RalriZo.Properties.Resources.LIRA_SAPR, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			m_s_SapfirMats.Clear();
			UpdateMatList();
            HideEditHint();
		}

        /// <summary>
        /// Same active-document check, then opens the material dialog modally with saving enabled.
        /// The list is not reloaded afterwards, and the hint stays visible until Refresh or Copy
        /// hides it.
        /// </summary>
        private void buttonEditMats_Click(object sender, EventArgs e)
		{
			SapfirApplication SpfApp = new SapfirApplication(true);
			var doc = SpfApp.GetActiveDoc();
			if (doc != null)
			{
				MessageBox.Show(RalriZo.Properties.Resources.ERR_ANALYT_MAT_ACTIVE_DOC_EXIST, RalriZo.Properties.Resources.LIRA_SAPR, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			SapfirMaterialsDialog SpfMatsDlg = SpfApp.GetMaterialDlg();

			SpfMatsDlg.EnableSaveButton(true);
			ShowEditHint();

            SpfMatsDlg.DoModal();
        }

        /// <summary>
        /// Show hint to save data if user modifies materials in Sapfir
        /// </summary>
        private void ShowEditHint()
        {
            pictureBoxMatEditInfoIcon.Show();
            labelMatEditHint1.Show();
            labelMatEditHint2.Show();
        }

        private void HideEditHint()
        {
			pictureBoxMatEditInfoIcon.Hide();
			labelMatEditHint1.Hide();
			labelMatEditHint2.Hide();
		}

        /// <summary>
        /// Joins the selected names in list order, each followed by CRLF, so picking A and B gives
        /// A, CRLF, B, CRLF. The length check skips the clipboard when nothing is selected, since
        /// Clipboard.SetText rejects an empty string.
        /// </summary>
        private void buttonMatsCopyText_Click(object sender, EventArgs e)
        {
			string strSelText = "";
			for (int i = 0, end = listBoxMats.Items.Count; i < end; ++i)
			{
				if (listBoxMats.GetSelected(i))
				{
					strSelText += listBoxMats.Items[i] + "\r\n";
				}
			}
			if (strSelText.Length > 0)
			{
				Clipboard.SetText(strSelText);
			}

			HideEditHint();
		}

        private void buttonClose4_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Assign also needs a loaded cache, so picking a designer item while the cache is empty
		/// leaves it disabled.
		/// </summary>
		private void UpdateAnalytMatButtonState()
		{
			// Assign is enabled if only 1 mat is selected
			buttonAssignMat.Enabled = listBoxMats.SelectedIndices.Count == 1 && m_s_SapfirMats.Count > 0;
			// Copy is enabled
			buttonMatsCopyText.Enabled = listBoxMats.SelectedIndices.Count > 0;	// > 0 because list box has multiple selection mode
		}

		private void listBoxMats_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateAnalytMatButtonState();
		}

		/// <summary>
		/// Runs one transaction named strUndoName that, in order, rewrites the settings entity if
		/// bCreatePropsInDoc, ensures parameters and bindings if bCreateProp, and sets Props[i] on
		/// the parameter with Guids[i] of every selected analytical element. That order lets a
		/// first apply on a new document create and bind the parameters before their values are
		/// set. It relies on the selection flags from the last UpdateSelFlags call and returns
		/// before opening the transaction when nothing is to be done.
		/// </summary>
		internal void ApplyPropToSel(bool bCreatePropsInDoc, bool bCreateProp, object[] Props, Guid[] Guids, string strUndoName)
		{
			// Determine whether any actions are to be made on active document
			if (!bCreatePropsInDoc && 
				!bCreateProp && 
				m_bSelBars == false && 
				m_bSelPlates == false)
			{
				return;
			}

            // Commit data into active document
            Autodesk.Revit.DB.Transaction Tr = new Autodesk.Revit.DB.Transaction(m_App.ActiveUIDocument.Document, strUndoName);
			Tr.Start();

			if (bCreatePropsInDoc == true)
			{
				SetDefParsToActiveDoc();
			}
			if (bCreateProp == true)
            {
				EnsureLiraSharedParametersInElsAreCreated();
			}

			if (m_bSelBars || m_bSelPlates)
            {
				ICollection<ElementId> selIds = m_App.ActiveUIDocument.Selection.GetElementIds();
				Autodesk.Revit.DB.Document revitDoc = m_App.ActiveUIDocument.Document;
				foreach (ElementId elId in selIds)
				{
					Element revitEl = revitDoc.GetElement(elId);
					AnalyticalElement analytEl;
					analytEl = revitEl as AnalyticalElement;
					if (analytEl == null)
					{
						analytEl = ExportToLira.GetAnalyticalModel(revitEl);
					}

					if (analytEl != null)
					{
						// Props and Guids pair by index; an element without the parameter is
						// skipped, which lets one call carry a member-only and a panel-only GUID.
						for (int i = 0, iEnd = Props.Length; i < iEnd; i++)
                        {
							Parameter elParamBarDiv = analytEl.get_Parameter(Guids[i]);
							if (elParamBarDiv != null)
							{
								object Prop = Props[i];
								Debug.Indent();
								// Debug output appears only in builds with DEBUG defined, since
								// Debug methods are conditional.
								Debug.WriteLine("ElId: " + elId.IntegerValue + " Prop: " + Prop);
								Debug.Unindent();

								// The exact runtime type picks the Set overload among string,
								// double, int and ElementId; a value of any other type, such as a
								// float, is not written.
								if (Prop.GetType() == typeof(string))
								{
									elParamBarDiv.Set((string)Prop);
								}
								else if (Prop.GetType() == typeof(double))
								{
									elParamBarDiv.Set((double)Prop);
								}
								else if (Prop.GetType() == typeof(int))
								{
									elParamBarDiv.Set((int)Prop);
								}
								else if (Prop.GetType() == typeof(ElementId))
								{
									elParamBarDiv.Set((ElementId)Prop);
								}
							}
						}
					}
				}
			}

			Tr.Commit();
		}

        private void buttonAssignMat_Click(object sender, EventArgs e)
        {
			// Needs one selected item; UpdateAnalytMatButtonState enables the button only when
			// exactly one is selected.
			int iFirstSelInd = listBoxMats.SelectedIndices[0];
            string strMatName = listBoxMats.Items[iFirstSelInd].ToString();

            // Flags are refreshed before queuing; the name is sent for both material GUIDs, and
            // each element takes it only for a parameter it has.
            UpdateSelFlags();

            // Commit data into active document
            m_ExternalEventHandler.SetApplyToSelData(this, false, true, new object[] { strMatName, strMatName }, 
				new Guid[] { m_s_GuidSpfMat1, m_s_GuidSpfMat2 }, RalriZo.Properties.Resources.UNDO_ACT_ANALYT_MATS);
            // go
            m_ExternalEvent.Raise();
        }

        /// <summary>
        /// Clears both material parameters on the selected elements by writing empty strings;
        /// nothing is queued without a member or panel selected.
        /// </summary>
        private void buttonResetMat_Click(object sender, EventArgs e)
        {
			UpdateSelFlags();

			if (m_bSelBars == false && m_bSelPlates == false) { return; }

			m_ExternalEventHandler.SetApplyToSelData(this, false, true, new object[] { "", "" },
				new Guid[] { m_s_GuidSpfMat1, m_s_GuidSpfMat2 }, RalriZo.Properties.Resources.UNDO_ACT_ANALYT_MATS);
            // go
            m_ExternalEvent.Raise();
        }

        /// <summary>
        /// HelpPages follow the order the tabs are added in InitializeComponent; an index of 5 or
        /// more falls back to the first page. The topic is opened in LiraFEM.chm from the utilities
        /// directory.
        /// </summary>
        private void ExportToLiraForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string[] HelpPages = new string[] {  "Explain/_EXPL_REVIT.htm#cmd_triang", 
                                                "Explain/_EXPL_REVIT.htm#cmd_parameters",
                                                "Explain/_EXPL_REVIT.htm#cmd_materials",
                                                "Explain/_EXPL_REVIT.htm#cmd_export_Lira",
                                                "Explain/_EXPL_REVIT.htm#cmd_export_Sapfir" };
            int iTab = tab.SelectedIndex;
            string strHelpFile = iTab < 5 ? HelpPages[iTab] : HelpPages[0];

            Help.ShowHelp(this, ((KM.IKmLiraDirectories)Utility.GetKmDirs()).GetDir(KM.LiraDirEnum.kUtils) + "\\LiraFEM.chm", strHelpFile);

        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 asks for help wherever the focus is; Mono gives it only to the focused control
            if (keyData == Keys.F1)
            {
                ExportToLiraForm_HelpRequested(this, new HelpEventArgs(MousePosition));
                return true;
            }
            // Returning true above stops F1 from being processed further.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// No values are sent, only the request with the second flag true, under the
        /// general-parameters undo name.
        /// </summary>
        private void buttonCreateIndividualParams_Click(object sender, EventArgs e)
        {
			UpdateSelFlags();

			// Create shared parameters
			m_ExternalEventHandler.SetApplyToSelData(this, false, true, new object[] { }, new Guid[] { }, RalriZo.Properties.Resources.UNDO_ACT_FE_GEN_PARAMS);
			// go
			m_ExternalEvent.Raise();
		}

		private void tab_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Static, so the next dialog opens on this tab.
			m_s_iLastSelIndex = tab.SelectedIndex;
		}

		/// <summary>
		/// Clearing the box moves its text into m_strExportLiraKm and empties it; checking refills
		/// it only if it is empty. E.g. a.km unchecked leaves the box empty and the field a.km;
		/// checking brings it back, but a path typed meanwhile is kept.
		/// </summary>
		private void checkBoxExportLirakm_CheckedChanged(object sender, EventArgs e)
		{
            if (checkBoxExportLirakm.Checked == false)
            {
				m_strExportLiraKm = editFileNameLiraKm.Text;
				editFileNameLiraKm.Text = "";
			}
			else {
				if (editFileNameLiraKm.Text.Length == 0)
				{
					editFileNameLiraKm.Text = m_strExportLiraKm;
				}
            }
		}

		/// <summary>
		/// Same as for the LiraKm box, with m_strExportIfc.
		/// </summary>
		private void checkBoxExportIfc_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxExportIfc.Checked == false)
			{
				m_strExportIfc = editFileNameIfc.Text;
				editFileNameIfc.Text = "";
			}
			else
			{
				if (editFileNameIfc.Text.Length == 0)
				{
					editFileNameIfc.Text = m_strExportIfc;
				}
			}
		}

		/// <summary>
		/// Same as for the LiraKm box, with m_strExportS2L.
		/// </summary>
		private void checkBoxExportS2L_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxExportS2L.Checked == false)
			{
				m_strExportS2L = editFileNameS2L.Text;
				editFileNameS2L.Text = "";
			}
			else
			{
				if (editFileNameS2L.Text.Length == 0)
				{
					editFileNameS2L.Text = m_strExportS2L;
				}
			}
		}

		/// <summary>
		/// Runs on every close, including the one in ExportAndClose; the event is disposed and both
		/// references dropped before m_ExpObj is told.
		/// </summary>
		private void ExportToLiraForm_FormClosed(object sender, EventArgs e)
        {
            // Clean up external event dispatchers
            m_ExternalEvent.Dispose();
            m_ExternalEvent = null;
            m_ExternalEventHandler = null;

			// Continue exporting
            m_ExpObj.ExportFormClosed();
        }

		/// <summary>
		/// Designer-created controls; the internal ones are reachable from other classes in the
		/// assembly.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonExport1;
		private System.Windows.Forms.Button buttonClose1;
		private System.Windows.Forms.Button buttonOptions1;
		private System.Windows.Forms.ToolTip toolTip1;
		internal System.Windows.Forms.TextBox editFileNameS2L;
		internal System.Windows.Forms.TabControl tab;
		internal System.Windows.Forms.TabPage tabPageLira;
		internal System.Windows.Forms.TabPage tabPageSapfir;
		internal System.Windows.Forms.CheckBox checkBoxDoIntersect;
		internal System.Windows.Forms.CheckBox checkBoxDoMesh;
		internal System.Windows.Forms.CheckBox checkBoxOpenInVisor;
		internal System.Windows.Forms.CheckBox checkBoxExportS2L;
		private System.Windows.Forms.TabPage tabPageTriang;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxMinTriangAngle;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox checkBoxConvertToTriangs;
		private System.Windows.Forms.CheckBox checkBoxAddNewPts;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxMeshStep;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.RadioButton radioButtonMeshQuad;
		private System.Windows.Forms.RadioButton radioButtonMeshQuadAdapt;
		private System.Windows.Forms.RadioButton radioButtonMeshTriang;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox textBoxParVal;
		private System.Windows.Forms.Label labelPicture;
		private System.Windows.Forms.Button buttonAssign;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonReset;
		private System.Windows.Forms.CheckBox checkBoxApplyByDef;
		private System.Windows.Forms.TextBox textBoxDivideBars;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabPage tabPageSettings;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonClose3;
		internal System.Windows.Forms.PropertyGrid propertyGrid1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Button buttonBrowseForFileS2L;
		private System.Windows.Forms.SaveFileDialog saveFileDlg;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Button buttonEdit1;
		private System.Windows.Forms.TabPage tabPageMats;
		private System.Windows.Forms.Button buttonAssignMat;
		private System.Windows.Forms.Button buttonClose4;
		private System.Windows.Forms.Button buttonResetMat;
		private System.Windows.Forms.Button buttonEditMats;
		private System.Windows.Forms.ListBox listBoxMats;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox comboBoxRcNorms;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Button buttonMatsCopyText;
		private System.Windows.Forms.Button buttonApplyRcNorms;
		internal System.Windows.Forms.CheckBox checkAssignMatByType;
		private System.Windows.Forms.Button buttonMatsRefresh;
		private System.Windows.Forms.PictureBox pictureBoxMatEditInfoIcon;
		private System.Windows.Forms.Label labelMatEditHint1;
		private System.Windows.Forms.Label labelMatEditHint2;
		private System.Windows.Forms.Button buttonCreateIndividualParams;
		internal System.Windows.Forms.CheckBox checkBoxExportOnlyVisible1;
		internal System.Windows.Forms.CheckBox checkBoxExportOnlyVisible2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Button buttonBrowseForFileIfc;
		private System.Windows.Forms.Button buttonBrowseForFileLirakm;
		private System.Windows.Forms.Button buttonEdit2;
		private System.Windows.Forms.Button buttonOptions2;
		internal System.Windows.Forms.CheckBox checkBoxOpenInSapfir;
		private System.Windows.Forms.Button buttonClose2;
		internal System.Windows.Forms.TextBox editFileNameIfc;
		private System.Windows.Forms.Button buttonExport2;
		internal System.Windows.Forms.CheckBox checkBoxExportLirakm;
		internal System.Windows.Forms.TextBox editFileNameLiraKm;
		internal System.Windows.Forms.CheckBox checkBoxExportIfc;

		/// <summary>
		/// Disposes the designer's component container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls from the form's resources and wires their events. The
		/// five tabs are added in the order tabPageTriang, tabPageSettings, tabPageMats,
		/// tabPageLira, tabPageSapfir, the order HelpPages relies on. The mesh text boxes,
		/// checkboxes and radio buttons call Update_textBoxParVal; radioButtonMeshQuadAdapt starts
		/// checked, matching the initial mesher1 picture. checkBoxApplyByDef and textBoxDivideBars
		/// have no change handler, so editing them does not refresh the preview.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportToLiraForm));
			this.buttonExport1 = new System.Windows.Forms.Button();
			this.buttonClose1 = new System.Windows.Forms.Button();
			this.buttonOptions1 = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip();
			this.checkBoxOpenInVisor = new System.Windows.Forms.CheckBox();
			this.checkBoxDoIntersect = new System.Windows.Forms.CheckBox();
			this.textBoxMinTriangAngle = new System.Windows.Forms.TextBox();
			this.checkBoxConvertToTriangs = new System.Windows.Forms.CheckBox();
			this.checkBoxAddNewPts = new System.Windows.Forms.CheckBox();
			this.textBoxParVal = new System.Windows.Forms.TextBox();
			this.buttonAssign = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonReset = new System.Windows.Forms.Button();
			this.checkBoxApplyByDef = new System.Windows.Forms.CheckBox();
			this.textBoxDivideBars = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonClose3 = new System.Windows.Forms.Button();
			this.tabPageSettings = new System.Windows.Forms.TabPage();
			this.label10 = new System.Windows.Forms.Label();
			this.buttonCreateIndividualParams = new System.Windows.Forms.Button();
			this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
			this.buttonAssignMat = new System.Windows.Forms.Button();
			this.buttonClose4 = new System.Windows.Forms.Button();
			this.buttonResetMat = new System.Windows.Forms.Button();
			this.buttonMatsCopyText = new System.Windows.Forms.Button();
			this.buttonEditMats = new System.Windows.Forms.Button();
			this.buttonApplyRcNorms = new System.Windows.Forms.Button();
			this.checkAssignMatByType = new System.Windows.Forms.CheckBox();
			this.buttonMatsRefresh = new System.Windows.Forms.Button();
			this.checkBoxExportOnlyVisible1 = new System.Windows.Forms.CheckBox();
			this.checkBoxExportOnlyVisible2 = new System.Windows.Forms.CheckBox();
			this.buttonExport2 = new System.Windows.Forms.Button();
			this.checkBoxOpenInSapfir = new System.Windows.Forms.CheckBox();
			this.buttonOptions2 = new System.Windows.Forms.Button();
			this.tabPageTriang = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.textBoxMeshStep = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.radioButtonMeshQuad = new System.Windows.Forms.RadioButton();
			this.radioButtonMeshQuadAdapt = new System.Windows.Forms.RadioButton();
			this.radioButtonMeshTriang = new System.Windows.Forms.RadioButton();
			this.label9 = new System.Windows.Forms.Label();
			this.labelPicture = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.checkBoxDoMesh = new System.Windows.Forms.CheckBox();
			this.tab = new System.Windows.Forms.TabControl();
			this.tabPageMats = new System.Windows.Forms.TabPage();
			this.pictureBoxMatEditInfoIcon = new System.Windows.Forms.PictureBox();
			this.comboBoxRcNorms = new System.Windows.Forms.ComboBox();
			this.listBoxMats = new System.Windows.Forms.ListBox();
			this.labelMatEditHint2 = new System.Windows.Forms.Label();
			this.labelMatEditHint1 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tabPageLira = new System.Windows.Forms.TabPage();
			this.label12 = new System.Windows.Forms.Label();
			this.buttonEdit1 = new System.Windows.Forms.Button();
			this.buttonBrowseForFileS2L = new System.Windows.Forms.Button();
			this.checkBoxExportS2L = new System.Windows.Forms.CheckBox();
			this.editFileNameS2L = new System.Windows.Forms.TextBox();
			this.tabPageSapfir = new System.Windows.Forms.TabPage();
			this.label11 = new System.Windows.Forms.Label();
			this.buttonBrowseForFileIfc = new System.Windows.Forms.Button();
			this.buttonBrowseForFileLirakm = new System.Windows.Forms.Button();
			this.buttonEdit2 = new System.Windows.Forms.Button();
			this.buttonClose2 = new System.Windows.Forms.Button();
			this.editFileNameIfc = new System.Windows.Forms.TextBox();
			this.checkBoxExportLirakm = new System.Windows.Forms.CheckBox();
			this.editFileNameLiraKm = new System.Windows.Forms.TextBox();
			this.checkBoxExportIfc = new System.Windows.Forms.CheckBox();
			this.saveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.tabPageSettings.SuspendLayout();
			this.tabPageTriang.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tab.SuspendLayout();
			this.tabPageMats.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMatEditInfoIcon)).BeginInit();
			this.tabPageLira.SuspendLayout();
			this.tabPageSapfir.SuspendLayout();
			this.SuspendLayout();

			// buttonExport1
			this.buttonExport1.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonExport1, "buttonExport1");
			this.buttonExport1.Name = "buttonExport1";
			this.toolTip1.SetToolTip(this.buttonExport1, resources.GetString("buttonExport1.ToolTip"));
			this.buttonExport1.UseVisualStyleBackColor = true;
			this.buttonExport1.Click += new System.EventHandler(this.buttonExport1_Click);

			// buttonClose1
			this.buttonClose1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonClose1, "buttonClose1");
			this.buttonClose1.Name = "buttonClose1";
			this.buttonClose1.UseVisualStyleBackColor = true;
			this.buttonClose1.Click += new System.EventHandler(this.buttonClose_Click);

			// buttonOptions1
			resources.ApplyResources(this.buttonOptions1, "buttonOptions1");
			this.buttonOptions1.Name = "buttonOptions1";
			this.buttonOptions1.Tag = "";
			this.toolTip1.SetToolTip(this.buttonOptions1, resources.GetString("buttonOptions1.ToolTip"));
			this.buttonOptions1.UseVisualStyleBackColor = true;
			this.buttonOptions1.Click += new System.EventHandler(this.buttonOptions_Click);

			// checkBoxOpenInVisor
			resources.ApplyResources(this.checkBoxOpenInVisor, "checkBoxOpenInVisor");
			this.checkBoxOpenInVisor.Name = "checkBoxOpenInVisor";
			this.toolTip1.SetToolTip(this.checkBoxOpenInVisor, resources.GetString("checkBoxOpenInVisor.ToolTip"));
			this.checkBoxOpenInVisor.UseVisualStyleBackColor = true;
			this.checkBoxOpenInVisor.CheckedChanged += new System.EventHandler(this.checkBoxOpenInVisor_CheckedChanged);

			// checkBoxDoIntersect
			resources.ApplyResources(this.checkBoxDoIntersect, "checkBoxDoIntersect");
			this.checkBoxDoIntersect.Checked = true;
			this.checkBoxDoIntersect.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDoIntersect.Name = "checkBoxDoIntersect";
			this.toolTip1.SetToolTip(this.checkBoxDoIntersect, resources.GetString("checkBoxDoIntersect.ToolTip"));
			this.checkBoxDoIntersect.UseVisualStyleBackColor = true;

			// textBoxMinTriangAngle
			resources.ApplyResources(this.textBoxMinTriangAngle, "textBoxMinTriangAngle");
			this.textBoxMinTriangAngle.Name = "textBoxMinTriangAngle";
			this.toolTip1.SetToolTip(this.textBoxMinTriangAngle, resources.GetString("textBoxMinTriangAngle.ToolTip"));
			this.textBoxMinTriangAngle.TextChanged += new System.EventHandler(this.Update_textBoxParVal);

			// checkBoxConvertToTriangs
			resources.ApplyResources(this.checkBoxConvertToTriangs, "checkBoxConvertToTriangs");
			this.checkBoxConvertToTriangs.Name = "checkBoxConvertToTriangs";
			this.toolTip1.SetToolTip(this.checkBoxConvertToTriangs, resources.GetString("checkBoxConvertToTriangs.ToolTip"));
			this.checkBoxConvertToTriangs.UseVisualStyleBackColor = true;
			this.checkBoxConvertToTriangs.CheckedChanged += new System.EventHandler(this.Update_textBoxParVal);

			// checkBoxAddNewPts
			resources.ApplyResources(this.checkBoxAddNewPts, "checkBoxAddNewPts");
			this.checkBoxAddNewPts.Checked = true;
			this.checkBoxAddNewPts.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxAddNewPts.Name = "checkBoxAddNewPts";
			this.toolTip1.SetToolTip(this.checkBoxAddNewPts, resources.GetString("checkBoxAddNewPts.ToolTip"));
			this.checkBoxAddNewPts.UseVisualStyleBackColor = true;
			this.checkBoxAddNewPts.CheckedChanged += new System.EventHandler(this.Update_textBoxParVal);

			// textBoxParVal
			this.textBoxParVal.ForeColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.textBoxParVal, "textBoxParVal");
			this.textBoxParVal.Name = "textBoxParVal";
			this.textBoxParVal.ReadOnly = true;
			this.toolTip1.SetToolTip(this.textBoxParVal, resources.GetString("textBoxParVal.ToolTip"));

			// buttonAssign
			resources.ApplyResources(this.buttonAssign, "buttonAssign");
			this.buttonAssign.Name = "buttonAssign";
			this.buttonAssign.Tag = "";
			this.toolTip1.SetToolTip(this.buttonAssign, resources.GetString("buttonAssign.ToolTip"));
			this.buttonAssign.UseVisualStyleBackColor = true;
			this.buttonAssign.Click += new System.EventHandler(this.buttonApply_Click);

			// buttonClose
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Tag = "";
			this.toolTip1.SetToolTip(this.buttonClose, resources.GetString("buttonClose.ToolTip"));
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

			// buttonReset
			resources.ApplyResources(this.buttonReset, "buttonReset");
			this.buttonReset.Name = "buttonReset";
			this.buttonReset.Tag = "";
			this.toolTip1.SetToolTip(this.buttonReset, resources.GetString("buttonReset.ToolTip"));
			this.buttonReset.UseVisualStyleBackColor = true;
			this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);

			// checkBoxApplyByDef
			resources.ApplyResources(this.checkBoxApplyByDef, "checkBoxApplyByDef");
			this.checkBoxApplyByDef.Name = "checkBoxApplyByDef";
			this.toolTip1.SetToolTip(this.checkBoxApplyByDef, resources.GetString("checkBoxApplyByDef.ToolTip"));
			this.checkBoxApplyByDef.UseVisualStyleBackColor = true;

			// textBoxDivideBars
			resources.ApplyResources(this.textBoxDivideBars, "textBoxDivideBars");
			this.textBoxDivideBars.Name = "textBoxDivideBars";
			this.toolTip1.SetToolTip(this.textBoxDivideBars, resources.GetString("textBoxDivideBars.ToolTip"));

			// buttonOK
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Tag = "";
			this.toolTip1.SetToolTip(this.buttonOK, resources.GetString("buttonOK.ToolTip"));
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

			// buttonClose3
			resources.ApplyResources(this.buttonClose3, "buttonClose3");
			this.buttonClose3.Name = "buttonClose3";
			this.buttonClose3.Tag = "";
			this.toolTip1.SetToolTip(this.buttonClose3, resources.GetString("buttonClose3.ToolTip"));
			this.buttonClose3.UseVisualStyleBackColor = true;
			this.buttonClose3.Click += new System.EventHandler(this.buttonClose3_Click);

			// tabPageSettings
			this.tabPageSettings.Controls.Add(this.label10);
			this.tabPageSettings.Controls.Add(this.buttonCreateIndividualParams);
			this.tabPageSettings.Controls.Add(this.buttonOK);
			this.tabPageSettings.Controls.Add(this.buttonClose3);
			this.tabPageSettings.Controls.Add(this.propertyGrid1);
			resources.ApplyResources(this.tabPageSettings, "tabPageSettings");
			this.tabPageSettings.Name = "tabPageSettings";
			this.toolTip1.SetToolTip(this.tabPageSettings, resources.GetString("tabPageSettings.ToolTip"));
			this.tabPageSettings.UseVisualStyleBackColor = true;

			// label10
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";

			// buttonCreateIndividualParams
			resources.ApplyResources(this.buttonCreateIndividualParams, "buttonCreateIndividualParams");
			this.buttonCreateIndividualParams.Name = "buttonCreateIndividualParams";
			this.buttonCreateIndividualParams.Tag = "";
			this.toolTip1.SetToolTip(this.buttonCreateIndividualParams, resources.GetString("buttonCreateIndividualParams.ToolTip"));
			this.buttonCreateIndividualParams.UseVisualStyleBackColor = true;
			this.buttonCreateIndividualParams.Click += new System.EventHandler(this.buttonCreateIndividualParams_Click);

			// propertyGrid1
			this.propertyGrid1.LineColor = System.Drawing.SystemColors.ControlDark;
			resources.ApplyResources(this.propertyGrid1, "propertyGrid1");
			this.propertyGrid1.Name = "propertyGrid1";
			this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
			this.propertyGrid1.ToolbarVisible = false;

			// buttonAssignMat
			resources.ApplyResources(this.buttonAssignMat, "buttonAssignMat");
			this.buttonAssignMat.Name = "buttonAssignMat";
			this.buttonAssignMat.Tag = "";
			this.toolTip1.SetToolTip(this.buttonAssignMat, resources.GetString("buttonAssignMat.ToolTip"));
			this.buttonAssignMat.UseVisualStyleBackColor = true;
			this.buttonAssignMat.Click += new System.EventHandler(this.buttonAssignMat_Click);

			// buttonClose4
			resources.ApplyResources(this.buttonClose4, "buttonClose4");
			this.buttonClose4.Name = "buttonClose4";
			this.buttonClose4.Tag = "";
			this.toolTip1.SetToolTip(this.buttonClose4, resources.GetString("buttonClose4.ToolTip"));
			this.buttonClose4.UseVisualStyleBackColor = true;
			this.buttonClose4.Click += new System.EventHandler(this.buttonClose4_Click);

			// buttonResetMat
			resources.ApplyResources(this.buttonResetMat, "buttonResetMat");
			this.buttonResetMat.Name = "buttonResetMat";
			this.buttonResetMat.Tag = "";
			this.toolTip1.SetToolTip(this.buttonResetMat, resources.GetString("buttonResetMat.ToolTip"));
			this.buttonResetMat.UseVisualStyleBackColor = true;
			this.buttonResetMat.Click += new System.EventHandler(this.buttonResetMat_Click);

			// buttonMatsCopyText
			resources.ApplyResources(this.buttonMatsCopyText, "buttonMatsCopyText");
			this.buttonMatsCopyText.Name = "buttonMatsCopyText";
			this.toolTip1.SetToolTip(this.buttonMatsCopyText, resources.GetString("buttonMatsCopyText.ToolTip"));
			this.buttonMatsCopyText.UseVisualStyleBackColor = true;
			this.buttonMatsCopyText.Click += new System.EventHandler(this.buttonMatsCopyText_Click);

			// buttonEditMats
			resources.ApplyResources(this.buttonEditMats, "buttonEditMats");
			this.buttonEditMats.Name = "buttonEditMats";
			this.toolTip1.SetToolTip(this.buttonEditMats, resources.GetString("buttonEditMats.ToolTip"));
			this.buttonEditMats.UseVisualStyleBackColor = true;
			this.buttonEditMats.Click += new System.EventHandler(this.buttonEditMats_Click);

			// buttonApplyRcNorms
			resources.ApplyResources(this.buttonApplyRcNorms, "buttonApplyRcNorms");
			this.buttonApplyRcNorms.ForeColor = System.Drawing.Color.Blue;
			this.buttonApplyRcNorms.Name = "buttonApplyRcNorms";
			this.toolTip1.SetToolTip(this.buttonApplyRcNorms, resources.GetString("buttonApplyRcNorms.ToolTip"));
			this.buttonApplyRcNorms.UseVisualStyleBackColor = true;
			this.buttonApplyRcNorms.Click += new System.EventHandler(this.buttonApplyRcNorms_Click);

			// checkAssignMatByType
			resources.ApplyResources(this.checkAssignMatByType, "checkAssignMatByType");
			this.checkAssignMatByType.Name = "checkAssignMatByType";
			this.toolTip1.SetToolTip(this.checkAssignMatByType, resources.GetString("checkAssignMatByType.ToolTip"));
			this.checkAssignMatByType.UseVisualStyleBackColor = true;
			this.checkAssignMatByType.CheckedChanged += new System.EventHandler(this.checkAssignMatByType_CheckedChanged);

			// buttonMatsRefresh
			resources.ApplyResources(this.buttonMatsRefresh, "buttonMatsRefresh");
			this.buttonMatsRefresh.Name = "buttonMatsRefresh";
			this.toolTip1.SetToolTip(this.buttonMatsRefresh, resources.GetString("buttonMatsRefresh.ToolTip"));
			this.buttonMatsRefresh.UseVisualStyleBackColor = true;
			this.buttonMatsRefresh.Click += new System.EventHandler(this.buttonMatsRefresh_Click);

			// checkBoxExportOnlyVisible1
			resources.ApplyResources(this.checkBoxExportOnlyVisible1, "checkBoxExportOnlyVisible1");
			this.checkBoxExportOnlyVisible1.Name = "checkBoxExportOnlyVisible1";
			this.toolTip1.SetToolTip(this.checkBoxExportOnlyVisible1, resources.GetString("checkBoxExportOnlyVisible1.ToolTip"));
			this.checkBoxExportOnlyVisible1.UseVisualStyleBackColor = true;

			// checkBoxExportOnlyVisible2
			resources.ApplyResources(this.checkBoxExportOnlyVisible2, "checkBoxExportOnlyVisible2");
			this.checkBoxExportOnlyVisible2.Name = "checkBoxExportOnlyVisible2";
			this.toolTip1.SetToolTip(this.checkBoxExportOnlyVisible2, resources.GetString("checkBoxExportOnlyVisible2.ToolTip"));
			this.checkBoxExportOnlyVisible2.UseVisualStyleBackColor = true;

			// buttonExport2
			this.buttonExport2.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonExport2, "buttonExport2");
			this.buttonExport2.Name = "buttonExport2";
			this.toolTip1.SetToolTip(this.buttonExport2, resources.GetString("buttonExport2.ToolTip"));
			this.buttonExport2.UseVisualStyleBackColor = true;
			this.buttonExport2.Click += new System.EventHandler(this.buttonExport2_Click);

			// checkBoxOpenInSapfir
			resources.ApplyResources(this.checkBoxOpenInSapfir, "checkBoxOpenInSapfir");
			this.checkBoxOpenInSapfir.Name = "checkBoxOpenInSapfir";
			this.toolTip1.SetToolTip(this.checkBoxOpenInSapfir, resources.GetString("checkBoxOpenInSapfir.ToolTip"));
			this.checkBoxOpenInSapfir.UseVisualStyleBackColor = true;
			this.checkBoxOpenInSapfir.CheckedChanged += new System.EventHandler(this.checkBoxOpenInSapfir_CheckedChanged);

			// buttonOptions2
			resources.ApplyResources(this.buttonOptions2, "buttonOptions2");
			this.buttonOptions2.Name = "buttonOptions2";
			this.buttonOptions2.Tag = "";
			this.toolTip1.SetToolTip(this.buttonOptions2, resources.GetString("buttonOptions2.ToolTip"));
			this.buttonOptions2.UseVisualStyleBackColor = true;
			this.buttonOptions2.Click += new System.EventHandler(this.buttonOptions_Click);

			// tabPageTriang
			this.tabPageTriang.Controls.Add(this.groupBox2);
			this.tabPageTriang.Controls.Add(this.buttonAssign);
			this.tabPageTriang.Controls.Add(this.buttonClose);
			this.tabPageTriang.Controls.Add(this.buttonReset);
			this.tabPageTriang.Controls.Add(this.checkBoxApplyByDef);
			this.tabPageTriang.Controls.Add(this.textBoxDivideBars);
			this.tabPageTriang.Controls.Add(this.label1);
			this.tabPageTriang.Controls.Add(this.groupBox1);
			resources.ApplyResources(this.tabPageTriang, "tabPageTriang");
			this.tabPageTriang.Name = "tabPageTriang";
			this.tabPageTriang.UseVisualStyleBackColor = true;

			// groupBox2
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.textBoxMinTriangAngle);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.checkBoxConvertToTriangs);
			this.groupBox2.Controls.Add(this.checkBoxAddNewPts);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.textBoxMeshStep);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.radioButtonMeshQuad);
			this.groupBox2.Controls.Add(this.radioButtonMeshQuadAdapt);
			this.groupBox2.Controls.Add(this.radioButtonMeshTriang);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.textBoxParVal);
			this.groupBox2.Controls.Add(this.labelPicture);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;

			// label5
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";

			// label6
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";

			// label4
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";

			// textBoxMeshStep
			resources.ApplyResources(this.textBoxMeshStep, "textBoxMeshStep");
			this.textBoxMeshStep.Name = "textBoxMeshStep";
			this.textBoxMeshStep.TextChanged += new System.EventHandler(this.Update_textBoxParVal);

			// label3
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";

			// label8
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";

			// radioButtonMeshQuad
			resources.ApplyResources(this.radioButtonMeshQuad, "radioButtonMeshQuad");
			this.radioButtonMeshQuad.Name = "radioButtonMeshQuad";
			this.radioButtonMeshQuad.UseVisualStyleBackColor = true;
			this.radioButtonMeshQuad.CheckedChanged += new System.EventHandler(this.Update_textBoxParVal);

			// radioButtonMeshQuadAdapt
			resources.ApplyResources(this.radioButtonMeshQuadAdapt, "radioButtonMeshQuadAdapt");
			this.radioButtonMeshQuadAdapt.Checked = true;
			this.radioButtonMeshQuadAdapt.Name = "radioButtonMeshQuadAdapt";
			this.radioButtonMeshQuadAdapt.TabStop = true;
			this.radioButtonMeshQuadAdapt.UseVisualStyleBackColor = true;
			this.radioButtonMeshQuadAdapt.CheckedChanged += new System.EventHandler(this.Update_textBoxParVal);

			// radioButtonMeshTriang
			resources.ApplyResources(this.radioButtonMeshTriang, "radioButtonMeshTriang");
			this.radioButtonMeshTriang.Name = "radioButtonMeshTriang";
			this.radioButtonMeshTriang.UseVisualStyleBackColor = true;
			this.radioButtonMeshTriang.CheckedChanged += new System.EventHandler(this.Update_textBoxParVal);

			// label9
			resources.ApplyResources(this.label9, "label9");
			this.label9.ForeColor = System.Drawing.SystemColors.GrayText;
			this.label9.Name = "label9";

			// labelPicture
			this.labelPicture.Image = RalriZo.Properties.Resources.mesher1;
			resources.ApplyResources(this.labelPicture, "labelPicture");
			this.labelPicture.Name = "labelPicture";

			// label1
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";

			// groupBox1
			this.groupBox1.Controls.Add(this.label2);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;

			// label2
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";

			// checkBoxDoMesh
			resources.ApplyResources(this.checkBoxDoMesh, "checkBoxDoMesh");
			this.checkBoxDoMesh.Checked = true;
			this.checkBoxDoMesh.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxDoMesh.Name = "checkBoxDoMesh";
			this.checkBoxDoMesh.UseVisualStyleBackColor = true;

			// tab
			this.tab.Controls.Add(this.tabPageTriang);
			this.tab.Controls.Add(this.tabPageSettings);
			this.tab.Controls.Add(this.tabPageMats);
			this.tab.Controls.Add(this.tabPageLira);
			this.tab.Controls.Add(this.tabPageSapfir);
			resources.ApplyResources(this.tab, "tab");
			this.tab.Name = "tab";
			this.tab.SelectedIndex = 0;
			this.tab.SelectedIndexChanged += new System.EventHandler(this.tab_SelectedIndexChanged);

			// tabPageMats
			this.tabPageMats.Controls.Add(this.pictureBoxMatEditInfoIcon);
			this.tabPageMats.Controls.Add(this.checkAssignMatByType);
			this.tabPageMats.Controls.Add(this.comboBoxRcNorms);
			this.tabPageMats.Controls.Add(this.buttonAssignMat);
			this.tabPageMats.Controls.Add(this.buttonClose4);
			this.tabPageMats.Controls.Add(this.buttonResetMat);
			this.tabPageMats.Controls.Add(this.buttonApplyRcNorms);
			this.tabPageMats.Controls.Add(this.buttonMatsCopyText);
			this.tabPageMats.Controls.Add(this.buttonMatsRefresh);
			this.tabPageMats.Controls.Add(this.buttonEditMats);
			this.tabPageMats.Controls.Add(this.listBoxMats);
			this.tabPageMats.Controls.Add(this.labelMatEditHint2);
			this.tabPageMats.Controls.Add(this.labelMatEditHint1);
			this.tabPageMats.Controls.Add(this.label13);
			this.tabPageMats.Controls.Add(this.label7);
			resources.ApplyResources(this.tabPageMats, "tabPageMats");
			this.tabPageMats.Name = "tabPageMats";
			this.tabPageMats.UseVisualStyleBackColor = true;

			// pictureBoxMatEditInfoIcon
			resources.ApplyResources(this.pictureBoxMatEditInfoIcon, "pictureBoxMatEditInfoIcon");
			this.pictureBoxMatEditInfoIcon.Image = RalriZo.Properties.Resources.IconInfo;
			this.pictureBoxMatEditInfoIcon.Name = "pictureBoxMatEditInfoIcon";
			this.pictureBoxMatEditInfoIcon.TabStop = false;

			// comboBoxRcNorms
			this.comboBoxRcNorms.ForeColor = System.Drawing.Color.Blue;
			this.comboBoxRcNorms.FormattingEnabled = true;
			this.comboBoxRcNorms.Items.AddRange(new object[] {
				resources.GetString("comboBoxRcNorms.Items"),
				resources.GetString("comboBoxRcNorms.Items1"),
				resources.GetString("comboBoxRcNorms.Items2"),
				resources.GetString("comboBoxRcNorms.Items3"),
				resources.GetString("comboBoxRcNorms.Items4"),
				resources.GetString("comboBoxRcNorms.Items5"),
				resources.GetString("comboBoxRcNorms.Items6"),
				resources.GetString("comboBoxRcNorms.Items7"),
				resources.GetString("comboBoxRcNorms.Items8"),
				resources.GetString("comboBoxRcNorms.Items9"),
				resources.GetString("comboBoxRcNorms.Items10")});
			resources.ApplyResources(this.comboBoxRcNorms, "comboBoxRcNorms");
			this.comboBoxRcNorms.Name = "comboBoxRcNorms";

			// listBoxMats
			this.listBoxMats.FormattingEnabled = true;
			this.listBoxMats.Items.AddRange(new object[] {
				resources.GetString("listBoxMats.Items"),
				resources.GetString("listBoxMats.Items1")});
			resources.ApplyResources(this.listBoxMats, "listBoxMats");
			this.listBoxMats.Name = "listBoxMats";
			this.listBoxMats.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listBoxMats.SelectedIndexChanged += new System.EventHandler(this.listBoxMats_SelectedIndexChanged);

			// labelMatEditHint2
			resources.ApplyResources(this.labelMatEditHint2, "labelMatEditHint2");
			this.labelMatEditHint2.Name = "labelMatEditHint2";

			// labelMatEditHint1
			resources.ApplyResources(this.labelMatEditHint1, "labelMatEditHint1");
			this.labelMatEditHint1.Name = "labelMatEditHint1";

			// label13
			resources.ApplyResources(this.label13, "label13");
			this.label13.ForeColor = System.Drawing.Color.Blue;
			this.label13.Name = "label13";

			// label7
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";

			// tabPageLira
			this.tabPageLira.Controls.Add(this.label12);
			this.tabPageLira.Controls.Add(this.buttonEdit1);
			this.tabPageLira.Controls.Add(this.buttonBrowseForFileS2L);
			this.tabPageLira.Controls.Add(this.checkBoxExportOnlyVisible1);
			this.tabPageLira.Controls.Add(this.checkBoxExportS2L);
			this.tabPageLira.Controls.Add(this.buttonOptions1);
			this.tabPageLira.Controls.Add(this.buttonClose1);
			this.tabPageLira.Controls.Add(this.checkBoxOpenInVisor);
			this.tabPageLira.Controls.Add(this.buttonExport1);
			this.tabPageLira.Controls.Add(this.checkBoxDoIntersect);
			this.tabPageLira.Controls.Add(this.checkBoxDoMesh);
			this.tabPageLira.Controls.Add(this.editFileNameS2L);
			resources.ApplyResources(this.tabPageLira, "tabPageLira");
			this.tabPageLira.Name = "tabPageLira";
			this.tabPageLira.UseVisualStyleBackColor = true;

			// label12
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";

			// buttonEdit1
			resources.ApplyResources(this.buttonEdit1, "buttonEdit1");
			this.buttonEdit1.Name = "buttonEdit1";
			this.buttonEdit1.UseVisualStyleBackColor = true;
			this.buttonEdit1.Click += new System.EventHandler(this.buttonEdit_Click);

			// buttonBrowseForFileS2L
			resources.ApplyResources(this.buttonBrowseForFileS2L, "buttonBrowseForFileS2L");
			this.buttonBrowseForFileS2L.Name = "buttonBrowseForFileS2L";
			this.buttonBrowseForFileS2L.UseVisualStyleBackColor = true;
			this.buttonBrowseForFileS2L.Click += new System.EventHandler(this.buttonBrowseForFileS2L_Click);

			// checkBoxExportS2L
			resources.ApplyResources(this.checkBoxExportS2L, "checkBoxExportS2L");
			this.checkBoxExportS2L.Checked = true;
			this.checkBoxExportS2L.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxExportS2L.Name = "checkBoxExportS2L";
			this.checkBoxExportS2L.UseVisualStyleBackColor = true;
			this.checkBoxExportS2L.CheckedChanged += new System.EventHandler(this.checkBoxExportS2L_CheckedChanged);

			// editFileNameS2L
			resources.ApplyResources(this.editFileNameS2L, "editFileNameS2L");
			this.editFileNameS2L.Name = "editFileNameS2L";

			// tabPageSapfir
			this.tabPageSapfir.Controls.Add(this.checkBoxExportOnlyVisible2);
			this.tabPageSapfir.Controls.Add(this.label11);
			this.tabPageSapfir.Controls.Add(this.buttonBrowseForFileIfc);
			this.tabPageSapfir.Controls.Add(this.buttonBrowseForFileLirakm);
			this.tabPageSapfir.Controls.Add(this.buttonEdit2);
			this.tabPageSapfir.Controls.Add(this.buttonOptions2);
			this.tabPageSapfir.Controls.Add(this.checkBoxOpenInSapfir);
			this.tabPageSapfir.Controls.Add(this.buttonClose2);
			this.tabPageSapfir.Controls.Add(this.editFileNameIfc);
			this.tabPageSapfir.Controls.Add(this.buttonExport2);
			this.tabPageSapfir.Controls.Add(this.checkBoxExportLirakm);
			this.tabPageSapfir.Controls.Add(this.editFileNameLiraKm);
			this.tabPageSapfir.Controls.Add(this.checkBoxExportIfc);
			resources.ApplyResources(this.tabPageSapfir, "tabPageSapfir");
			this.tabPageSapfir.Name = "tabPageSapfir";
			this.tabPageSapfir.UseVisualStyleBackColor = true;

			// label11
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";

			// buttonBrowseForFileIfc
			resources.ApplyResources(this.buttonBrowseForFileIfc, "buttonBrowseForFileIfc");
			this.buttonBrowseForFileIfc.Name = "buttonBrowseForFileIfc";
			this.buttonBrowseForFileIfc.UseVisualStyleBackColor = true;
			this.buttonBrowseForFileIfc.Click += new System.EventHandler(this.buttonBrowseForFileIfc_Click);

			// buttonBrowseForFileLirakm
			resources.ApplyResources(this.buttonBrowseForFileLirakm, "buttonBrowseForFileLirakm");
			this.buttonBrowseForFileLirakm.Name = "buttonBrowseForFileLirakm";
			this.buttonBrowseForFileLirakm.UseVisualStyleBackColor = true;
			this.buttonBrowseForFileLirakm.Click += new System.EventHandler(this.buttonBrowseForFileLirakm_Click);

			// buttonEdit2
			resources.ApplyResources(this.buttonEdit2, "buttonEdit2");
			this.buttonEdit2.Name = "buttonEdit2";
			this.buttonEdit2.UseVisualStyleBackColor = true;
			this.buttonEdit2.Click += new System.EventHandler(this.buttonEdit_Click);

			// buttonClose2
			this.buttonClose2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonClose2, "buttonClose2");
			this.buttonClose2.Name = "buttonClose2";
			this.buttonClose2.UseVisualStyleBackColor = true;
			this.buttonClose2.Click += new System.EventHandler(this.buttonClose_Click);

			// editFileNameIfc
			resources.ApplyResources(this.editFileNameIfc, "editFileNameIfc");
			this.editFileNameIfc.Name = "editFileNameIfc";

			// checkBoxExportLirakm
			resources.ApplyResources(this.checkBoxExportLirakm, "checkBoxExportLirakm");
			this.checkBoxExportLirakm.Checked = true;
			this.checkBoxExportLirakm.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxExportLirakm.Name = "checkBoxExportLirakm";
			this.checkBoxExportLirakm.UseVisualStyleBackColor = true;
			this.checkBoxExportLirakm.CheckedChanged += new System.EventHandler(this.checkBoxExportLirakm_CheckedChanged);

			// editFileNameLiraKm
			resources.ApplyResources(this.editFileNameLiraKm, "editFileNameLiraKm");
			this.editFileNameLiraKm.Name = "editFileNameLiraKm";

			// checkBoxExportIfc
			resources.ApplyResources(this.checkBoxExportIfc, "checkBoxExportIfc");
			this.checkBoxExportIfc.Name = "checkBoxExportIfc";
			this.checkBoxExportIfc.UseVisualStyleBackColor = true;
			this.checkBoxExportIfc.CheckedChanged += new System.EventHandler(this.checkBoxExportIfc_CheckedChanged);

			// ExportToLiraForm
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportToLiraForm";
			this.ShowInTaskbar = false;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExportToLiraForm_FormClosed);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ExportToLiraForm_HelpRequested);
			this.tabPageSettings.ResumeLayout(false);
			this.tabPageSettings.PerformLayout();
			this.tabPageTriang.ResumeLayout(false);
			this.tabPageTriang.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tab.ResumeLayout(false);
			this.tabPageMats.ResumeLayout(false);
			this.tabPageMats.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMatEditInfoIcon)).EndInit();
			this.tabPageLira.ResumeLayout(false);
			this.tabPageLira.PerformLayout();
			this.tabPageSapfir.ResumeLayout(false);
			this.tabPageSapfir.PerformLayout();
			this.ResumeLayout(false);
		}

	}
}
