using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Framework.DACCreator;
using DotNetScripting;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DACBuilder
{
    public partial class BForm : System.Windows.Forms.Form
    {
/// <summary>
/// Designer-generated layout; docking relies on Controls.Add order, Fill panel added before the
/// Left panel.
/// </summary>
private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BForm));
			this.cboLanguages = new System.Windows.Forms.ComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.txtCode = new System.Windows.Forms.RichTextBox();
			this.txtCodeMenu = new System.Windows.Forms.ContextMenu();
			this.mnuItem_txtCodeMenu_Cut = new System.Windows.Forms.MenuItem();
			this.mnuItem_txtCodeMenu_Copy = new System.Windows.Forms.MenuItem();
			this.mnuItem_txtCodeMenu_Paste = new System.Windows.Forms.MenuItem();
			this.mnuItem_txtCodeMenu_Bar1 = new System.Windows.Forms.MenuItem();
			this.mnuItem_txtCodeMenu_SelectAll = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.dgColumns = new System.Windows.Forms.DataGrid();
			this.lvOperationsState = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.lblTable = new System.Windows.Forms.Label();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.cboTables = new System.Windows.Forms.ComboBox();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileOpen = new System.Windows.Forms.MenuItem();
			this.mnuFileSave = new System.Windows.Forms.MenuItem();
			this.mnuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.mnuFileBar1 = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.mnuEditUndo = new System.Windows.Forms.MenuItem();
			this.mnuEditRedo = new System.Windows.Forms.MenuItem();
			this.mnuEditBar1 = new System.Windows.Forms.MenuItem();
			this.mnuEditCopy = new System.Windows.Forms.MenuItem();
			this.mnuEditCut = new System.Windows.Forms.MenuItem();
			this.mnuEditPaste = new System.Windows.Forms.MenuItem();
			this.mnuEditBar2 = new System.Windows.Forms.MenuItem();
			this.mnuEditFind = new System.Windows.Forms.MenuItem();
			this.mnuEditFindNext = new System.Windows.Forms.MenuItem();
			this.mnuEditBar3 = new System.Windows.Forms.MenuItem();
			this.mnuEditSelectAll = new System.Windows.Forms.MenuItem();
			this.mnuStructure = new System.Windows.Forms.MenuItem();
			this.mnuStructureGetTable = new System.Windows.Forms.MenuItem();
			this.mnuStructureRefresh = new System.Windows.Forms.MenuItem();
			this.mnuStructureBar1 = new System.Windows.Forms.MenuItem();
			this.mnuStructureTables = new System.Windows.Forms.MenuItem();
			this.mnuStructureViews = new System.Windows.Forms.MenuItem();
			this.mnuStructureBar2 = new System.Windows.Forms.MenuItem();
			this.mnuStructureGetRoutine = new System.Windows.Forms.MenuItem();
			this.mnuStructureRefreshRoutinesList = new System.Windows.Forms.MenuItem();
			this.mnuStructureBar3 = new System.Windows.Forms.MenuItem();
			this.mnuStructureStoredProcedures = new System.Windows.Forms.MenuItem();
			this.mnuStructureFunctions = new System.Windows.Forms.MenuItem();
			this.mnuStructureCreateTableFromString = new System.Windows.Forms.MenuItem();
			this.mnuDAC = new System.Windows.Forms.MenuItem();
			this.mnuDACSimpleDAC = new System.Windows.Forms.MenuItem();
			this.mnuDACSimpleDACOleDb = new System.Windows.Forms.MenuItem();
			this.mnuDACSimpleDACOdbc = new System.Windows.Forms.MenuItem();
			this.mnuDACExecRoutine = new System.Windows.Forms.MenuItem();
			this.mnuDACBar3 = new System.Windows.Forms.MenuItem();
			this.mnuDACDataAccessContainer_SQL = new System.Windows.Forms.MenuItem();
			this.mnuDACDataAccessContainer_OleDb = new System.Windows.Forms.MenuItem();
			this.mnuDACDataAccessContainer_Odbc = new System.Windows.Forms.MenuItem();
			this.mnuDACDataAccessComponent_SQL = new System.Windows.Forms.MenuItem();
			this.mnuDACDataAccessComponent_OleDb = new System.Windows.Forms.MenuItem();
			this.mnuDataAccessComponent_Odbc = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuDACCompile = new System.Windows.Forms.MenuItem();
			this.mnuDACCreateAssembly = new System.Windows.Forms.MenuItem();
			this.mnuDACBar1 = new System.Windows.Forms.MenuItem();
			this.mnuDACGenerateResources = new System.Windows.Forms.MenuItem();
			this.mnuDACGenerateSchema = new System.Windows.Forms.MenuItem();
			this.mnuMiscDAC = new System.Windows.Forms.MenuItem();
			this.mnuMiscDACPHPDAC = new System.Windows.Forms.MenuItem();
			this.mnuMiscDACPHPDataAccess = new System.Windows.Forms.MenuItem();
			this.mnuMiscDACVB60DAC = new System.Windows.Forms.MenuItem();
			this.mnuMiscDACVBScriptDAC = new System.Windows.Forms.MenuItem();
			this.mnuMiscDACJScriptDAC = new System.Windows.Forms.MenuItem();
			this.mnuSp = new System.Windows.Forms.MenuItem();
			this.mnuSpGenerate = new System.Windows.Forms.MenuItem();
			this.mnuSpSelectByPK = new System.Windows.Forms.MenuItem();
			this.mnuSpSearch = new System.Windows.Forms.MenuItem();
			this.mnuSpSQLCreateTable = new System.Windows.Forms.MenuItem();
			this.mnuSpSQLGenerateInsertRows = new System.Windows.Forms.MenuItem();
			this.mnuSpOtherSqlTemplates = new System.Windows.Forms.MenuItem();
			this.mnuSpParse = new System.Windows.Forms.MenuItem();
			this.mnuSpExecute = new System.Windows.Forms.MenuItem();
			this.mnuSpBar1 = new System.Windows.Forms.MenuItem();
			this.mnuSpOracleProcedures = new System.Windows.Forms.MenuItem();
			this.mnuSpBar2 = new System.Windows.Forms.MenuItem();
			this.mnuSpfnGetExtendedProperty_fn = new System.Windows.Forms.MenuItem();
			this.mnuSpGetTableColumnsXML_sp = new System.Windows.Forms.MenuItem();
			this.mnuSpGetRoutineParametersXML_sp = new System.Windows.Forms.MenuItem();
			this.mnuSpKeyTables_tbl = new System.Windows.Forms.MenuItem();
			this.mnuSpGET_NEXT_ID_sp = new System.Windows.Forms.MenuItem();
			this.mnuUI = new System.Windows.Forms.MenuItem();
			this.mnuUIGenerateWebForm = new System.Windows.Forms.MenuItem();
			this.mnuUIGenerateWebUserControl = new System.Windows.Forms.MenuItem();
			this.mnuUIGenerateHTML = new System.Windows.Forms.MenuItem();
			this.mnuUIGenerateWindowsForm_resx = new System.Windows.Forms.MenuItem();
			this.mnuUISep1 = new System.Windows.Forms.MenuItem();
			this.mnuUISimpleDAC = new System.Windows.Forms.MenuItem();
			this.mnuUISimpleDACMethods_win = new System.Windows.Forms.MenuItem();
			this.mnuUICompile = new System.Windows.Forms.MenuItem();
			this.mnuUICreateAssembly = new System.Windows.Forms.MenuItem();
			this.mnuCustomFields = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsDBEntities = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsTable_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsTable_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsTableColumn_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsTableColumn_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsType_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsType_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsSecurity_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsSecurity_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsPropertyList_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsPropertyList_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsProperty_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsProperty_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValueList_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValueList_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesBool_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesBool_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesDateTime_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesDateTime_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesDecimal_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesDecimal_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesInteger_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesInteger_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesString_tbl = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesString_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsBar1 = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsGetPropertyListValues_fn = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsGetTableCustomFieldsXML_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValues_DELETE_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsGetPrimaryKeyColumnName_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsDBEntitiesBar2 = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsDBEntitiesAll = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsCustomFieldsType_insert = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsDACentities = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesBool_DAC = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesDateTime_DAC = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesDecimal_DAC = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesInteger_DAC = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsValuesString_DAC = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsDACEntitiesBar1 = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsDACEntitiesUtil = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsManagement = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsGenerateView = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsGenerateRead_sp = new System.Windows.Forms.MenuItem();
			this.mnuCustomFieldsGenerateClass = new System.Windows.Forms.MenuItem();
			this.mnuTools = new System.Windows.Forms.MenuItem();
			this.mnuToolsClearErrors = new System.Windows.Forms.MenuItem();
			this.mnuToolsApplyColorCoding = new System.Windows.Forms.MenuItem();
			this.mnuToolsFont = new System.Windows.Forms.MenuItem();
			this.mnuToolsClearText = new System.Windows.Forms.MenuItem();
			this.mnuToolsDACExample = new System.Windows.Forms.MenuItem();
			this.mnuToolsSep1 = new System.Windows.Forms.MenuItem();
			this.mnuToolsNewConnection = new System.Windows.Forms.MenuItem();
			this.mnuToolsConnectionStrings = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.sbPanelCurrentFile = new System.Windows.Forms.StatusBarPanel();
			this.sbPanelAssembly = new System.Windows.Forms.StatusBarPanel();
			this.cboOptAssemblies = new System.Windows.Forms.ComboBox();
			this.btnOpAssembliesAdd = new System.Windows.Forms.Button();
			this.btnOptAssembliesDelete = new System.Windows.Forms.Button();
			this.btnOpStandardAssemblies = new System.Windows.Forms.Button();
			this.standardAssembliesMenu = new System.Windows.Forms.ContextMenu();
			this.mnuToolsGetXML = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbPanelCurrentFile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbPanelAssembly)).BeginInit();
			this.SuspendLayout();
			// 
			// cboLanguages
			// 
			this.cboLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboLanguages.Location = new System.Drawing.Point(344, 4);
			this.cboLanguages.Name = "cboLanguages";
			this.cboLanguages.Size = new System.Drawing.Size(121, 21);
			this.cboLanguages.TabIndex = 3;
			this.cboLanguages.SelectedIndexChanged += new System.EventHandler(this.cboLanguages_SelectedIndexChanged);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Location = new System.Drawing.Point(0, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(904, 432);
			this.panel1.TabIndex = 6;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.txtCode);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(475, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(429, 432);
			this.panel3.TabIndex = 9;
			// 
			// txtCode
			// 
			this.txtCode.AcceptsTab = true;
			this.txtCode.AllowDrop = true;
			this.txtCode.AutoWordSelection = true;
			this.txtCode.ContextMenu = this.txtCodeMenu;
			this.txtCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtCode.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtCode.HideSelection = false;
			this.txtCode.Location = new System.Drawing.Point(0, 0);
			this.txtCode.Name = "txtCode";
			this.txtCode.ShowSelectionMargin = true;
			this.txtCode.Size = new System.Drawing.Size(429, 432);
			this.txtCode.TabIndex = 0;
			this.txtCode.Text = "";
			this.txtCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCode_KeyDown);
			this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
			this.txtCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtCode_KeyUp);
			// 
			// txtCodeMenu
			// 
			this.txtCodeMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuItem_txtCodeMenu_Cut,
                this.mnuItem_txtCodeMenu_Copy,
                this.mnuItem_txtCodeMenu_Paste,
                this.mnuItem_txtCodeMenu_Bar1,
                this.mnuItem_txtCodeMenu_SelectAll});
			this.txtCodeMenu.Popup += new System.EventHandler(this.txtCodeMenu_Popup);
			// 
			// mnuItem_txtCodeMenu_Cut
			// 
			this.mnuItem_txtCodeMenu_Cut.Index = 0;
			this.mnuItem_txtCodeMenu_Cut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.mnuItem_txtCodeMenu_Cut.Text = "Cut";
			this.mnuItem_txtCodeMenu_Cut.Click += new System.EventHandler(this.mnuItem_txtCodeMenu_Cut_Click);
			// 
			// mnuItem_txtCodeMenu_Copy
			// 
			this.mnuItem_txtCodeMenu_Copy.Index = 1;
			this.mnuItem_txtCodeMenu_Copy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.mnuItem_txtCodeMenu_Copy.Text = "Copy";
			this.mnuItem_txtCodeMenu_Copy.Click += new System.EventHandler(this.mnuItem_txtCodeMenu_Copy_Click);
			// 
			// mnuItem_txtCodeMenu_Paste
			// 
			this.mnuItem_txtCodeMenu_Paste.Index = 2;
			this.mnuItem_txtCodeMenu_Paste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.mnuItem_txtCodeMenu_Paste.Text = "Paste";
			this.mnuItem_txtCodeMenu_Paste.Click += new System.EventHandler(this.mnuItem_txtCodeMenu_Paste_Click);
			// 
			// mnuItem_txtCodeMenu_Bar1
			// 
			this.mnuItem_txtCodeMenu_Bar1.Index = 3;
			this.mnuItem_txtCodeMenu_Bar1.Text = "-";
			// 
			// mnuItem_txtCodeMenu_SelectAll
			// 
			this.mnuItem_txtCodeMenu_SelectAll.Index = 4;
			this.mnuItem_txtCodeMenu_SelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.mnuItem_txtCodeMenu_SelectAll.Text = "Select all";
			this.mnuItem_txtCodeMenu_SelectAll.Click += new System.EventHandler(this.mnuItem_txtCodeMenu_SelectAll_Click);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(472, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 432);
			this.splitter1.TabIndex = 8;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.panel2.Controls.Add(this.splitter2);
			this.panel2.Controls.Add(this.dgColumns);
			this.panel2.Controls.Add(this.lvOperationsState);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(472, 432);
			this.panel2.TabIndex = 7;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 332);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(472, 3);
			this.splitter2.TabIndex = 12;
			this.splitter2.TabStop = false;
			// 
			// dgColumns
			// 
			this.dgColumns.DataMember = "";
			this.dgColumns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgColumns.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgColumns.Location = new System.Drawing.Point(0, 0);
			this.dgColumns.Name = "dgColumns";
			this.dgColumns.Size = new System.Drawing.Size(472, 335);
			this.dgColumns.TabIndex = 11;
			// 
			// lvOperationsState
			// 
			this.lvOperationsState.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3,
                this.columnHeader4});
			this.lvOperationsState.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lvOperationsState.Location = new System.Drawing.Point(0, 335);
			this.lvOperationsState.MultiSelect = false;
			this.lvOperationsState.Name = "lvOperationsState";
			this.lvOperationsState.Size = new System.Drawing.Size(472, 97);
			this.lvOperationsState.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvOperationsState.TabIndex = 10;
			this.lvOperationsState.View = System.Windows.Forms.View.Details;
			this.lvOperationsState.DoubleClick += new System.EventHandler(this.lvOperationsState_DoubleClick);
			this.lvOperationsState.SelectedIndexChanged += new System.EventHandler(this.lvOperationsState_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Error";
			this.columnHeader1.Width = 250;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Line";
			this.columnHeader2.Width = 40;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Column";
			this.columnHeader3.Width = 50;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "File";
			this.columnHeader4.Width = 100;
			// 
			// lblTable
			// 
			this.lblTable.Location = new System.Drawing.Point(6, 8);
			this.lblTable.Name = "lblTable";
			this.lblTable.Size = new System.Drawing.Size(42, 16);
			this.lblTable.TabIndex = 7;
			this.lblTable.Text = "Table";
			// 
			// lblLanguage
			// 
			this.lblLanguage.Location = new System.Drawing.Point(256, 7);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(88, 16);
			this.lblLanguage.TabIndex = 8;
			this.lblLanguage.Text = ".NET Language";
			this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cboTables
			// 
			this.cboTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTables.Location = new System.Drawing.Point(56, 4);
			this.cboTables.Name = "cboTables";
			this.cboTables.Size = new System.Drawing.Size(192, 21);
			this.cboTables.TabIndex = 13;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuFile,
                this.mnuEdit,
                this.mnuStructure,
                this.mnuDAC,
                this.mnuMiscDAC,
                this.mnuSp,
                this.mnuUI,
                this.mnuCustomFields,
                this.mnuTools});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuFileOpen,
                this.mnuFileSave,
                this.mnuFileSaveAs,
                this.mnuFileBar1,
                this.mnuFileExit});
			this.mnuFile.Text = "File";
			// 
			// mnuFileOpen
			// 
			this.mnuFileOpen.Index = 0;
			this.mnuFileOpen.Text = "Open...";
			this.mnuFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
			// 
			// mnuFileSave
			// 
			this.mnuFileSave.Index = 1;
			this.mnuFileSave.Text = "Save";
			this.mnuFileSave.Click += new System.EventHandler(this.mnuFileSave_Click);
			// 
			// mnuFileSaveAs
			// 
			this.mnuFileSaveAs.Index = 2;
			this.mnuFileSaveAs.Text = "Save as...";
			this.mnuFileSaveAs.Click += new System.EventHandler(this.mnuFileSaveAs_Click);
			// 
			// mnuFileBar1
			// 
			this.mnuFileBar1.Index = 3;
			this.mnuFileBar1.Text = "-";
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 4;
			this.mnuFileExit.Text = "Exit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Index = 1;
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuEditUndo,
                this.mnuEditRedo,
                this.mnuEditBar1,
                this.mnuEditCopy,
                this.mnuEditCut,
                this.mnuEditPaste,
                this.mnuEditBar2,
                this.mnuEditFind,
                this.mnuEditFindNext,
                this.mnuEditBar3,
                this.mnuEditSelectAll});
			this.mnuEdit.Text = "Edit";
			this.mnuEdit.Popup += new System.EventHandler(this.mnuEdit_Popup);
			// 
			// mnuEditUndo
			// 
			this.mnuEditUndo.Index = 0;
			this.mnuEditUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.mnuEditUndo.Text = "Undo";
			this.mnuEditUndo.Click += new System.EventHandler(this.mnuEditUndo_Click);
			// 
			// mnuEditRedo
			// 
			this.mnuEditRedo.Index = 1;
			this.mnuEditRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
			this.mnuEditRedo.Text = "Redo";
			this.mnuEditRedo.Click += new System.EventHandler(this.mnuEditRedo_Click);
			// 
			// mnuEditBar1
			// 
			this.mnuEditBar1.Index = 2;
			this.mnuEditBar1.Text = "-";
			// 
			// mnuEditCopy
			// 
			this.mnuEditCopy.Index = 3;
			this.mnuEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.mnuEditCopy.Text = "Copy";
			this.mnuEditCopy.Click += new System.EventHandler(this.mnuEditCopy_Click);
			// 
			// mnuEditCut
			// 
			this.mnuEditCut.Index = 4;
			this.mnuEditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.mnuEditCut.Text = "Cut";
			this.mnuEditCut.Click += new System.EventHandler(this.mnuEditCut_Click);
			// 
			// mnuEditPaste
			// 
			this.mnuEditPaste.Index = 5;
			this.mnuEditPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.mnuEditPaste.Text = "Paste";
			this.mnuEditPaste.Click += new System.EventHandler(this.mnuEditPaste_Click);
			// 
			// mnuEditBar2
			// 
			this.mnuEditBar2.Index = 6;
			this.mnuEditBar2.Text = "-";
			// 
			// mnuEditFind
			// 
			this.mnuEditFind.Index = 7;
			this.mnuEditFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.mnuEditFind.Text = "Find...";
			this.mnuEditFind.Click += new System.EventHandler(this.mnuEditFind_Click);
			// 
			// mnuEditFindNext
			// 
			this.mnuEditFindNext.Index = 8;
			this.mnuEditFindNext.Shortcut = System.Windows.Forms.Shortcut.F3;
			this.mnuEditFindNext.Text = "Find Next";
			this.mnuEditFindNext.Click += new System.EventHandler(this.mnuEditFindNext_Click);
			// 
			// mnuEditBar3
			// 
			this.mnuEditBar3.Index = 9;
			this.mnuEditBar3.Text = "-";
			// 
			// mnuEditSelectAll
			// 
			this.mnuEditSelectAll.Index = 10;
			this.mnuEditSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.mnuEditSelectAll.Text = "Select All";
			this.mnuEditSelectAll.Click += new System.EventHandler(this.mnuEditSelectAll_Click);
			// 
			// mnuStructure
			// 
			this.mnuStructure.Index = 2;
			this.mnuStructure.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuStructureGetTable,
                this.mnuStructureRefresh,
                this.mnuStructureBar1,
                this.mnuStructureTables,
                this.mnuStructureViews,
                this.mnuStructureBar2,
                this.mnuStructureGetRoutine,
                this.mnuStructureRefreshRoutinesList,
                this.mnuStructureBar3,
                this.mnuStructureStoredProcedures,
                this.mnuStructureFunctions,
                this.mnuStructureCreateTableFromString});
			this.mnuStructure.Text = "Structure";
			// 
			// mnuStructureGetTable
			// 
			this.mnuStructureGetTable.Index = 0;
			this.mnuStructureGetTable.Text = "Get table";
			this.mnuStructureGetTable.Click += new System.EventHandler(this.mnuStructureGetTable_Click);
			// 
			// mnuStructureRefresh
			// 
			this.mnuStructureRefresh.Index = 1;
			this.mnuStructureRefresh.Text = "Refresh tables list";
			this.mnuStructureRefresh.Click += new System.EventHandler(this.mnuStructureRefresh_Click);
			// 
			// mnuStructureBar1
			// 
			this.mnuStructureBar1.Index = 2;
			this.mnuStructureBar1.Text = "-";
			// 
			// mnuStructureTables
			// 
			this.mnuStructureTables.Checked = true;
			this.mnuStructureTables.Index = 3;
			this.mnuStructureTables.Text = "Tables";
			this.mnuStructureTables.Click += new System.EventHandler(this.mnuStructureTables_Click);
			// 
			// mnuStructureViews
			// 
			this.mnuStructureViews.Checked = true;
			this.mnuStructureViews.Index = 4;
			this.mnuStructureViews.Text = "Views";
			this.mnuStructureViews.Click += new System.EventHandler(this.mnuStructureViews_Click);
			// 
			// mnuStructureBar2
			// 
			this.mnuStructureBar2.Index = 5;
			this.mnuStructureBar2.Text = "-";
			// 
			// mnuStructureGetRoutine
			// 
			this.mnuStructureGetRoutine.Index = 6;
			this.mnuStructureGetRoutine.Text = "Get routine";
			this.mnuStructureGetRoutine.Click += new System.EventHandler(this.mnuStructureGetRoutine_Click);
			// 
			// mnuStructureRefreshRoutinesList
			// 
			this.mnuStructureRefreshRoutinesList.Index = 7;
			this.mnuStructureRefreshRoutinesList.Text = "Refresh routines list";
			this.mnuStructureRefreshRoutinesList.Click += new System.EventHandler(this.mnuStructureRefreshRoutinesList_Click);
			// 
			// mnuStructureBar3
			// 
			this.mnuStructureBar3.Index = 8;
			this.mnuStructureBar3.Text = "-";
			// 
			// mnuStructureStoredProcedures
			// 
			this.mnuStructureStoredProcedures.Checked = true;
			this.mnuStructureStoredProcedures.Index = 9;
			this.mnuStructureStoredProcedures.Text = "Stored procedures";
			this.mnuStructureStoredProcedures.Click += new System.EventHandler(this.mnuStructureStoredProcedures_Click);
			// 
			// mnuStructureFunctions
			// 
			this.mnuStructureFunctions.Checked = true;
			this.mnuStructureFunctions.Index = 10;
			this.mnuStructureFunctions.Text = "Functions";
			this.mnuStructureFunctions.Click += new System.EventHandler(this.mnuStructureFunctions_Click);
			// 
			// mnuStructureCreateTableFromString
			// 
			this.mnuStructureCreateTableFromString.Index = 11;
			this.mnuStructureCreateTableFromString.Text = "Create table from string";
			this.mnuStructureCreateTableFromString.Click += new System.EventHandler(this.mnuStructureCreateTableFromString_Click);
			// 
			// mnuDAC
			// 
			this.mnuDAC.Index = 3;
			this.mnuDAC.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuDACSimpleDAC,
                this.mnuDACSimpleDACOleDb,
                this.mnuDACSimpleDACOdbc,
                this.mnuDACExecRoutine,
                this.mnuDACBar3,
                this.mnuDACDataAccessContainer_SQL,
                this.mnuDACDataAccessContainer_OleDb,
                this.mnuDACDataAccessContainer_Odbc,
                this.mnuDACDataAccessComponent_SQL,
                this.mnuDACDataAccessComponent_OleDb,
                this.mnuDataAccessComponent_Odbc,
                this.menuItem3,
                this.mnuDACCompile,
                this.mnuDACCreateAssembly,
                this.mnuDACBar1,
                this.mnuDACGenerateResources,
                this.mnuDACGenerateSchema});
			this.mnuDAC.Text = ".NET DAC";
			// 
			// mnuDACSimpleDAC
			// 
			this.mnuDACSimpleDAC.Index = 0;
			this.mnuDACSimpleDAC.Text = "Simple DAC (SQL)";
			this.mnuDACSimpleDAC.Click += new System.EventHandler(this.mnuDACSimpleDAC_Click);
			// 
			// mnuDACSimpleDACOleDb
			// 
			this.mnuDACSimpleDACOleDb.Index = 1;
			this.mnuDACSimpleDACOleDb.Text = "Simple DAC (OleDb)";
			this.mnuDACSimpleDACOleDb.Click += new System.EventHandler(this.mnuDACSimpleDACOleDb_Click);
			// 
			// mnuDACSimpleDACOdbc
			// 
			this.mnuDACSimpleDACOdbc.Index = 2;
			this.mnuDACSimpleDACOdbc.Text = "Simple DAC (Odbc)";
			this.mnuDACSimpleDACOdbc.Click += new System.EventHandler(this.mnuDACSimpleDACOdbc_Click);
			// 
			// mnuDACExecRoutine
			// 
			this.mnuDACExecRoutine.Index = 3;
			this.mnuDACExecRoutine.Text = "Exec routine";
			this.mnuDACExecRoutine.Click += new System.EventHandler(this.mnuDACExecRoutine_Click);
			// 
			// mnuDACBar3
			// 
			this.mnuDACBar3.Index = 4;
			this.mnuDACBar3.Text = "-";
			// 
			// mnuDACDataAccessContainer_SQL
			// 
			this.mnuDACDataAccessContainer_SQL.Index = 5;
			this.mnuDACDataAccessContainer_SQL.Text = "DataAccessContainer (SQL)";
			this.mnuDACDataAccessContainer_SQL.Click += new System.EventHandler(this.mnuDACDataAccessContainer_SQL_Click);
			// 
			// mnuDACDataAccessContainer_OleDb
			// 
			this.mnuDACDataAccessContainer_OleDb.Index = 6;
			this.mnuDACDataAccessContainer_OleDb.Text = "DataAccessContainer (OleDb)";
			this.mnuDACDataAccessContainer_OleDb.Click += new System.EventHandler(this.mnuDACDataAccessContainer_OleDb_Click);
			// 
			// mnuDACDataAccessContainer_Odbc
			// 
			this.mnuDACDataAccessContainer_Odbc.Index = 7;
			this.mnuDACDataAccessContainer_Odbc.Text = "DataAccessContainer (Odbc)";
			this.mnuDACDataAccessContainer_Odbc.Click += new System.EventHandler(this.mnuDACDataAccessContainer_Odbc_Click);
			// 
			// mnuDACDataAccessComponent_SQL
			// 
			this.mnuDACDataAccessComponent_SQL.Index = 8;
			this.mnuDACDataAccessComponent_SQL.Text = "DataAccessComponent (SQL)";
			this.mnuDACDataAccessComponent_SQL.Click += new System.EventHandler(this.mnuDACDataAccessComponent_SQL_Click);
			// 
			// mnuDACDataAccessComponent_OleDb
			// 
			this.mnuDACDataAccessComponent_OleDb.Index = 9;
			this.mnuDACDataAccessComponent_OleDb.Text = "DataAccessComponent (OleDb)";
			this.mnuDACDataAccessComponent_OleDb.Click += new System.EventHandler(this.mnuDACDataAccessComponent_OleDb_Click);
			// 
			// mnuDataAccessComponent_Odbc
			// 
			this.mnuDataAccessComponent_Odbc.Index = 10;
			this.mnuDataAccessComponent_Odbc.Text = "DataAccessComponent (Odbc)";
			this.mnuDataAccessComponent_Odbc.Click += new System.EventHandler(this.mnuDataAccessComponent_Odbc_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 11;
			this.menuItem3.Text = "-";
			// 
			// mnuDACCompile
			// 
			this.mnuDACCompile.Index = 12;
			this.mnuDACCompile.Text = "Compile";
			this.mnuDACCompile.Click += new System.EventHandler(this.mnuDACCompile_Click);
			// 
			// mnuDACCreateAssembly
			// 
			this.mnuDACCreateAssembly.Index = 13;
			this.mnuDACCreateAssembly.Text = "Create assembly";
			this.mnuDACCreateAssembly.Click += new System.EventHandler(this.mnuDACCreateAssembly_Click);
			// 
			// mnuDACBar1
			// 
			this.mnuDACBar1.Index = 14;
			this.mnuDACBar1.Text = "-";
			// 
			// mnuDACGenerateResources
			// 
			this.mnuDACGenerateResources.Index = 15;
			this.mnuDACGenerateResources.Text = "Generate resources";
			this.mnuDACGenerateResources.Click += new System.EventHandler(this.mnuDACGenerateResources_Click);
			// 
			// mnuDACGenerateSchema
			// 
			this.mnuDACGenerateSchema.Index = 16;
			this.mnuDACGenerateSchema.Text = "Generate schema";
			this.mnuDACGenerateSchema.Click += new System.EventHandler(this.mnuDACGenerateSchema_Click);
			// 
			// mnuMiscDAC
			// 
			this.mnuMiscDAC.Index = 4;
			this.mnuMiscDAC.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuMiscDACPHPDAC,
                this.mnuMiscDACPHPDataAccess,
                this.mnuMiscDACVB60DAC,
                this.mnuMiscDACVBScriptDAC,
                this.mnuMiscDACJScriptDAC});
			this.mnuMiscDAC.Text = "Misc DAC";
			// 
			// mnuMiscDACPHPDAC
			// 
			this.mnuMiscDACPHPDAC.Index = 0;
			this.mnuMiscDACPHPDAC.Text = "PHP DAC";
			this.mnuMiscDACPHPDAC.Click += new System.EventHandler(this.mnuMiscDACPHPDAC_Click);
			// 
			// mnuMiscDACPHPDataAccess
			// 
			this.mnuMiscDACPHPDataAccess.Index = 1;
			this.mnuMiscDACPHPDataAccess.Text = "PHP Data Access";
			this.mnuMiscDACPHPDataAccess.Click += new System.EventHandler(this.mnuMiscDACPHPDataAccess_Click);
			// 
			// mnuMiscDACVB60DAC
			// 
			this.mnuMiscDACVB60DAC.Index = 2;
			this.mnuMiscDACVB60DAC.Text = "VB60 DAC";
			this.mnuMiscDACVB60DAC.Click += new System.EventHandler(this.mnuMiscDACVB60DAC_Click);
			// 
			// mnuMiscDACVBScriptDAC
			// 
			this.mnuMiscDACVBScriptDAC.Index = 3;
			this.mnuMiscDACVBScriptDAC.Text = "VBScript DAC";
			this.mnuMiscDACVBScriptDAC.Click += new System.EventHandler(this.mnuMiscDACVBScriptDAC_Click);
			// 
			// mnuMiscDACJScriptDAC
			// 
			this.mnuMiscDACJScriptDAC.Index = 4;
			this.mnuMiscDACJScriptDAC.Text = "JScript DAC";
			this.mnuMiscDACJScriptDAC.Click += new System.EventHandler(this.mnuMiscDACJScriptDAC_Click);
			// 
			// mnuSp
			// 
			this.mnuSp.Index = 5;
			this.mnuSp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuSpGenerate,
                this.mnuSpSelectByPK,
                this.mnuSpSearch,
                this.mnuSpSQLCreateTable,
                this.mnuSpSQLGenerateInsertRows,
                this.mnuSpOtherSqlTemplates,
                this.mnuSpParse,
                this.mnuSpExecute,
                this.mnuSpBar1,
                this.mnuSpOracleProcedures,
                this.mnuSpBar2,
                this.mnuSpfnGetExtendedProperty_fn,
                this.mnuSpGetTableColumnsXML_sp,
                this.mnuSpGetRoutineParametersXML_sp,
                this.mnuSpKeyTables_tbl,
                this.mnuSpGET_NEXT_ID_sp});
			this.mnuSp.Text = "SQL";
			// 
			// mnuSpGenerate
			// 
			this.mnuSpGenerate.Index = 0;
			this.mnuSpGenerate.Text = "SQL INSERT, UPDATE, DELETE sp";
			this.mnuSpGenerate.Click += new System.EventHandler(this.mnuSpGenerate_Click);
			// 
			// mnuSpSelectByPK
			// 
			this.mnuSpSelectByPK.Index = 1;
			this.mnuSpSelectByPK.Text = "SELECT sp by PK";
			this.mnuSpSelectByPK.Click += new System.EventHandler(this.mnuSpSelectByPK_Click);
			// 
			// mnuSpSearch
			// 
			this.mnuSpSearch.Index = 2;
			this.mnuSpSearch.Text = "SEARCH sp";
			this.mnuSpSearch.Click += new System.EventHandler(this.mnuSpSearch_Click);
			// 
			// mnuSpSQLCreateTable
			// 
			this.mnuSpSQLCreateTable.Index = 3;
			this.mnuSpSQLCreateTable.Text = "SQL Create table";
			this.mnuSpSQLCreateTable.Click += new System.EventHandler(this.mnuSpSQLCreateTable_Click);
			// 
			// mnuSpSQLGenerateInsertRows
			// 
			this.mnuSpSQLGenerateInsertRows.Index = 4;
			this.mnuSpSQLGenerateInsertRows.Text = "SQL Generate Insert Rows";
			this.mnuSpSQLGenerateInsertRows.Click += new System.EventHandler(this.mnuSpSQLGenerateInsertRows_Click);
			// 
			// mnuSpOtherSqlTemplates
			// 
			this.mnuSpOtherSqlTemplates.Index = 5;
			this.mnuSpOtherSqlTemplates.Text = "Other sql templates...";
			this.mnuSpOtherSqlTemplates.Click += new System.EventHandler(this.mnuSpOtherSqlTemplates_Click);
			// 
			// mnuSpParse
			// 
			this.mnuSpParse.Index = 6;
			this.mnuSpParse.Text = "Parse";
			this.mnuSpParse.Click += new System.EventHandler(this.mnuSpParse_Click);
			// 
			// mnuSpExecute
			// 
			this.mnuSpExecute.Index = 7;
			this.mnuSpExecute.Text = "Execute";
			this.mnuSpExecute.Click += new System.EventHandler(this.mnuSpExecute_Click);
			// 
			// mnuSpBar1
			// 
			this.mnuSpBar1.Index = 8;
			this.mnuSpBar1.Text = "-";
			// 
			// mnuSpOracleProcedures
			// 
			this.mnuSpOracleProcedures.Index = 9;
			this.mnuSpOracleProcedures.Text = "Oracle INSERT, UPDATE, DELETE sp";
			this.mnuSpOracleProcedures.Click += new System.EventHandler(this.mnuSpOracleProcedures_Click);
			// 
			// mnuSpBar2
			// 
			this.mnuSpBar2.Index = 10;
			this.mnuSpBar2.Text = "-";
			// 
			// mnuSpfnGetExtendedProperty_fn
			// 
			this.mnuSpfnGetExtendedProperty_fn.Index = 11;
			this.mnuSpfnGetExtendedProperty_fn.Text = "fnGetExtendedProperty fn";
			this.mnuSpfnGetExtendedProperty_fn.Click += new System.EventHandler(this.mnuSpfnGetExtendedProperty_fn_Click);
			// 
			// mnuSpGetTableColumnsXML_sp
			// 
			this.mnuSpGetTableColumnsXML_sp.Index = 12;
			this.mnuSpGetTableColumnsXML_sp.Text = "GetTableColumnsXML sp";
			this.mnuSpGetTableColumnsXML_sp.Click += new System.EventHandler(this.mnuSpGetTableColumnsXML_sp_Click);
			// 
			// mnuSpGetRoutineParametersXML_sp
			// 
			this.mnuSpGetRoutineParametersXML_sp.Index = 13;
			this.mnuSpGetRoutineParametersXML_sp.Text = "GetRoutineParametersXML sp";
			this.mnuSpGetRoutineParametersXML_sp.Click += new System.EventHandler(this.mnuSpGetRoutineParametersXML_sp_Click);
			// 
			// mnuSpKeyTables_tbl
			// 
			this.mnuSpKeyTables_tbl.Index = 14;
			this.mnuSpKeyTables_tbl.Text = "KeyTables tbl";
			this.mnuSpKeyTables_tbl.Click += new System.EventHandler(this.mnuSpKeyTables_tbl_Click);
			// 
			// mnuSpGET_NEXT_ID_sp
			// 
			this.mnuSpGET_NEXT_ID_sp.Index = 15;
			this.mnuSpGET_NEXT_ID_sp.Text = "GET_NEXT_ID sp";
			this.mnuSpGET_NEXT_ID_sp.Click += new System.EventHandler(this.mnuSpGET_NEXT_ID_sp_Click);
			// 
			// mnuUI
			// 
			this.mnuUI.Index = 6;
			this.mnuUI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuUIGenerateWebForm,
                this.mnuUIGenerateWebUserControl,
                this.mnuUIGenerateHTML,
                this.mnuUIGenerateWindowsForm_resx,
                this.mnuUISep1,
                this.mnuUISimpleDAC,
                this.mnuUISimpleDACMethods_win,
                this.mnuUICompile,
                this.mnuUICreateAssembly});
			this.mnuUI.Text = "UI";
			// 
			// mnuUIGenerateWebForm
			// 
			this.mnuUIGenerateWebForm.Index = 0;
			this.mnuUIGenerateWebForm.Text = "Generate WebForm";
			this.mnuUIGenerateWebForm.Click += new System.EventHandler(this.mnuUIGenerateWebForm_Click);
			// 
			// mnuUIGenerateWebUserControl
			// 
			this.mnuUIGenerateWebUserControl.Index = 1;
			this.mnuUIGenerateWebUserControl.Text = "Generate Web User Control";
			this.mnuUIGenerateWebUserControl.Click += new System.EventHandler(this.mnuUIGenerateWebUserControl_Click);
			// 
			// mnuUIGenerateHTML
			// 
			this.mnuUIGenerateHTML.Index = 2;
			this.mnuUIGenerateHTML.Text = "Generate HTML";
			this.mnuUIGenerateHTML.Click += new System.EventHandler(this.mnuUIGenerateHTML_Click);
			// 
			// mnuUIGenerateWindowsForm_resx
			// 
			this.mnuUIGenerateWindowsForm_resx.Index = 3;
			this.mnuUIGenerateWindowsForm_resx.Text = "Generate Windows Form (resx)";
			this.mnuUIGenerateWindowsForm_resx.Click += new System.EventHandler(this.mnuUIGenerateWindowsForm_resx_Click);
			// 
			// mnuUISep1
			// 
			this.mnuUISep1.Index = 4;
			this.mnuUISep1.Text = "-";
			// 
			// mnuUISimpleDAC
			// 
			this.mnuUISimpleDAC.Index = 5;
			this.mnuUISimpleDAC.Text = "Simple DAC UI Methods (Web)";
			this.mnuUISimpleDAC.Click += new System.EventHandler(this.mnuUISimpleDAC_Click);
			// 
			// mnuUISimpleDACMethods_win
			// 
			this.mnuUISimpleDACMethods_win.Index = 6;
			this.mnuUISimpleDACMethods_win.Text = "Simple DAC UI Methods (Windows)";
			this.mnuUISimpleDACMethods_win.Click += new System.EventHandler(this.mnuUISimpleDACMethods_win_Click);
			// 
			// mnuUICompile
			// 
			this.mnuUICompile.Index = 7;
			this.mnuUICompile.Text = "Compile";
			this.mnuUICompile.Click += new System.EventHandler(this.mnuUICompile_Click);
			// 
			// mnuUICreateAssembly
			// 
			this.mnuUICreateAssembly.Index = 8;
			this.mnuUICreateAssembly.Text = "Create assembly";
			this.mnuUICreateAssembly.Click += new System.EventHandler(this.mnuUICreateAssembly_Click);
			// 
			// mnuCustomFields
			// 
			this.mnuCustomFields.Index = 7;
			this.mnuCustomFields.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuCustomFieldsDBEntities,
                this.mnuCustomFieldsDACentities,
                this.mnuCustomFieldsManagement,
                this.mnuCustomFieldsGenerateView,
                this.mnuCustomFieldsGenerateRead_sp,
                this.mnuCustomFieldsGenerateClass});
			this.mnuCustomFields.Text = "Custom fields";
			// 
			// mnuCustomFieldsDBEntities
			// 
			this.mnuCustomFieldsDBEntities.Index = 0;
			this.mnuCustomFieldsDBEntities.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuCustomFieldsTable_tbl,
                this.mnuCustomFieldsTable_sp,
                this.mnuCustomFieldsTableColumn_tbl,
                this.mnuCustomFieldsTableColumn_sp,
                this.mnuCustomFieldsType_tbl,
                this.mnuCustomFieldsType_sp,
                this.mnuCustomFieldsSecurity_tbl,
                this.mnuCustomFieldsSecurity_sp,
                this.mnuCustomFieldsPropertyList_tbl,
                this.mnuCustomFieldsPropertyList_sp,
                this.mnuCustomFieldsProperty_tbl,
                this.mnuCustomFieldsProperty_sp,
                this.mnuCustomFieldsValueList_tbl,
                this.mnuCustomFieldsValueList_sp,
                this.mnuCustomFieldsValuesBool_tbl,
                this.mnuCustomFieldsValuesBool_sp,
                this.mnuCustomFieldsValuesDateTime_tbl,
                this.mnuCustomFieldsValuesDateTime_sp,
                this.mnuCustomFieldsValuesDecimal_tbl,
                this.mnuCustomFieldsValuesDecimal_sp,
                this.mnuCustomFieldsValuesInteger_tbl,
                this.mnuCustomFieldsValuesInteger_sp,
                this.mnuCustomFieldsValuesString_tbl,
                this.mnuCustomFieldsValuesString_sp,
                this.mnuCustomFieldsBar1,
                this.mnuCustomFieldsGetPropertyListValues_fn,
                this.mnuCustomFieldsGetTableCustomFieldsXML_sp,
                this.mnuCustomFieldsValues_DELETE_sp,
                this.mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp,
                this.mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp,
                this.mnuCustomFieldsGetPrimaryKeyColumnName_sp,
                this.mnuCustomFieldsDBEntitiesBar2,
                this.mnuCustomFieldsDBEntitiesAll,
                this.mnuCustomFieldsCustomFieldsType_insert});
			this.mnuCustomFieldsDBEntities.Text = "DB Entities";
			// 
			// mnuCustomFieldsTable_tbl
			// 
			this.mnuCustomFieldsTable_tbl.Index = 0;
			this.mnuCustomFieldsTable_tbl.Text = "CustomFieldsTable table";
			this.mnuCustomFieldsTable_tbl.Click += new System.EventHandler(this.mnuCustomFieldsTable_tbl_Click);
			// 
			// mnuCustomFieldsTable_sp
			// 
			this.mnuCustomFieldsTable_sp.Index = 1;
			this.mnuCustomFieldsTable_sp.Text = "CustomFieldsTable sp";
			this.mnuCustomFieldsTable_sp.Click += new System.EventHandler(this.mnuCustomFieldsTable_sp_Click);
			// 
			// mnuCustomFieldsTableColumn_tbl
			// 
			this.mnuCustomFieldsTableColumn_tbl.Index = 2;
			this.mnuCustomFieldsTableColumn_tbl.Text = "CustomFieldsTableColumn table";
			this.mnuCustomFieldsTableColumn_tbl.Click += new System.EventHandler(this.mnuCustomFieldsTableColumn_tbl_Click);
			// 
			// mnuCustomFieldsTableColumn_sp
			// 
			this.mnuCustomFieldsTableColumn_sp.Index = 3;
			this.mnuCustomFieldsTableColumn_sp.Text = "CustomFieldsTableColumn sp";
			this.mnuCustomFieldsTableColumn_sp.Click += new System.EventHandler(this.mnuCustomFieldsTableColumn_sp_Click);
			// 
			// mnuCustomFieldsType_tbl
			// 
			this.mnuCustomFieldsType_tbl.Index = 4;
			this.mnuCustomFieldsType_tbl.Text = "CustomFieldsType table";
			this.mnuCustomFieldsType_tbl.Click += new System.EventHandler(this.mnuCustomFieldsType_tbl_Click);
			// 
			// mnuCustomFieldsType_sp
			// 
			this.mnuCustomFieldsType_sp.Index = 5;
			this.mnuCustomFieldsType_sp.Text = "CustomFieldsType sp";
			this.mnuCustomFieldsType_sp.Click += new System.EventHandler(this.mnuCustomFieldsType_sp_Click);
			// 
			// mnuCustomFieldsSecurity_tbl
			// 
			this.mnuCustomFieldsSecurity_tbl.Index = 6;
			this.mnuCustomFieldsSecurity_tbl.Text = "CustomFieldsSecurity table";
			this.mnuCustomFieldsSecurity_tbl.Click += new System.EventHandler(this.mnuCustomFieldsSecurity_tbl_Click);
			// 
			// mnuCustomFieldsSecurity_sp
			// 
			this.mnuCustomFieldsSecurity_sp.Index = 7;
			this.mnuCustomFieldsSecurity_sp.Text = "CustomFieldsSecurity sp";
			this.mnuCustomFieldsSecurity_sp.Click += new System.EventHandler(this.mnuCustomFieldsSecurity_sp_Click);
			// 
			// mnuCustomFieldsPropertyList_tbl
			// 
			this.mnuCustomFieldsPropertyList_tbl.Index = 8;
			this.mnuCustomFieldsPropertyList_tbl.Text = "CustomFieldsPropertyList table";
			this.mnuCustomFieldsPropertyList_tbl.Click += new System.EventHandler(this.mnuCustomFieldsPropertyList_tbl_Click);
			// 
			// mnuCustomFieldsPropertyList_sp
			// 
			this.mnuCustomFieldsPropertyList_sp.Index = 9;
			this.mnuCustomFieldsPropertyList_sp.Text = "CustomFieldsPropertyList sp";
			this.mnuCustomFieldsPropertyList_sp.Click += new System.EventHandler(this.mnuCustomFieldsPropertyList_sp_Click);
			// 
			// mnuCustomFieldsProperty_tbl
			// 
			this.mnuCustomFieldsProperty_tbl.Index = 10;
			this.mnuCustomFieldsProperty_tbl.Text = "CustomFieldsProperty table";
			this.mnuCustomFieldsProperty_tbl.Click += new System.EventHandler(this.mnuCustomFieldsProperty_tbl_Click);
			// 
			// mnuCustomFieldsProperty_sp
			// 
			this.mnuCustomFieldsProperty_sp.Index = 11;
			this.mnuCustomFieldsProperty_sp.Text = "CustomFieldsProperty sp";
			this.mnuCustomFieldsProperty_sp.Click += new System.EventHandler(this.mnuCustomFieldsProperty_sp_Click);
			// 
			// mnuCustomFieldsValueList_tbl
			// 
			this.mnuCustomFieldsValueList_tbl.Index = 12;
			this.mnuCustomFieldsValueList_tbl.Text = "CustomFieldsValueList table";
			this.mnuCustomFieldsValueList_tbl.Click += new System.EventHandler(this.mnuCustomFieldsValueList_tbl_Click);
			// 
			// mnuCustomFieldsValueList_sp
			// 
			this.mnuCustomFieldsValueList_sp.Index = 13;
			this.mnuCustomFieldsValueList_sp.Text = "CustomFieldsValueList sp";
			this.mnuCustomFieldsValueList_sp.Click += new System.EventHandler(this.mnuCustomFieldsValueList_sp_Click);
			// 
			// mnuCustomFieldsValuesBool_tbl
			// 
			this.mnuCustomFieldsValuesBool_tbl.Index = 14;
			this.mnuCustomFieldsValuesBool_tbl.Text = "CustomFieldsValuesBool table";
			this.mnuCustomFieldsValuesBool_tbl.Click += new System.EventHandler(this.mnuCustomFieldsValuesBool_tbl_Click);
			// 
			// mnuCustomFieldsValuesBool_sp
			// 
			this.mnuCustomFieldsValuesBool_sp.Index = 15;
			this.mnuCustomFieldsValuesBool_sp.Text = "CustomFieldsValuesBool sp";
			this.mnuCustomFieldsValuesBool_sp.Click += new System.EventHandler(this.mnuCustomFieldsValuesBool_sp_Click);
			// 
			// mnuCustomFieldsValuesDateTime_tbl
			// 
			this.mnuCustomFieldsValuesDateTime_tbl.Index = 16;
			this.mnuCustomFieldsValuesDateTime_tbl.Text = "CustomFieldsValuesDateTime table";
			this.mnuCustomFieldsValuesDateTime_tbl.Click += new System.EventHandler(this.mnuCustomFieldsValuesDateTime_tbl_Click);
			// 
			// mnuCustomFieldsValuesDateTime_sp
			// 
			this.mnuCustomFieldsValuesDateTime_sp.Index = 17;
			this.mnuCustomFieldsValuesDateTime_sp.Text = "CustomFieldsValuesDateTime sp";
			this.mnuCustomFieldsValuesDateTime_sp.Click += new System.EventHandler(this.mnuCustomFieldsValuesDateTime_sp_Click);
			// 
			// mnuCustomFieldsValuesDecimal_tbl
			// 
			this.mnuCustomFieldsValuesDecimal_tbl.Index = 18;
			this.mnuCustomFieldsValuesDecimal_tbl.Text = "CustomFieldsValuesDecimal table";
			this.mnuCustomFieldsValuesDecimal_tbl.Click += new System.EventHandler(this.mnuCustomFieldsValuesDecimal_tbl_Click);
			// 
			// mnuCustomFieldsValuesDecimal_sp
			// 
			this.mnuCustomFieldsValuesDecimal_sp.Index = 19;
			this.mnuCustomFieldsValuesDecimal_sp.Text = "CustomFieldsValuesDecimal sp";
			this.mnuCustomFieldsValuesDecimal_sp.Click += new System.EventHandler(this.mnuCustomFieldsValuesDecimal_sp_Click);
			// 
			// mnuCustomFieldsValuesInteger_tbl
			// 
			this.mnuCustomFieldsValuesInteger_tbl.Index = 20;
			this.mnuCustomFieldsValuesInteger_tbl.Text = "CustomFieldsValuesInteger table";
			this.mnuCustomFieldsValuesInteger_tbl.Click += new System.EventHandler(this.mnuCustomFieldsValuesInteger_tbl_Click);
			// 
			// mnuCustomFieldsValuesInteger_sp
			// 
			this.mnuCustomFieldsValuesInteger_sp.Index = 21;
			this.mnuCustomFieldsValuesInteger_sp.Text = "CustomFieldsValuesInteger sp";
			this.mnuCustomFieldsValuesInteger_sp.Click += new System.EventHandler(this.mnuCustomFieldsValuesInteger_sp_Click);
			// 
			// mnuCustomFieldsValuesString_tbl
			// 
			this.mnuCustomFieldsValuesString_tbl.Index = 22;
			this.mnuCustomFieldsValuesString_tbl.Text = "CustomFieldsValuesString table";
			this.mnuCustomFieldsValuesString_tbl.Click += new System.EventHandler(this.mnuCustomFieldsValuesString_tbl_Click);
			// 
			// mnuCustomFieldsValuesString_sp
			// 
			this.mnuCustomFieldsValuesString_sp.Index = 23;
			this.mnuCustomFieldsValuesString_sp.Text = "CustomFieldsValuesString sp";
			this.mnuCustomFieldsValuesString_sp.Click += new System.EventHandler(this.mnuCustomFieldsValuesString_sp_Click);
			// 
			// mnuCustomFieldsBar1
			// 
			this.mnuCustomFieldsBar1.Index = 24;
			this.mnuCustomFieldsBar1.Text = "-";
			// 
			// mnuCustomFieldsGetPropertyListValues_fn
			// 
			this.mnuCustomFieldsGetPropertyListValues_fn.Index = 25;
			this.mnuCustomFieldsGetPropertyListValues_fn.Text = "GetPropertyListValues fn";
			this.mnuCustomFieldsGetPropertyListValues_fn.Click += new System.EventHandler(this.mnuCustomFieldsGetPropertyListValues_fn_Click);
			// 
			// mnuCustomFieldsGetTableCustomFieldsXML_sp
			// 
			this.mnuCustomFieldsGetTableCustomFieldsXML_sp.Index = 26;
			this.mnuCustomFieldsGetTableCustomFieldsXML_sp.Text = "GetTableCustomFieldsXML sp";
			this.mnuCustomFieldsGetTableCustomFieldsXML_sp.Click += new System.EventHandler(this.mnuCustomFieldsGetTableCustomFieldsXML_sp_Click);
			// 
			// mnuCustomFieldsValues_DELETE_sp
			// 
			this.mnuCustomFieldsValues_DELETE_sp.Index = 27;
			this.mnuCustomFieldsValues_DELETE_sp.Text = "CustomFieldsValues_DELETE sp";
			this.mnuCustomFieldsValues_DELETE_sp.Click += new System.EventHandler(this.mnuCustomFieldsValues_DELETE_sp_Click);
			// 
			// mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp
			// 
			this.mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp.Index = 28;
			this.mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp.Text = "CustomFieldsTableColumn_SELECT_ByFKTable sp";
			this.mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp.Click += new System.EventHandler(this.mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp_Click);
			// 
			// mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp
			// 
			this.mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp.Index = 29;
			this.mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp.Text = "CustomFieldsTable_SELECT_ByName sp";
			this.mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp.Click += new System.EventHandler(this.mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp_Click);
			// 
			// mnuCustomFieldsGetPrimaryKeyColumnName_sp
			// 
			this.mnuCustomFieldsGetPrimaryKeyColumnName_sp.Index = 30;
			this.mnuCustomFieldsGetPrimaryKeyColumnName_sp.Text = "GetPrimaryKeyColumnName sp";
			this.mnuCustomFieldsGetPrimaryKeyColumnName_sp.Click += new System.EventHandler(this.mnuCustomFieldsGetPrimaryKeyColumnName_sp_Click);
			// 
			// mnuCustomFieldsDBEntitiesBar2
			// 
			this.mnuCustomFieldsDBEntitiesBar2.Index = 31;
			this.mnuCustomFieldsDBEntitiesBar2.Text = "-";
			// 
			// mnuCustomFieldsDBEntitiesAll
			// 
			this.mnuCustomFieldsDBEntitiesAll.Index = 32;
			this.mnuCustomFieldsDBEntitiesAll.Text = "All";
			this.mnuCustomFieldsDBEntitiesAll.Click += new System.EventHandler(this.mnuCustomFieldsDBEntitiesAll_Click);
			// 
			// mnuCustomFieldsCustomFieldsType_insert
			// 
			this.mnuCustomFieldsCustomFieldsType_insert.Index = 33;
			this.mnuCustomFieldsCustomFieldsType_insert.Text = "Insert custom fields types";
			this.mnuCustomFieldsCustomFieldsType_insert.Click += new System.EventHandler(this.mnuCustomFieldsCustomFieldsType_insert_Click);
			// 
			// mnuCustomFieldsDACentities
			// 
			this.mnuCustomFieldsDACentities.Index = 1;
			this.mnuCustomFieldsDACentities.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuCustomFieldsValuesBool_DAC,
                this.mnuCustomFieldsValuesDateTime_DAC,
                this.mnuCustomFieldsValuesDecimal_DAC,
                this.mnuCustomFieldsValuesInteger_DAC,
                this.mnuCustomFieldsValuesString_DAC,
                this.mnuCustomFieldsDACEntitiesBar1,
                this.mnuCustomFieldsDACEntitiesUtil});
			this.mnuCustomFieldsDACentities.Text = "DAC Entities";
			// 
			// mnuCustomFieldsValuesBool_DAC
			// 
			this.mnuCustomFieldsValuesBool_DAC.Index = 0;
			this.mnuCustomFieldsValuesBool_DAC.Text = "CustomFieldsValuesBool";
			this.mnuCustomFieldsValuesBool_DAC.Click += new System.EventHandler(this.mnuCustomFieldsValuesBool_DAC_Click);
			// 
			// mnuCustomFieldsValuesDateTime_DAC
			// 
			this.mnuCustomFieldsValuesDateTime_DAC.Index = 1;
			this.mnuCustomFieldsValuesDateTime_DAC.Text = "CustomFieldsValuesDateTime";
			this.mnuCustomFieldsValuesDateTime_DAC.Click += new System.EventHandler(this.mnuCustomFieldsValuesDateTime_DAC_Click);
			// 
			// mnuCustomFieldsValuesDecimal_DAC
			// 
			this.mnuCustomFieldsValuesDecimal_DAC.Index = 2;
			this.mnuCustomFieldsValuesDecimal_DAC.Text = "CustomFieldsValuesDecimal";
			this.mnuCustomFieldsValuesDecimal_DAC.Click += new System.EventHandler(this.mnuCustomFieldsValuesDecimal_DAC_Click);
			// 
			// mnuCustomFieldsValuesInteger_DAC
			// 
			this.mnuCustomFieldsValuesInteger_DAC.Index = 3;
			this.mnuCustomFieldsValuesInteger_DAC.Text = "CustomFieldsValuesInteger";
			this.mnuCustomFieldsValuesInteger_DAC.Click += new System.EventHandler(this.mnuCustomFieldsValuesInteger_DAC_Click);
			// 
			// mnuCustomFieldsValuesString_DAC
			// 
			this.mnuCustomFieldsValuesString_DAC.Index = 4;
			this.mnuCustomFieldsValuesString_DAC.Text = "CustomFieldsValuesString";
			this.mnuCustomFieldsValuesString_DAC.Click += new System.EventHandler(this.mnuCustomFieldsValuesString_DAC_Click);
			// 
			// mnuCustomFieldsDACEntitiesBar1
			// 
			this.mnuCustomFieldsDACEntitiesBar1.Index = 5;
			this.mnuCustomFieldsDACEntitiesBar1.Text = "-";
			// 
			// mnuCustomFieldsDACEntitiesUtil
			// 
			this.mnuCustomFieldsDACEntitiesUtil.Index = 6;
			this.mnuCustomFieldsDACEntitiesUtil.Text = "Util";
			this.mnuCustomFieldsDACEntitiesUtil.Click += new System.EventHandler(this.mnuCustomFieldsDACEntitiesUtil_Click);
			// 
			// mnuCustomFieldsManagement
			// 
			this.mnuCustomFieldsManagement.Index = 2;
			this.mnuCustomFieldsManagement.Text = "Management...";
			this.mnuCustomFieldsManagement.Click += new System.EventHandler(this.mnuCustomFieldsManagement_Click);
			// 
			// mnuCustomFieldsGenerateView
			// 
			this.mnuCustomFieldsGenerateView.Index = 3;
			this.mnuCustomFieldsGenerateView.Text = "Generate view";
			this.mnuCustomFieldsGenerateView.Click += new System.EventHandler(this.mnuCustomFieldsGenerateView_Click);
			// 
			// mnuCustomFieldsGenerateRead_sp
			// 
			this.mnuCustomFieldsGenerateRead_sp.Index = 4;
			this.mnuCustomFieldsGenerateRead_sp.Text = "Generate read sp";
			this.mnuCustomFieldsGenerateRead_sp.Click += new System.EventHandler(this.mnuCustomFieldsGenerateRead_sp_Click);
			// 
			// mnuCustomFieldsGenerateClass
			// 
			this.mnuCustomFieldsGenerateClass.Index = 5;
			this.mnuCustomFieldsGenerateClass.Text = "Generate class";
			this.mnuCustomFieldsGenerateClass.Click += new System.EventHandler(this.mnuCustomFieldsGenerateClass_Click);
			// 
			// mnuTools
			// 
			this.mnuTools.Index = 8;
			this.mnuTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                this.mnuToolsClearErrors,
                this.mnuToolsApplyColorCoding,
                this.mnuToolsFont,
                this.mnuToolsClearText,
                this.mnuToolsDACExample,
                this.mnuToolsGetXML,
                this.mnuToolsSep1,
                this.mnuToolsNewConnection,
                this.mnuToolsConnectionStrings});
			this.mnuTools.Text = "Tools";
			// 
			// mnuToolsClearErrors
			// 
			this.mnuToolsClearErrors.Index = 0;
			this.mnuToolsClearErrors.Text = "Clear errors";
			this.mnuToolsClearErrors.Click += new System.EventHandler(this.mnuToolsClearErrors_Click);
			// 
			// mnuToolsApplyColorCoding
			// 
			this.mnuToolsApplyColorCoding.Index = 1;
			this.mnuToolsApplyColorCoding.Text = "Apply color coding";
			this.mnuToolsApplyColorCoding.Click += new System.EventHandler(this.mnuToolsApplyColorCoding_Click);
			// 
			// mnuToolsFont
			// 
			this.mnuToolsFont.Index = 2;
			this.mnuToolsFont.Text = "Font...";
			this.mnuToolsFont.Click += new System.EventHandler(this.mnuToolsFont_Click);
			// 
			// mnuToolsClearText
			// 
			this.mnuToolsClearText.Index = 3;
			this.mnuToolsClearText.Text = "Clear text";
			this.mnuToolsClearText.Click += new System.EventHandler(this.mnuToolsClearText_Click);
			// 
			// mnuToolsDACExample
			// 
			this.mnuToolsDACExample.Index = 4;
			this.mnuToolsDACExample.Text = "DAC Example";
			this.mnuToolsDACExample.Click += new System.EventHandler(this.mnuToolsDACExample_Click);
			// 
			// mnuToolsSep1
			// 
			this.mnuToolsSep1.Index = 6;
			this.mnuToolsSep1.Text = "-";
			// 
			// mnuToolsNewConnection
			// 
			this.mnuToolsNewConnection.Index = 7;
			this.mnuToolsNewConnection.Text = "New Connection...";
			this.mnuToolsNewConnection.Click += new System.EventHandler(this.mnuToolsNewConnection_Click);
			// 
			// mnuToolsConnectionStrings
			// 
			this.mnuToolsConnectionStrings.Index = 8;
			this.mnuToolsConnectionStrings.Text = "Connection strings";
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 471);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                this.sbPanelCurrentFile,
                this.sbPanelAssembly});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(912, 22);
			this.statusBar1.TabIndex = 14;
			// 
			// sbPanelCurrentFile
			// 
			this.sbPanelCurrentFile.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbPanelCurrentFile.MinWidth = 100;
			// 
			// sbPanelAssembly
			// 
			this.sbPanelAssembly.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbPanelAssembly.MinWidth = 100;
			// 
			// cboOptAssemblies
			// 
			this.cboOptAssemblies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cboOptAssemblies.Location = new System.Drawing.Point(475, 4);
			this.cboOptAssemblies.Name = "cboOptAssemblies";
			this.cboOptAssemblies.Size = new System.Drawing.Size(357, 21);
			this.cboOptAssemblies.TabIndex = 15;
			this.cboOptAssemblies.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboOptAssemblies_KeyDown);
			this.cboOptAssemblies.TextChanged += new System.EventHandler(this.cboOptAssemblies_TextChanged);
			// 
			// btnOpAssembliesAdd
			// 
			this.btnOpAssembliesAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOpAssembliesAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOpAssembliesAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnOpAssembliesAdd.Image")));
			this.btnOpAssembliesAdd.Location = new System.Drawing.Point(856, 3);
			this.btnOpAssembliesAdd.Name = "btnOpAssembliesAdd";
			this.btnOpAssembliesAdd.Size = new System.Drawing.Size(24, 23);
			this.btnOpAssembliesAdd.TabIndex = 16;
			this.btnOpAssembliesAdd.Click += new System.EventHandler(this.btnOpAssembliesAdd_Click);
			// 
			// btnOptAssembliesDelete
			// 
			this.btnOptAssembliesDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOptAssembliesDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOptAssembliesDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnOptAssembliesDelete.Image")));
			this.btnOptAssembliesDelete.Location = new System.Drawing.Point(880, 3);
			this.btnOptAssembliesDelete.Name = "btnOptAssembliesDelete";
			this.btnOptAssembliesDelete.Size = new System.Drawing.Size(24, 23);
			this.btnOptAssembliesDelete.TabIndex = 17;
			this.btnOptAssembliesDelete.Click += new System.EventHandler(this.btnOptAssembliesDelete_Click);
			// 
			// btnOpStandardAssemblies
			// 
			this.btnOpStandardAssemblies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOpStandardAssemblies.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnOpStandardAssemblies.Image = ((System.Drawing.Image)(resources.GetObject("btnOpStandardAssemblies.Image")));
			this.btnOpStandardAssemblies.Location = new System.Drawing.Point(832, 3);
			this.btnOpStandardAssemblies.Name = "btnOpStandardAssemblies";
			this.btnOpStandardAssemblies.Size = new System.Drawing.Size(24, 23);
			this.btnOpStandardAssemblies.TabIndex = 18;
			this.btnOpStandardAssemblies.Click += new System.EventHandler(this.btnOpStandardAssemblies_Click);
			// 
			// mnuToolsGetXML
			// 
			this.mnuToolsGetXML.Index = 5;
			this.mnuToolsGetXML.Text = "Get XML";
			this.mnuToolsGetXML.Click += new System.EventHandler(this.mnuToolsGetXML_Click);
			// 
			// BForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(912, 493);
			this.Controls.Add(this.btnOpStandardAssemblies);
			this.Controls.Add(this.btnOptAssembliesDelete);
			this.Controls.Add(this.btnOpAssembliesAdd);
			this.Controls.Add(this.cboOptAssemblies);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.cboTables);
			this.Controls.Add(this.lblLanguage);
			this.Controls.Add(this.lblTable);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.cboLanguages);
			this.Menu = this.mainMenu;
			this.Name = "BForm";
			this.Text = "DACBuilder";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.BForm_Closing);
			this.Load += new System.EventHandler(this.BForm_Load);
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbPanelCurrentFile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbPanelAssembly)).EndInit();
			this.ResumeLayout(false);
		}
    }
}
