/*
 * Provides the program entry point and the shared state of the main code-generation window, which
 * other parts of this partial class act on. Main passes the command-line arguments to the
 * constructor and runs the form until it closes. The constructor works in a fixed order: designer
 * controls first, then arguments, working objects, a disabled one-second color-coding timer, the
 * XSL template folder, the color-coding regular expression for C#, the editor font from stored
 * settings and the database type from configuration. Dispose releases the designer's component
 * container before handing off to the base form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml;
using System.Xml.Xsl;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Resources;

using Microsoft.Win32;

using Framework.DACCreator;
using DotNetScripting;
using DataGridCustomColumns;

namespace DACBuilder
{
	public partial class BForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read from the application settings when the form instance is created, before the
		/// constructor body runs; a missing key leaves this null.
		/// </summary>
		private string ConnectionString=ConfigurationSettings.AppSettings["ConnectionString"];
		/// <summary>
		/// Set in the constructor to the Templates folder under the executable's directory, ending
		/// with a backslash so a template file name can be appended directly.
		/// </summary>
		private string templatesPath;			// The base path for XSL templates
		private System.Windows.Forms.ComboBox cboLanguages;
		private System.Windows.Forms.Timer timColorCoding;

		/// <summary>
		/// Stays null until the constructor stores the arguments passed by Main.
		/// </summary>
		private string[] args=null;
		private System.Data.DataTable dtTables;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label lblTable;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.ComboBox cboTables;
		private System.Windows.Forms.RichTextBox txtCode;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem mnuStructure;

		private System.Windows.Forms.MenuItem mnuDAC;
		private System.Windows.Forms.MenuItem mnuDACCompile;
		private System.Windows.Forms.MenuItem mnuDACCreateAssembly;
		private System.Windows.Forms.MenuItem mnuSp;
		private System.Windows.Forms.MenuItem mnuSpGenerate;
		private System.Windows.Forms.MenuItem mnuSpParse;
		private System.Windows.Forms.MenuItem mnuSpExecute;
		private System.Windows.Forms.MenuItem mnuDACBar1;

		private System.Windows.Forms.MenuItem mnuSpBar1;

		private System.Windows.Forms.StatusBarPanel sbPanelAssembly;
		private System.Windows.Forms.StatusBarPanel sbPanelCurrentFile;
		private System.Data.DataSet dsTable;
		/// <summary>
		/// An empty string stands for no file opened or saved yet.
		/// </summary>
		private string CurrentFile="";						// Current opened file
		private string CurrentAssembly="";
		private bool bIsDirty=false;							// Current file is dirty and needs to be saved
		private System.Windows.Forms.ComboBox cboOptAssemblies;
		private System.Windows.Forms.Button btnOpAssembliesAdd;
		private System.Windows.Forms.Button btnOptAssembliesDelete;
		private System.Windows.Forms.MenuItem mnuStructureRefresh;

		/// <summary>
		/// Created empty in the constructor, so it is never null once the form exists.
		/// </summary>
		private ArrayList optionalAssemblies=null;
		private System.Windows.Forms.ListView lvOperationsState;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.DataGrid dgColumns;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// Created in the constructor but not placed on the form by any code here, so it works as
		/// an off-screen rich text box.
		/// </summary>
		private System.Windows.Forms.RichTextBox auxRTF;
		private System.Text.RegularExpressions.Regex reCoding;
		private System.Windows.Forms.MenuItem mnuSpOracleProcedures;
		private System.Windows.Forms.MenuItem mnuDACGenerateResources;
		private System.Windows.Forms.MenuItem mnuUI;
		private System.Windows.Forms.MenuItem mnuUIGenerateWebForm;
		private System.Windows.Forms.MenuItem mnuUISep1;
		private System.Windows.Forms.ContextMenu txtCodeMenu;
		private System.Windows.Forms.MenuItem mnuItem_txtCodeMenu_Cut;
		private System.Windows.Forms.MenuItem mnuItem_txtCodeMenu_Copy;
		private System.Windows.Forms.MenuItem mnuItem_txtCodeMenu_Paste;
		private System.Windows.Forms.MenuItem mnuItem_txtCodeMenu_Bar1;
		private System.Windows.Forms.MenuItem mnuItem_txtCodeMenu_SelectAll;
		/// <summary>
		/// Starts as the default Color value, the same as Color.Empty, with all ARGB components
		/// zero.
		/// </summary>
		private System.Drawing.Color color=new System.Drawing.Color();
		private System.Windows.Forms.MenuItem mnuSpOtherSqlTemplates;
		private System.Windows.Forms.MenuItem mnuDACSimpleDAC;
		private System.Windows.Forms.MenuItem mnuSpSelectByPK;
		private System.Windows.Forms.MenuItem mnuToolsClearErrors;
		private System.Windows.Forms.MenuItem mnuTools;
		private System.Windows.Forms.MenuItem mnuToolsApplyColorCoding;
		private System.Windows.Forms.MenuItem mnuToolsFont;
		private System.Xml.XmlDocument xslParametersDoc;

		// Keys used to get/set user's settings
		private string regKeyName="SOFTWARE\\DACBuilder";
		/// <summary>
		/// These value names and the defaults passed with them in the constructor go together:
		/// Arial for the family, 10 for the size and FontStyle.Regular for the style.
		/// </summary>
		private string keyFontFamily="keyFontFamily";
		private string keyFontSize="keyFontSize";
		private System.Windows.Forms.MenuItem mnuStructureTables;
		private System.Windows.Forms.MenuItem mnuStructureViews;
		private string keyFontStyle="keyFontStyle";
		private System.Windows.Forms.Button btnOpStandardAssemblies;
		private System.Windows.Forms.ContextMenu standardAssembliesMenu;
		private System.Windows.Forms.MenuItem mnuSpBar2;
		private System.Windows.Forms.MenuItem mnuToolsSep1;
		private System.Windows.Forms.MenuItem mnuToolsNewConnection;
		private System.Windows.Forms.MenuItem mnuUIGenerateWebUserControl;
		private System.Windows.Forms.MenuItem mnuUIGenerateHTML;
		private System.Windows.Forms.MenuItem mnuUISimpleDAC;
		private System.Windows.Forms.MenuItem mnuEdit;
		private System.Windows.Forms.MenuItem mnuEditFind;
		/// <summary>
		/// Starts as None until a table, view or routine is chosen elsewhere.
		/// </summary>
		private ObjectTypes ObjectType=ObjectTypes.None;
		private System.Windows.Forms.MenuItem mnuEditFindNext;
		private System.Windows.Forms.MenuItem mnuEditUndo;
		private System.Windows.Forms.MenuItem mnuEditBar1;
		private System.Windows.Forms.MenuItem mnuEditCopy;
		private System.Windows.Forms.MenuItem mnuEditBar2;
		private System.Windows.Forms.MenuItem mnuEditCut;
		private System.Windows.Forms.MenuItem mnuEditPaste;
		private System.Windows.Forms.MenuItem mnuEditRedo;
		private System.Windows.Forms.MenuItem mnuEditBar3;
		private System.Windows.Forms.MenuItem mnuEditSelectAll;
		private SearchTextParams searchParams;
		private System.Windows.Forms.MenuItem mnuMiscDAC;
		private System.Windows.Forms.MenuItem mnuMiscDACPHPDAC;
		private System.Windows.Forms.MenuItem mnuMiscDACPHPDataAccess;
		/// <summary>Flag to detect the first time app starts</summary>
		private bool bAtStart;
		private System.Windows.Forms.MenuItem mnuSpSQLCreateTable;
		private System.Windows.Forms.MenuItem mnuSpSQLGenerateInsertRows;
		private System.Windows.Forms.MenuItem mnuDACSimpleDACOleDb;
		private System.Windows.Forms.MenuItem mnuDACSimpleDACOdbc;
		private System.Windows.Forms.MenuItem mnuDACGenerateSchema;
		private System.Windows.Forms.MenuItem mnuUIGenerateWindowsForm_resx;
		private System.Windows.Forms.MenuItem mnuUISimpleDACMethods_win;
		private System.Windows.Forms.MenuItem mnuSpSearch;
		private System.Windows.Forms.MenuItem mnuStructureBar1;
		private System.Windows.Forms.MenuItem mnuStructureBar2;
		private System.Windows.Forms.MenuItem mnuStructureRefreshRoutinesList;
		private System.Windows.Forms.MenuItem mnuStructureBar3;
		private System.Windows.Forms.MenuItem mnuStructureStoredProcedures;
		private System.Windows.Forms.MenuItem mnuStructureFunctions;
		private System.Windows.Forms.MenuItem mnuStructureGetTable;
		private System.Windows.Forms.MenuItem mnuStructureGetRoutine;
		private System.Windows.Forms.MenuItem mnuStructureCreateTableFromString;
		private System.Windows.Forms.MenuItem mnuUICompile;
		private System.Windows.Forms.MenuItem mnuUICreateAssembly;
		private System.Windows.Forms.MenuItem mnuDACExecRoutine;
		private System.Windows.Forms.MenuItem mnuMiscDACVB60DAC;
		private System.Windows.Forms.MenuItem mnuMiscDACVBScriptDAC;
		private System.Windows.Forms.MenuItem mnuToolsConnectionStrings;
		private System.Windows.Forms.MenuItem mnuCustomFields;
		private System.Windows.Forms.MenuItem mnuCustomFieldsDBEntities;
		private System.Windows.Forms.MenuItem mnuCustomFieldsTable_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsTable_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsManagement;
		private System.Windows.Forms.MenuItem mnuCustomFieldsTableColumn_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsTableColumn_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsType_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsType_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsSecurity_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsSecurity_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsPropertyList_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsPropertyList_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsProperty_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsProperty_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValueList_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValueList_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesBool_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesBool_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesDateTime_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesDateTime_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesDecimal_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesDecimal_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesInteger_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesInteger_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesString_tbl;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesString_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsGenerateView;
		private System.Windows.Forms.MenuItem mnuCustomFieldsBar1;
		private System.Windows.Forms.MenuItem mnuCustomFieldsGetPropertyListValues_fn;
		private System.Windows.Forms.MenuItem mnuCustomFieldsGetTableCustomFieldsXML_sp;
		private System.Windows.Forms.MenuItem mnuSpfnGetExtendedProperty_fn;
		private System.Windows.Forms.MenuItem mnuSpGetTableColumnsXML_sp;
		private System.Windows.Forms.MenuItem mnuSpGetRoutineParametersXML_sp;
		private System.Windows.Forms.MenuItem mnuDACBar3;
		private System.Windows.Forms.MenuItem mnuDACDataAccessContainer_SQL;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem mnuDACDataAccessComponent_SQL;
		private System.Windows.Forms.MenuItem mnuDACDataAccessContainer_Odbc;
		private System.Windows.Forms.MenuItem mnuDACDataAccessContainer_OleDb;
		private System.Windows.Forms.MenuItem mnuDACDataAccessComponent_OleDb;
		private System.Windows.Forms.MenuItem mnuDataAccessComponent_Odbc;
		private System.Windows.Forms.MenuItem mnuSpKeyTables_tbl;
		private System.Windows.Forms.MenuItem mnuSpGET_NEXT_ID_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsDACentities;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesBool_DAC;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesDateTime_DAC;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesDecimal_DAC;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesInteger_DAC;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValuesString_DAC;
		private System.Windows.Forms.MenuItem mnuCustomFieldsGenerateClass;
		private System.Windows.Forms.MenuItem mnuCustomFieldsValues_DELETE_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsGenerateRead_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsDBEntitiesBar2;
		private System.Windows.Forms.MenuItem mnuCustomFieldsDBEntitiesAll;
		private System.Windows.Forms.MenuItem mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsGetPrimaryKeyColumnName_sp;
		private System.Windows.Forms.MenuItem mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp;
		private System.Windows.Forms.MenuItem mnuToolsClearText;
		private System.Windows.Forms.MenuItem mnuMiscDACJScriptDAC;
		private System.Windows.Forms.MenuItem mnuCustomFieldsDACEntitiesBar1;
		private System.Windows.Forms.MenuItem mnuCustomFieldsDACEntitiesUtil;
		private System.Windows.Forms.MenuItem mnuToolsDACExample;
		private System.Windows.Forms.MenuItem mnuCustomFieldsCustomFieldsType_insert;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileOpen;
		private System.Windows.Forms.MenuItem mnuFileSave;
		private System.Windows.Forms.MenuItem mnuFileSaveAs;
		private System.Windows.Forms.MenuItem mnuFileBar1;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuToolsGetXML;
		/// <summary>
		/// Set only in the constructor from the DBType application setting, falling back to
		/// SqlServer.
		/// </summary>
		private DBTypes dbType;

		/// <summary>
		/// Designer container; Dispose releases it only when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Windows Forms needs a single-threaded apartment for the clipboard, drag and drop and
		/// common dialogs, which the Edit and File menus rely on.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Blocks until the main form closes, so the process ends when the form does.
			Application.Run(new BForm(args));
		}
		
		/// <summary>
		/// Sets up all shared state before the form is shown, so handlers that run later can rely
		/// on these fields.
		/// </summary>
		public BForm(string[] args)
		{
			string fontFamily;
            float fFontSize;
			FontStyle fontStyle;
			

			// Runs first so the designer-created controls exist before the constructor sets the
			// font on txtCode.
			InitializeComponent();		// Required designer code here

			this.args=args;				// Save command line arguments
			
			
			// Starts with no tables; it is filled by code outside this constructor.
			dsTable = new DataSet();	// Define the dtataset for automation language
			
			optionalAssemblies=new ArrayList();

            auxRTF = new RichTextBox();

            // Timer here is System.Windows.Forms.Timer, because only that namespace supplies a
            // Timer among the imports, so Tick runs on the UI thread and can touch txtCode
            // directly.
            timColorCoding = new Timer();
            // 1000 ms between ticks; the timer starts disabled, so no color coding runs until
            // other code sets Enabled to true.
            timColorCoding.Interval = 1000;
            timColorCoding.Tick += new EventHandler(timColorCoding_Tick);
            timColorCoding.Enabled = false;

			// String where XSLT templates are located
			templatesPath = Application.StartupPath + "\\Templates\\";

			// Build the regular expression to do the color coding
			BuildRegExpr(LanguageType.CSharp.ToString());
			
			// ReadKey takes a value name and a default; ToString turns whatever it returns into
			// the font family name.
			fontFamily=ReadKey(keyFontFamily,"Arial").ToString();
			// The size goes through ToString and float.Parse, so a stored string and a stored
			// number both work; with nothing stored the default 10 becomes "10" and then 10f.
			fFontSize=float.Parse(ReadKey(keyFontSize,10).ToString());
			// The boxed value is unboxed as int and cast back to FontStyle; unboxing an enum to
			// its underlying int type is allowed, so the boxed default FontStyle.Regular also
			// comes back as Regular.
			fontStyle=(FontStyle)(int)(ReadKey(keyFontStyle,FontStyle.Regular));

			// Replaces the designer's font on the editor with the stored or default family, size
			// and style.
			this.txtCode.Font=new System.Drawing.Font(fontFamily, fFontSize, fontStyle);
			
			// DB Type config
			try
			{
				// Enum.Parse is case-sensitive here, so the setting must match a DBTypes member
				// name exactly.
				dbType=(DBTypes)System.Enum.Parse(typeof(DBTypes),ConfigurationSettings.AppSettings["DBType"]);
			}
			catch
			{
				// A missing setting makes Enum.Parse throw ArgumentNullException, and an unknown
				// name makes it throw ArgumentException; both reach this fallback, so the form
				// always opens with SQL Server as the database type.
				dbType=DBTypes.SqlServer;
			}

			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// True when called through Dispose() and false when called from a finalizer; only in
			// the first case are other managed objects released.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Always called, whatever the value of disposing, so the base Form releases its own
			// window handle and controls.
			base.Dispose( disposing );
		}
	}
}
