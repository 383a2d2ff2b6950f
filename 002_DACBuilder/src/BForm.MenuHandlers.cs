/*
 * Menu click handlers for the code generator form. Each generating handler picks an XSL template
 * under templatesPath and runs it through one of the form's generators. Except for the connection
 * string templates, it then color-codes txtCode and records in ObjectType what kind of content the
 * editor now holds. The generating handlers run only when CancelEditing returns true. Where the
 * output depends on the language combo, the combo's selected index is cast to LanguageType and
 * that name is spliced into the template file name. The Structure handlers instead reload dsTable
 * from a routine's parameters or refill the routine list. The custom fields table and procedure
 * handlers pass a fixed object name to shared script builders.
 */
namespace DACBuilder
{
	using System;
	using System.Windows.Forms;
	using System.Data;
	using System.IO;
	using System.Xml;
	using System.Xml.Xsl;
	using System.Xml.XPath;
	using System.CodeDom.Compiler;
	using System.CodeDom;

	using Microsoft.Win32;

	using DotNetScripting;
	using Framework.DACCreator;

	public partial class BForm : System.Windows.Forms.Form
	{

		#region DAC

		/// <summary>
		/// Produces PHP data access code from DataAccess_PHP.xsl but colors it with the C# rules,
		/// because BuildRegExpr receives the name of LanguageType.CSharp. ObjectType is assigned
		/// last, so if generation or coloring throws, the previous ObjectType stays in place.
		/// </summary>
		private void mnuMiscDACPHPDataAccess_Click(object sender, System.EventArgs e)
		{
			try
			{
				// CancelEditing acts as a gate: when it returns false nothing below runs, and the
				// editor text and ObjectType are left as they were.
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "DataAccess_PHP.xsl");
					BuildRegExpr(	LanguageType.CSharp.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.PHP_DAC;
				}
			}
			catch(Exception ex)
			{
				// When there is an inner exception, its message is shown first in its own box, and
				// the outer message always follows, so a wrapped failure produces two dialogs.
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		#endregion DAC


		#region SP



		/// <summary>
		/// Generates from sp_sql_create_table.xsl through GenerateSp rather than GenerateDAC, and
		/// marks the editor content as SQL.
		/// </summary>
		private void mnuSpSQLCreateTable_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateSp(templatesPath + "sp_sql_create_table.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Drives CommonGenerator directly instead of going through GenerateSp, because the table's
		/// metadata and its data fetched from the database must first be merged into one XML
		/// document that sp_sql_insert_rows.xsl then transforms.
		/// </summary>
		private void mnuSpSQLGenerateInsertRows_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					// Get Metadata Info
					XmlDocument doc = new XmlDocument();
					// dsTable.GetXml serializes the currently loaded metadata; the root element's
					// name attribute is then used as the table whose data is fetched.
					doc.LoadXml(this.dsTable.GetXml());

					string tableName = doc.DocumentElement.GetAttribute("name");

					// Get data from table
					Framework.DACCreator.DBHelper dbHelper = new DBHelper(ConnectionString, dbType);
					// The helper connects with the form's ConnectionString and dbType, so the data
					// comes from whichever database the form is currently pointed at.
					XmlDocument xmlTableData = dbHelper.GetTableDataXml(tableName);
					
					// Merge metadata info with data
					XmlNode nodeTableData = doc.ImportNode(xmlTableData.DocumentElement,true);
					// The fetched data becomes the last child of the metadata root, so the
					// template sees metadata and data under one element.
					doc.DocumentElement.AppendChild(nodeTableData);

					// Synthetize code
					CommonGenerator cg = new CommonGenerator(tableName, doc);
					
					//Apply sp_sql_insert_rows.xsl to metadata info				
					string xslTemplate = templatesPath + "sp_sql_insert_rows.xsl";
					// PrepareXslParameters fills xslParametersDoc for this template. When it
					// returns false nothing is generated, and the editor, CurrentFile and
					// ObjectType keep their previous state.
					if(this.PrepareXslParameters(xslTemplate))
					{
						// Generate transforms doc with the template and the prepared parameters.
						// The result is read back from cg.CommonCode and replaces the editor text
						// wholesale.
						cg.Generate(xslTemplate,this.xslParametersDoc);
						this.txtCode.Text = cg.CommonCode;
						
						// The new text was generated, not loaded, so CurrentFile is reset and the
						// editor no longer refers to any file.
						this.CurrentFile = string.Empty;

						// Append errors and warnings		
						if(CommonGenerator.ErrorMessages.Count>0)
						{
							// ErrorMessages is read on the CommonGenerator class, not on cg. Each
							// message string is wrapped in a DotNetScriptEngineError so AddError
							// can list it.
							DotNetScriptEngineError cError;
							foreach(string errMess in CommonGenerator.ErrorMessages)
							{
								cError = new DotNetScriptEngineError(errMess);
								AddError(cError);
							}
						}

						BuildRegExpr(LanguageType.SQL.ToString());
						ApplyColorCoding(this.txtCode.Text,this.reCoding);
						ObjectType =  ObjectTypes.SQL;
					}
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		#endregion SP		

		#region DAC

		/// <summary>
		/// The template name comes from the language combo: the selected index is cast to
		/// LanguageType and its name is inserted, so with LanguageType.CSharp selected the file is
		/// simpleDAC_CSharp_OleDb.xsl. This relies on the combo items being in the same order as
		/// the enum values. With no selection, index -1 has no enum name, so the text "-1" lands in
		/// the path.
		/// </summary>
		private void mnuDACSimpleDACOleDb_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "simpleDAC_" +
						((LanguageType)this.cboLanguages.SelectedIndex).ToString() + "_OleDb.xsl");

					// The same language name selects the coloring rules, and Language2ObjectType
					// maps the language to the ObjectType recorded for the result.
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same as the OleDb variant above, except that the template ends in _Odbc.xsl.
		/// </summary>
		private void mnuDACSimpleDACOdbc_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "simpleDAC_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+"_Odbc.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Coloring uses the name of ObjectTypes.XML rather than a LanguageType, so BuildRegExpr
		/// receives the string "XML", while the content itself is recorded as XSD.
		/// </summary>
		private void mnuDACGenerateSchema_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "dataset_schema.xsl");
					BuildRegExpr(	ObjectTypes.XML.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.XSD;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}


		#endregion DAC

		#region UI

		/// <summary>
		/// Runs WindowsForm_resx.xsl through GenerateSp, colors the result with the XML rules and
		/// records it as UI_RESX.
		/// </summary>
		private void mnuUIGenerateWindowsForm_resx_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateSp(templatesPath + "WindowsForm_resx.xsl");
					BuildRegExpr( ObjectTypes.XML.ToString() );
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.UI_RESX;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		#region UI WinForm

		/// <summary>
		/// The language name ends the file name here, for example simpleDAC_WinUI_CSharp.xsl, and
		/// GenerateSp runs the template. The same combo order rule applies as for the DAC handlers.
		/// </summary>
		private void mnuUISimpleDACMethods_win_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateSp(templatesPath + "simpleDAC_WinUI_" + ((LanguageType)this.cboLanguages.SelectedIndex).ToString() + ".xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}


		#endregion UI WinForm

		

		/// <summary>
		/// Delegates straight to Compile, with no CancelEditing check and no exception handler in
		/// this method.
		/// </summary>
		private void mnuUICompile_Click(object sender, System.EventArgs e)
		{
			Compile();
		}

		/// <summary>
		/// Delegates straight to CreateAssembly; like Compile, it is not guarded here.
		/// </summary>
		private void mnuUICreateAssembly_Click(object sender, System.EventArgs e)
		{
			CreateAssembly();
		}



		#endregion UI


		#region SP



		/// <summary>
		/// Generates from sp_sql_search.xsl through GenerateSp; the result is colored and typed as
		/// SQL.
		/// </summary>
		private void mnuSpSearch_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateSp(templatesPath + "sp_sql_search.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}



		#endregion SP

		#region Structure

		/// <summary>
		/// Loads the parameters of the routine selected in cboTables into dsTable and binds them to
		/// dgColumns, replacing any metadata held there before. It does not call CancelEditing, and
		/// it does nothing when no item is selected.
		/// </summary>
		private void mnuStructureGetRoutine_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Get data from table
				if(this.cboTables.SelectedIndex >= 0)
				{
					DBHelper dbHelper = new DBHelper(ConnectionString, dbType);
					// SelectedValue is converted to text and used as the routine name.
					XmlDocument xmlTableData = dbHelper.GetRoutineParameters(this.cboTables.SelectedValue.ToString());
					
					// The returned XmlDocument is read back through its OuterXml so that
					// DataSet.ReadXml can infer tables from it. dsTable is replaced before
					// reading, so a failure in ReadXml or later leaves the form holding the new,
					// possibly incomplete, DataSet.
					StringReader sr = new StringReader(xmlTableData.OuterXml);
					this.dsTable = new DataSet();
					this.dsTable.ReadXml(sr);
					sr.Close();

					// Rows cannot be added or deleted through the default views of the first two
					// inferred tables. The XML must therefore yield at least two tables, or
					// indexing Tables[1] throws. Only the first table is bound to the grid.
					this.dsTable.Tables[0].DefaultView.AllowNew = false;
					this.dsTable.Tables[0].DefaultView.AllowDelete = false;

					this.dsTable.Tables[1].DefaultView.AllowNew = false;
					this.dsTable.Tables[1].DefaultView.AllowDelete = false;

					this.dgColumns.DataSource = this.dsTable.Tables[0].DefaultView;
				}
			}
			catch(Exception ex)
			{
				// Unlike the other handlers, every exception in the InnerException chain gets its
				// own message box, outermost first.
				for(Exception ex1 = ex;ex1!=null; ex1 = ex1.InnerException)
				{
					MessageBox.Show(ex1.Message);
				}
			}
		}

		/// <summary>
		/// Only refills the routine list; dsTable and the editor text are not touched here.
		/// </summary>
		private void mnuStructureRefreshRoutinesList_Click(object sender, System.EventArgs e)
		{
			FillComboRoutines();
		}

		private void mnuStructureStoredProcedures_Click(object sender, System.EventArgs e)
		{
			// Checked is flipped before FillComboRoutines runs, so anything the refill reads from
			// this menu item already has the new value.
			mnuStructureStoredProcedures.Checked = !mnuStructureStoredProcedures.Checked;
			FillComboRoutines();
		}

		private void mnuStructureFunctions_Click(object sender, System.EventArgs e)
		{
			// Same toggle-then-refill order as the stored procedures item.
			mnuStructureFunctions.Checked = !mnuStructureFunctions.Checked;
			FillComboRoutines();
		}
		#endregion Structure

		#region ToolsOld

		/// <summary>
		/// The template depends on the language combo, for example execRoutine_CSharp_SQL.xsl when
		/// LanguageType.CSharp is selected.
		/// </summary>
		private void mnuDACExecRoutine_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "execRoutine_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+"_SQL.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		#endregion ToolsOld

		#region Misc


		/// <summary>
		/// Uses a fixed template whatever the language combo shows; the result is colored with the
		/// Visual Basic rules and recorded as VB60_DAC.
		/// </summary>
		private void mnuMiscDACVB60DAC_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "simpleDAC_VB60_SQL.xsl");
					BuildRegExpr(	LanguageType.VisualBasic.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.VB60_DAC;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Also colored with the Visual Basic rules, but recorded as VBScript_DAC.
		/// </summary>
		private void mnuMiscDACVBScriptDAC_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "simpleDAC_VBScript_SQL.xsl");
					BuildRegExpr(	LanguageType.VisualBasic.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.VBScript_DAC;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Can serve any menu item wired to it: the clicked item's caption, taken from sender,
		/// names the template under connection_strings, so an item captioned X loads
		/// connection_strings\X.xsl. No coloring is applied, and ObjectType becomes None.
		/// </summary>
		private void mnuToolsConnectionStringsItems_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					// A sender that is not a MenuItem makes this cast throw, and the catch below
					// reports it.
					System.Windows.Forms.MenuItem selectedItem = (System.Windows.Forms.MenuItem) sender;
					this.GenerateDAC(templatesPath + "connection_strings\\"+selectedItem.Text+".xsl");
					ObjectType =  ObjectTypes.None;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}
		#endregion Misc

		#region Custom Fields Controller

		/// <summary>
		/// Opens the custom fields dialog only when a table is selected and dbType is SqlServer;
		/// otherwise the click does nothing and shows no message.
		/// </summary>
		private void mnuCustomFieldsManagement_Click(object sender, System.EventArgs e)
		{
			if(this.cboTables.SelectedIndex>-1 && dbType == DBTypes.SqlServer)
			{
				frmCustomFieldsManagement customFieldManagementForm = new frmCustomFieldsManagement(this.cboTables.SelectedValue.ToString(),this.ConnectionString);
				customFieldManagementForm.ShowDialog();
				// A form shown with ShowDialog is not disposed when it closes, so it is disposed
				// here after the dialog returns.
				customFieldManagementForm.Dispose();
			}
		}

		#endregion Custom Fields Controller

		#region Custom Fields Table & SP


		/// <summary>
		/// Each _tbl and _sp handler in this region passes a fixed object name to
		/// CustomFieldsTableScript or CustomFieldsSPScript. The name is the only thing that differs
		/// between them, and none of them catch exceptions themselves.
		/// </summary>
		private void mnuCustomFieldsTable_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsTable");
		}

		private void mnuCustomFieldsTable_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsTable");
		}

		private void mnuCustomFieldsTableColumn_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsTableColumn");
		}

		private void mnuCustomFieldsTableColumn_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsTableColumn");
		}

		private void mnuCustomFieldsType_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsType");
		}

		private void mnuCustomFieldsType_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsType");
		}

		private void mnuCustomFieldsSecurity_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsSecurity");
		}

		private void mnuCustomFieldsSecurity_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsSecurity");
		}

		private void mnuCustomFieldsPropertyList_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsPropertyList");
		}

		private void mnuCustomFieldsPropertyList_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsPropertyList");
		}

		private void mnuCustomFieldsProperty_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsProperty");
		}

		private void mnuCustomFieldsProperty_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsProperty");
		}

		private void mnuCustomFieldsValueList_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsValueList");		
		}

		private void mnuCustomFieldsValueList_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsValueList");		
		}

		private void mnuCustomFieldsValuesBool_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsValuesBool");		
		}

		private void mnuCustomFieldsValuesBool_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsValuesBool");
		}

		private void mnuCustomFieldsValuesDateTime_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsValuesDateTime");		
		}

		private void mnuCustomFieldsValuesDateTime_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsValuesDateTime");	
		}

		private void mnuCustomFieldsValuesDecimal_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsValuesDecimal");		
		}

		private void mnuCustomFieldsValuesDecimal_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsValuesDecimal");	
		}

		private void mnuCustomFieldsValuesInteger_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsValuesInteger");		
		}

		private void mnuCustomFieldsValuesInteger_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsValuesInteger");	
		}

		private void mnuCustomFieldsValuesString_tbl_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsTableScript("CustomFieldsValuesString");		
		}

		private void mnuCustomFieldsValuesString_sp_Click(object sender, System.EventArgs e)
		{
			this.CustomFieldsSPScript("CustomFieldsValuesString");	
		}

		/// <summary>
		/// Uses GenerateCustomFieldsObject rather than GenerateDAC for vwCustomFields.xsl in the
		/// CustomFields folder.
		/// </summary>
		private void mnuCustomFieldsGenerateView_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateCustomFieldsObject(templatesPath + "CustomFields\\vwCustomFields.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Runs a CustomFields template through GenerateDAC; the result is always colored and typed
		/// as SQL, whatever language is selected.
		/// </summary>
		private void mnuCustomFieldsGetPropertyListValues_fn_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "CustomFields\\GetPropertyListValues_fn.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Same SQL treatment as the property list function, using GetTableCustomFieldsXML_sp.xsl.
		/// </summary>
		private void mnuCustomFieldsGetTableCustomFieldsXML_sp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "CustomFields\\GetTableCustomFieldsXML_sp.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}


		#endregion  Custom Fields Table

		#region Sp & Function 

		/// <summary>
		/// Uses a template from the templates root through GenerateDAC; the language combo plays no
		/// part.
		/// </summary>
		private void mnuSpfnGetExtendedProperty_fn_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "fnGetExtendedProperty_fn.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuSpGetTableColumnsXML_sp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "GetTableColumnsXML_sp.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuSpGetRoutineParametersXML_sp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "GetRoutineParametersXML_sp.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}


		#endregion Sp & Function 

		#region DAC with container and component

		/// <summary>
		/// Container and component templates are built from a prefix, the language name and a
		/// provider suffix. For example, LanguageType.CSharp with OleDb gives
		/// DataAccessContainer_CSharp_OleDb.xsl. These handlers share the combo order rule of the
		/// simple DAC handlers.
		/// </summary>
		private void mnuDACDataAccessContainer_SQL_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "DataAccessContainer_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+"_SQL.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuDACDataAccessContainer_OleDb_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "DataAccessContainer_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+"_OleDb.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuDACDataAccessContainer_Odbc_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "DataAccessContainer_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+"_Odbc.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Component counterpart of the container handlers above, using the DataAccessComponent_
		/// prefix with the same language and provider naming.
		/// </summary>
		private void mnuDACDataAccessComponent_SQL_Click(object sender, System.EventArgs e)
		{
			
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "DataAccessComponent_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+"_SQL.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuDACDataAccessComponent_OleDb_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "DataAccessComponent_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+"_OleDb.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		private void mnuDataAccessComponent_Odbc_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "DataAccessComponent_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+"_Odbc.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}
		#endregion DAC with container and component

		#region Key Tables

		/// <summary>
		/// Uses KeyTables_tbl.xsl through GenerateDAC; the result is colored and typed as SQL.
		/// </summary>
		private void mnuSpKeyTables_tbl_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "KeyTables_tbl.xsl");
					BuildRegExpr(	LanguageType.SQL.ToString()	);
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		#endregion  KeyTables


		#region General SP

		private void mnuSpGET_NEXT_ID_sp_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "GET_NEXT_ID_sp.xsl");
					// The literal "SQL" is the same string LanguageType.SQL.ToString() yields in
					// the other handlers, so coloring matches them.
					BuildRegExpr("SQL");
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  ObjectTypes.SQL;
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		#endregion  General SP


		#region Custom Fields DACs

		/// <summary>
		/// Custom field value DACs take their template from the CustomFields folder with the
		/// language name appended, for example CustomFieldsValuesBool_CSharp.xsl.
		/// </summary>
		private void mnuCustomFieldsValuesBool_DAC_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "CustomFields\\CustomFieldsValuesBool_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+".xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// DateTime counterpart of the Bool handler, with the same naming rule and the same
		/// reliance on the combo order.
		/// </summary>
		private void mnuCustomFieldsValuesDateTime_DAC_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(CancelEditing())
				{
					this.GenerateDAC(templatesPath + "CustomFields\\CustomFieldsValuesDateTime_"+((LanguageType)this.cboLanguages.SelectedIndex).ToString()+".xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(this.txtCode.Text,this.reCoding);
					ObjectType =  Language2ObjectType((LanguageType)this.cboLanguages.SelectedIndex);
				}
			}
			catch(Exception ex)
			{
				if ( ex.InnerException != null )
					MessageBox.Show(ex.InnerException.Message);
				MessageBox.Show(ex.Message);
			}
		}

		#endregion

	}
}
