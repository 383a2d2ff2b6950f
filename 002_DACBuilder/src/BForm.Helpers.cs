/*
 * Helpers for the main form that move data between a database, XSL templates, the code editor and
 * the operations list view. Table or routine names go into cboTables, and a chosen table's
 * structure is read into dsTable; GenerateDAC, GenerateSp and GenerateCustomFieldsObject pass
 * table XML and the user's XSL parameters through CommonGenerator into txtCode. Compile and
 * CreateAssembly wrap the editor text in a dnml document for DotNetScriptEngine, while ParseSQL
 * and ExecuteSQL send it to SQL Server in GO-separated batches. Results and errors from every path
 * end up as rows added by AddError. GetStructure must fill dsTable before the generators run, and
 * BuildRegExpr must set reCoding and color before ApplyColorCoding uses them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

using DotNetScripting;
using Framework.DACCreator;

namespace DACBuilder
{
	public partial class BForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills the table combo from the current connection, then the language combo, and builds
		/// the tooltip, assemblies and menu state before the connection-strings menu.
		/// </summary>
		private void BForm_Load(object sender, System.EventArgs e)
		{
			InitializeTextCode();
			FillComboTables();
			// Enum.GetNames returns names ordered by underlying value, and GenerateDAC casts
			// SelectedIndex back to LanguageType, so combo index and enum value agree only while
			// the values run 0, 1, 2 and so on.
			string[] types = Enum.GetNames(typeof(LanguageType));
			for (int index = 0; index < types.Length; index++)
			{
				cboLanguages.Items.Add(types[index]);
			}
			// Selecting the first entry ensures dnmlCode and GenerateDAC always have a valid
			// index; with -1, Items[-1] would throw.
			cboLanguages.SelectedIndex = 0;
            // The delays are in milliseconds: a tip appears after 1 s, stays for 5 s, and takes
            // 0.5 s to reappear when moving between controls.
            toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;
			this.SetOperationsListToolTip();
            this.LoadStandardAssemblies();
            this.SetControls();
			CreateConnectionStringsMenu();
		}

        /// <summary>
        /// The routine menus (get routine, refresh list, functions, stored procedures) are enabled
        /// together only for SQL Server; for any other dbType all four are disabled.
        /// </summary>
        private void SetControls()
        {
            this.mnuStructureGetRoutine.Enabled = this.mnuStructureRefreshRoutinesList.Enabled = this.mnuStructureFunctions.Enabled = this.mnuStructureStoredProcedures.Enabled = (this.dbType == DBTypes.Mssql); 
        }
		
		/// <summary>
		/// Resets the find state to an empty search over the whole text; an end of -1 is the value
		/// RichTextBox.Find accepts for searching to the end.
		/// </summary>
		private void InitializeTextCode()
		{
			this.txtCode.AutoWordSelection = true;
			this.txtCode.ShowSelectionMargin = true;
			this.searchParams.FindWhat = String.Empty;
			this.searchParams.SearchStart = 0;
			this.searchParams.SearchEnd = -1;
			this.searchParams.FindOptions = RichTextBoxFinds.None;
		}

		/// <summary>
		/// Turns dsTable back into XML and runs the given template over it in the selected
		/// language; the root element's name attribute gives the object name, and it is empty if
		/// the attribute is missing.
		/// </summary>
		private void GenerateDAC(string rmdbsTemplate)
		{
			XmlDocument docTable = new XmlDocument();
			// dsTable must already have been filled by GetStructure.
			docTable.LoadXml(dsTable.GetXml());
			string name = docTable.DocumentElement.GetAttribute("name");
			CommonGenerator gen = new CommonGenerator(name, docTable, (LanguageType)cboLanguages.SelectedIndex);
			// Besides asking for parameter values, this loads the template into xslParametersDoc,
			// which Generate receives next to the template path; if the dialog is cancelled,
			// nothing is generated.
			if (this.PrepareXslParameters(rmdbsTemplate))
			{		
				gen.Generate(rmdbsTemplate, xslParametersDoc);
				txtCode.Text = gen.CommonCode;
				// The generated text belongs to no file yet, so the current file name is cleared.
				this.CurrentFile = string.Empty;
				// CommonGenerator.ErrorMessages is static; each message becomes a row with the
				// default line and column of a message-only error.
				if (CommonGenerator.ErrorMessages.Count > 0)
				{
					foreach (string message in CommonGenerator.ErrorMessages)
					{
						DotNetScriptEngineError err = new DotNetScriptEngineError(message);
						this.AddError(err);
					}
				}
			}
		}

		/// <summary>
		/// Reads the selected table's structure into dsTable and shows its first table in the
		/// column grid; with nothing selected it does nothing.
		/// </summary>
		private void GetStructure()
		{
			try
			{
				if (cboTables.SelectedIndex >= 0)
				{
					DBHelper dbHelper = new DBHelper(this.ConnectionString, dbType);
					XmlDocument doc = dbHelper.GetTableStructure(cboTables.SelectedValue.ToString());
					// For MySQL and Access, the returned XML is passed through a conversion
					// template under templatesPath and replaced by the output; for other types it
					// is read as returned.
					switch (dbType)
					{
						case DBTypes.Mysql:
							CommonGenerator gen = new CommonGenerator(cboTables.SelectedValue.ToString(), doc);
							gen.Generate(this.templatesPath + "mysql_2_sql.xsl");
							doc.LoadXml(gen.CommonCode);
							break;
						case DBTypes.Access:
							CommonGenerator myGen = new CommonGenerator(cboTables.SelectedValue.ToString(), doc);
							myGen.Generate(this.templatesPath + "msaccess_2_sql.xsl");
							doc.LoadXml(myGen.CommonCode);
							break;
						default:
							break;
					}
					// ReadXml infers the tables from the XML. The code below expects at least two;
					// with fewer, Tables[1] throws and the catch shows the message.
					StringReader stream = new StringReader(doc.OuterXml);
					this.dsTable = new DataSet();
					this.dsTable.ReadXml(stream);
					stream.Close();
				    // Rows can't be added or deleted through the views, but AllowEdit is left
				    // alone, so existing cells stay editable.
				    this.dsTable.Tables[0].DefaultView.AllowNew = false;
				    this.dsTable.Tables[0].DefaultView.AllowDelete = false;
					this.dsTable.Tables[1].DefaultView.AllowNew = false;
				    this.dsTable.Tables[1].DefaultView.AllowDelete = false;
					// Clearing the data source first makes the grid drop its old binding before
					// the new view is attached.
					this.dgColumns.DataSource = null;
					this.dgColumns.DataSource = this.dsTable.Tables[0].DefaultView;
				}
			}
			catch (Exception err)
			{
				// Walks the exception chain, showing one message box per level, outermost first.
				for (Exception er = err; er != null; er = er.InnerException)
					MessageBox.Show(er.Message);
			}
		}

		/// <summary>
		/// Builds the dnml document DotNetScriptEngine compiles. With one assembly System.Data.dll
		/// and CSharp selected, the result is &lt;dnml&gt;&lt;reference assembly="System.Data.dll"
		/// /&gt;&lt;language name="CSharp"
		/// /&gt;&lt;scriptCode&gt;&lt;![CDATA[code]]&gt;&lt;/scriptCode&gt;&lt;/dnml&gt;; the
		/// language name is the enum name shown in the combo.
		/// </summary>
		private string dnmlCode()
		{
			StringBuilder dnml = new StringBuilder("<dnml>", 2000);
			foreach(string assembly in optionalAssemblies)
            {
				dnml.Append("<reference assembly=\"" + assembly + "\" />");
            }
			dnml.Append("<language name=\"" + this.cboLanguages.Items[cboLanguages.SelectedIndex].ToString() + "\" />");
			dnml.Append("<scriptCode><![CDATA[");
			dnml.Append(txtCode.Text);
			dnml.Append("]]></scriptCode>");
			dnml.Append("</dnml>");
			return dnml.ToString();
		}

		/// <summary>
		/// Compiles the dnml with no output path; failures become rows in the operations list, and
		/// success is shown in a message box.
		/// </summary>
		private void Compile()
		{
            try
            {
			    // Both the static error list and the list view are cleared first, so only this
			    // run's errors are shown.
			    DotNetScriptEngine.ErrorMessages.Clear();
			    this.lvOperationsState.Items.Clear();
                DotNetScriptEngine engine = new DotNetScriptEngine();
			    if (!engine.Compile(this.dnmlCode()))
			    {
                    foreach (DotNetScriptEngineError err in DotNetScriptEngine.ErrorMessages)
                    {
                        this.AddError(err);
                    }
			    }
			    else
			    {
				    MessageBox.Show("Compile successful!");
			    }
            }
            catch (Exception err)
            {
                for (Exception er = err; er != null; er = er.InnerException)
                    MessageBox.Show(er.Message);
            }
		}

		/// <summary>
		/// Asks for an output path and compiles the dnml into it; the chosen filter (.exe or .dll)
		/// only affects the dialog.
		/// </summary>
		private void CreateAssembly()
		{
            try
            {
			    SaveFileDialog saveAssembly = new SaveFileDialog();
			    saveAssembly.Title = "Save assembly";
			    saveAssembly.Filter = "Executables|*.exe|Libraries|*.dll";
			    saveAssembly.ShowDialog();
			    // A cancelled dialog leaves FileName empty, so CurrentAssembly becomes "" and no
			    // compile is done.
			    this.CurrentAssembly = saveAssembly.FileName;
			    if (this.CurrentAssembly != "")
			    {
				    DotNetScriptEngine.ErrorMessages.Clear();
				    this.lvOperationsState.Items.Clear();
                    DotNetScriptEngine engine = new DotNetScriptEngine();
				    if (!engine.Compile(this.dnmlCode(), this.CurrentAssembly))
				    {
					    foreach (DotNetScriptEngineError err in DotNetScriptEngine.ErrorMessages)
					    {
						    this.AddError(err);
					    }
				    }
				    else
				    {
					    MessageBox.Show("Assembly " + this.CurrentAssembly + " succesfully generated!");
					    // The status bar shows the new assembly only after a successful build.
					    this.SetStatusBarPanelsText(this.CurrentFile, this.CurrentAssembly);
				    }
			    }
            }
            catch (Exception err)
            {
                for (Exception er = err; er != null; er = er.InnerException)
                    MessageBox.Show(er.Message);
            }
		}

		/// <summary>
		/// Like GenerateDAC, but the generator gets no language, and Generate receives only the
		/// parameters document, which holds the loaded stylesheet.
		/// </summary>
		private void GenerateSp(string rmdbsTemplate)
		{
			XmlDocument docTable = new XmlDocument();
			docTable.LoadXml(dsTable.GetXml());
			string name = docTable.DocumentElement.GetAttribute("name");
			CommonGenerator gen = new CommonGenerator(name, docTable);
			if (this.PrepareXslParameters(rmdbsTemplate))
			{		
				gen.Generate(xslParametersDoc);
				txtCode.Text = gen.CommonCode;
				this.CurrentFile = string.Empty;
				if (CommonGenerator.ErrorMessages.Count > 0)
				{
					foreach (string message in CommonGenerator.ErrorMessages)
					{
						DotNetScriptEngineError err = new DotNetScriptEngineError(message);
						this.AddError(err);
					}
				}
			}
		}

		/// <summary>
		/// Runs only when a table is selected, the tables view is checked and the connection is SQL
		/// Server; otherwise it returns without any message.
		/// </summary>
		private void GenerateCustomFieldsObject(string rmdbsTemplate)
		{
			if (cboTables.SelectedIndex > -1 && this.mnuStructureTables.Checked && dbType == DBTypes.Mssql)
			{
				string tablename = cboTables.SelectedValue.ToString();
				DBHelper dbHelper = new DBHelper(this.ConnectionString, dbType);
				XmlDocument doc = dbHelper.GetTableCustomFieldsStructure(cboTables.SelectedValue.ToString());
				// A null or blank structure means the table has no custom fields, which is
				// reported as a row rather than generating anything.
				if (doc != null && doc.OuterXml.Trim() != String.Empty)
				{
					CommonGenerator gen = new CommonGenerator(tablename, doc);
					if (this.PrepareXslParameters(rmdbsTemplate))
					{		
						gen.Generate(xslParametersDoc);
						txtCode.Text = gen.CommonCode;
						this.CurrentFile = string.Empty;
						if (CommonGenerator.ErrorMessages.Count > 0)
						{
							foreach (string message in CommonGenerator.ErrorMessages)
							{
								DotNetScriptEngineError err = new DotNetScriptEngineError(message);
								this.AddError(err);
							}
						}
					}
				}
				else
				{
					DotNetScriptEngineError err = new DotNetScriptEngineError("The table " + tablename + " has no custom field defined!");
					this.AddError(err);
				}
			}	
		}

		/// <summary>
		/// With extension "cs" and language "CSharp", the filter is "CSharp files (*.cs)|*.cs". A
		/// cancelled dialog sets CurrentFile to "" and writes nothing.
		/// </summary>
		private void SaveFile(string extension, string language)
		{
			SaveFileDialog saveDialog = new SaveFileDialog();
			saveDialog.Title = "Save " + language + " file";
			saveDialog.Filter = language + " files (*."+extension+")|*."+extension;
			saveDialog.ShowDialog();
			this.CurrentFile = saveDialog.FileName;
			if (this.CurrentFile != "")
			{
				// WriteAllText replaces any existing file; only after it succeeds is the editor
				// marked clean.
				File.WriteAllText(this.CurrentFile, txtCode.Text);
				this.SetStatusBarPanelsText(this.CurrentFile, this.CurrentAssembly);
				this.bIsDirty = false;
			}
		}

		/// <summary>
		/// Saves without a dialog; for null or "" the name is still stored in CurrentFile but
		/// nothing is written.
		/// </summary>
		private void SaveFile(string fileName)
		{
			this.CurrentFile = fileName;
			if (this.CurrentFile != null && this.CurrentFile != "")
			{
				File.WriteAllText(this.CurrentFile, txtCode.Text);
				this.SetStatusBarPanelsText(this.CurrentFile, this.CurrentAssembly);
				this.bIsDirty = false;
			}
		}

		/// <summary>
		/// Maps each script language to its file extension; any value not listed falls back to
		/// "cs".
		/// </summary>
		private string dotNetFileExtension(DotNetScripting.LanguageType languageType)
		{
			string extension = "";
			switch (languageType)
			{
				case LanguageType.CSharp:
					extension = "cs";
					break;
				case LanguageType.JScript:
					extension = "js";
					break;
				case LanguageType.VisualBasic:
					extension = "vb";
					break;
				case LanguageType.VJSharp:
					extension = "jsl";
					break;
				case LanguageType.VisualC:
					extension = "cpp";
					break;
				default:
					extension = "cs";
					break;
			}
			return extension;
		}

		/// <summary>
		/// Expects the extension without the dot, compared case-insensitively: "CS" gives
		/// CSharp_DAC, "htm" and "html" both give UI_HTML, and an unknown extension gives None.
		/// </summary>
		private ObjectTypes Extension2ObjectType(string extension)
		{
            ObjectTypes res = ObjectTypes.None;
			switch (extension.ToLower())
			{
                case "cs":
                    res = ObjectTypes.CSharp_DAC;
                    break;

                case "vb":
                    res = ObjectTypes.VisualBasic_DAC;
                    break;

                case "js":
                    res = ObjectTypes.JScript_DAC;
                    break;

                case "jsl":
                    res = ObjectTypes.VJSharp_DAC;
                    break;

                case "cpp":
                    res = ObjectTypes.VisualC_DAC;
                    break;

                case "php":
                    res = ObjectTypes.PHP_DAC;
                    break;

                case "cls":
                    res = ObjectTypes.VB60_DAC;
                    break;

                case "vbs":
                    res = ObjectTypes.VBScript_DAC;
                    break;

                case "sql":
                    res = ObjectTypes.SQL;
                    break;

                case "resx":
                    res = ObjectTypes.UI_RESX;
                    break;

                case "htm":
                case "html":
                    res = ObjectTypes.UI_HTML;
                    break;

                case "xml":
                    res = ObjectTypes.XML;
                    break;

                case "xsd":
                    res = ObjectTypes.XSD;
                    break;

                default:
                    res = ObjectTypes.None;
                    break;
			}

            return res;
		}

		/// <summary>
		/// Covers the same five languages as dotNetFileExtension, but an unlisted language gives
		/// None here, not the C# fallback.
		/// </summary>
		private ObjectTypes Language2ObjectType(LanguageType languageType)
		{
            ObjectTypes res = ObjectTypes.None;

			switch (languageType)
			{
				case LanguageType.CSharp:
                    res = ObjectTypes.CSharp_DAC;
					break;

				case LanguageType.VisualBasic:
                    res = ObjectTypes.VisualBasic_DAC;
					break;

				case LanguageType.JScript:
                    res = ObjectTypes.JScript_DAC;
					break;

				case LanguageType.VJSharp:
                    res = ObjectTypes.VJSharp_DAC;
					break;

				case LanguageType.VisualC:
                    res = ObjectTypes.VisualC_DAC;
					break;

				default:
                    res = ObjectTypes.None;
					break;
			}

            return res;
		}
		
		/// <summary>
		/// Opens a file only if CancelEditing returns true, then loads it as plain text and colors
		/// it with the keyword list for objType.
		/// </summary>
		private void OpenFile(string extension, string language, ObjectTypes objType)
		{
			if (this.CancelEditing())
			{
				OpenFileDialog openFile = new OpenFileDialog();
				openFile.Title = "Open " + language + " file";
				openFile.Filter = language + " files (*." + extension + ")|*."+extension;
				openFile.ShowDialog();
				if (openFile.FileName != "")
				{
					txtCode.LoadFile(openFile.FileName, RichTextBoxStreamType.PlainText);
					this.SetStatusBarPanelsText(openFile.FileName, this.CurrentAssembly);
					// The name without "_DAC" picks the keyword file: CSharp_DAC loads
					// keys_CSharp.xml, while SQL stays "SQL" and loads keys_SQL.xml.
					BuildRegExpr(objType.ToString().Replace("_DAC",""));
					ApplyColorCoding(txtCode.Text, reCoding);
					ObjectType = objType;
					// The file is marked clean only after loading and coloring, so it starts out
					// unmodified.
					this.bIsDirty = false;
					this.CurrentFile = openFile.FileName;
				}
			}
		}

		/// <summary>
		/// Opens a known path without a dialog and without the CancelEditing check. The type comes
		/// from the text after the last dot: "C:\src\Order.cs" gives "cs", which gives CSharp_DAC.
		/// </summary>
		private void OpenFile(string fileName)
		{
			if (fileName != null && fileName != "")
			{
				ObjectTypes oType;
				// With no dot, LastIndexOf returns -1 and the whole name is taken, which maps to
				// None. BuildRegExpr then looks for keys_None.xml, and if that load fails,
				// reCoding keeps its previous pattern.
				string extension = fileName.Substring(fileName.LastIndexOf(".")+1);
                oType = Extension2ObjectType(extension);
				txtCode.LoadFile(fileName, RichTextBoxStreamType.PlainText);
				this.SetStatusBarPanelsText(fileName, this.CurrentAssembly);
				BuildRegExpr(oType.ToString().Replace("_DAC",""));
				ApplyColorCoding(txtCode.Text, reCoding);
				ObjectType = oType;
				this.bIsDirty = false;
				this.CurrentFile = fileName;
			}
		}

		private void SetStatusBarPanelsText(string currentFile, string assemblyFile)
		{
			sbPanelCurrentFile.Text = currentFile;
			sbPanelAssembly.Text = assemblyFile;
		}

		/// <summary>
		/// Both menus checked gives tables and views, tables only gives base tables, views only
		/// gives views, and neither gives null, which empties the combo.
		/// </summary>
		private void FillComboTables()
		{
			try
			{
				DBHelper dbHelper = new DBHelper(this.ConnectionString, dbType);
				if (this.mnuStructureTables.Checked)
				{
					if (this.mnuStructureViews.Checked)
						this.dtTables = dbHelper.GetTables();
					else
						this.dtTables = dbHelper.GetBaseTables();
				}
				else
				{
					if (this.mnuStructureViews.Checked)
						this.dtTables = dbHelper.GetViews();
					else
						this.dtTables = null;
				}
				// The returned DataTable must have a Name column, used for both display and value.
				// dtTables is shared with FillComboRoutines, so the combo shows whichever was
				// filled last.
				this.cboTables.DataSource = dtTables;
				this.cboTables.DisplayMember = "Name";
				this.cboTables.ValueMember = "Name";
			}
			catch (Exception err)
			{
				for (Exception er = err; er != null; er = er.InnerException)
					MessageBox.Show(er.Message);
			}
		}

		/// <summary>
		/// Same four-way choice as FillComboTables, but over stored procedures and functions, both
		/// together, or neither.
		/// </summary>
		private void FillComboRoutines()
		{
			try
			{
				DBHelper dbHelper = new DBHelper(this.ConnectionString, dbType);
				if (this.mnuStructureStoredProcedures.Checked)
				{
					if (this.mnuStructureFunctions.Checked)
						this.dtTables = dbHelper.GetRoutines();
					else
						this.dtTables = dbHelper.GetStoredProcedures();
				}
				else
				{
					if (this.mnuStructureFunctions.Checked)
						this.dtTables = dbHelper.GetFunctions();
					else
						this.dtTables = null;
				}
				this.cboTables.DataSource = dtTables;
				this.cboTables.DisplayMember = "Name";
				this.cboTables.ValueMember = "Name";
			}
			catch (Exception err)
			{
				for (Exception er = err; er != null; er = er.InnerException)
					MessageBox.Show(er.Message);
			}
		}

		/// <summary>
		/// Checks the editor's SQL for syntax on SQL Server batch by batch and lists each error; a
		/// failing batch doesn't stop the next one.
		/// </summary>
		private void ParseSQL(string sqlText)
		{
			// Batches are split on GO with whitespace before it and whitespace or the end of the
			// text after it, case-insensitive. For "a\nGO\nb\nGO\n" the batches are "a" and "b". A GO
			// at the very start of the text, with nothing before it, does not match.
			string strSplit = @"(?i)\sGO(\s|$)";
			Regex re = new Regex(strSplit);
			MatchCollection matches = re.Matches(sqlText);
			string sql;
			SqlConnection con = null;
			int startIndex = 0;
			lvOperationsState.Items.Clear();
			bool bInfoMess = true;
			// A last batch that no GO follows gets one, so that it is sent too.
			if (matches.Count > 0 && sqlText.Substring(matches[matches.Count - 1].Index + matches[matches.Count - 1].Length).Trim().Length > 0)
				matches = re.Matches(sqlText += "\r\nGO\r\n");
			if (matches.Count > 0)
			{
				foreach(Match match in matches)
				{
					// Each batch runs from the end of the previous GO match up to the start of
					// this one.
					sql = sqlText.Substring(startIndex, match.Index - startIndex);
					// For "a\nGO\nb\nGO\n", the first match is "\nGO\n" at index 1, so the batch
					// is "a" and startIndex becomes 5; the second match at 6 gives "b".
					startIndex = match.Index + match.Length;
					try
					{
						con = new SqlConnection(this.ConnectionString);
						// SET PARSEONLY ON makes the server check the batch without running it.
						// Each batch opens its own connection, so the setting is sent at the start
						// of every batch.
						string strSQL = "SET PARSEONLY ON\r\n" + sql;
                        SqlCommand cmd = new SqlCommand(strSQL, con);
						con.Open();
						cmd.ExecuteNonQuery();
					}
					catch (SqlException err)
					{
						bInfoMess = false;
						foreach (SqlError sqlErr in err.Errors)
						{
							DotNetScriptEngineError dneErr = new DotNetScriptEngineError(sqlErr.Message, sqlErr.LineNumber, 0, sqlErr.Procedure + " - " + sqlErr.Source);
							this.AddError(dneErr);
						}
					}
					catch (Exception er)
					{
						bInfoMess = false;
						for (Exception err = er; err != null; err = err.InnerException)
						{
							// Errors that are not from SQL Server have no line, so they get -1,
							// with source and stack trace in the File column.
							DotNetScriptEngineError dneErr = new DotNetScriptEngineError(err.Message, -1, 0, err.Source + " - " + err.StackTrace);
							this.AddError(dneErr);
						}
					}
					finally
					{
						// The connection is closed even when a batch fails, so each batch releases
						// its connection before the next one opens.
						if (con != null)
							con.Close();
					}
				}
			}
			else
			{
				// Text with no GO match is sent as one batch.
				try
				{
					con = new SqlConnection(this.ConnectionString);
					string strSQL = "SET PARSEONLY ON\r\n" + sqlText;
                    SqlCommand cmd = new SqlCommand(strSQL, con);
					con.Open();
					cmd.ExecuteNonQuery();
				}
				catch (SqlException err)
				{
					bInfoMess = false;
					foreach (SqlError sqlErr in err.Errors)
					{
						DotNetScriptEngineError dneErr = new DotNetScriptEngineError(sqlErr.Message, sqlErr.LineNumber, 0, sqlErr.Procedure + " - " + sqlErr.Source);
						this.AddError(dneErr);
					}
				}
				catch (Exception er)
				{
					bInfoMess = false;
					for (Exception err = er; err != null; err = err.InnerException)
					{
						DotNetScriptEngineError dneErr = new DotNetScriptEngineError(err.Message, -1, 0, err.Source + " - " + err.StackTrace);
						this.AddError(dneErr);
					}
				}
				finally
				{
					if (con != null)
						con.Close();
				}
			}
			// The success row is added only if no batch raised an exception; it is a normal row
			// with line -1.
			if (bInfoMess)
			{
				DotNetScriptEngineError dneOKErr = new DotNetScriptEngineError("The command(s) completed succesfully.", -1, 0, "");
				this.AddError(dneOKErr);
			}
		}

		/// <summary>
		/// Same splitting and reporting as ParseSQL, but batches are sent unchanged and run. Each
		/// runs on its own connection with no transaction, so batches that already succeeded stay
		/// applied when a later one fails.
		/// </summary>
		private void ExecuteSQL(string sqlText)
		{
			string strSplit = @"(?i)\sGO(\s|$)";
			Regex re = new Regex(strSplit);
			MatchCollection matches = re.Matches(sqlText);
			string sql;
			SqlConnection con = null;
			int startIndex = 0;
			lvOperationsState.Items.Clear();
			bool bInfoMess = true;
			// A last batch that no GO follows gets one, so that it is sent too.
			if (matches.Count > 0 && sqlText.Substring(matches[matches.Count - 1].Index + matches[matches.Count - 1].Length).Trim().Length > 0)
				matches = re.Matches(sqlText += "\r\nGO\r\n");
			if (matches.Count > 0)
			{
				foreach(Match match in matches)
				{
					sql = sqlText.Substring(startIndex, match.Index - startIndex);
					startIndex = match.Index + match.Length;
					try
					{
						con = new SqlConnection(this.ConnectionString);
                        SqlCommand cmd = new SqlCommand(sql, con);
						con.Open();
						cmd.ExecuteNonQuery();
					}
					catch (SqlException err)
					{
						bInfoMess = false;
						foreach (SqlError sqlErr in err.Errors)
						{
							DotNetScriptEngineError dneErr = new DotNetScriptEngineError(sqlErr.Message, sqlErr.LineNumber, 0, sqlErr.Procedure + " - " + sqlErr.Source);
							this.AddError(dneErr);
						}
					}
					catch (Exception er)
					{
						bInfoMess = false;
						for (Exception err = er; err != null; err = err.InnerException)
						{
							DotNetScriptEngineError dneErr = new DotNetScriptEngineError(err.Message, -1, 0, err.Source + " - " + err.StackTrace);
							this.AddError(dneErr);
						}
					}
					finally
					{
						if (con != null)
							con.Close();
					}
				}
			}
			else
			{
				try
				{
					con = new SqlConnection(this.ConnectionString);
                    SqlCommand cmd = new SqlCommand(sqlText, con);
					con.Open();
					cmd.ExecuteNonQuery();
				}
				catch (SqlException err)
				{
					bInfoMess = false;
					foreach (SqlError sqlErr in err.Errors)
					{
						DotNetScriptEngineError dneErr = new DotNetScriptEngineError(sqlErr.Message, sqlErr.LineNumber, 0, sqlErr.Procedure + " - " + sqlErr.Source);
						this.AddError(dneErr);
					}
				}
				catch (Exception er)
				{
					bInfoMess = false;
					for (Exception err = er; err != null; err = err.InnerException)
					{
						DotNetScriptEngineError dneErr = new DotNetScriptEngineError(err.Message, -1, 0, err.Source + " - " + err.StackTrace);
						this.AddError(dneErr);
					}
				}
				finally
				{
					if (con != null)
						con.Close();
				}
			}
			if (bInfoMess)
			{
				DotNetScriptEngineError dneOKErr = new DotNetScriptEngineError("The command(s) completed succesfully.", -1, 0, "");
				this.AddError(dneOKErr);
			}
		}

		/// <summary>
		/// Sets the tooltip only when two or more rows are selected; it shows the error text of the
		/// first selected row.
		/// </summary>
		private void SetOperationsListToolTip()
		{
			if (this.lvOperationsState.SelectedIndices.Count > 1)
			{
				toolTip1.SetToolTip(this.lvOperationsState, this.lvOperationsState.Items[this.lvOperationsState.SelectedIndices[0]].SubItems[0].Text);
			}
		}

		/// <summary>
		/// Column order Error, Line, Column, File matches the sub-item order AddError writes.
		/// </summary>
		private void SetOperationListErrors()
		{
			this.lvOperationsState.Columns.Clear();
			ColumnHeader errorCol = new ColumnHeader();
			errorCol.Text = "Error";
			errorCol.Width = 250;
			this.lvOperationsState.Columns.Add(errorCol);
			errorCol = new ColumnHeader();
			errorCol.Text = "Line";
			errorCol.Width = 20;
			this.lvOperationsState.Columns.Add(errorCol);
			errorCol = new ColumnHeader();
			errorCol.Text = "Column";
			errorCol.Width = 50;
			this.lvOperationsState.Columns.Add(errorCol);
			errorCol = new ColumnHeader();
			errorCol.Text = "File";
			errorCol.Width = 100;
			this.lvOperationsState.Columns.Add(errorCol);
		}

		private void AddError(DotNetScriptEngineError err)
		{
			// A line of -1 is shown as "-1"; the file text fills the last column.
			string[] subItems = new string[]{err.error, err.line.ToString(), err.column.ToString(), err.file};
			ListViewItem errEntry = new ListViewItem(subItems);
			this.lvOperationsState.Items.Add(errEntry);
		}

		private void AddError(Exception ex)
		{
			// Shows a single exception level, with source and stack trace together in the File
			// column.
			DotNetScriptEngineError err = new DotNetScriptEngineError(ex.Message, -1, 0, ex.Source + " - " + ex.StackTrace);
			this.AddError(err);
		}
		
		private void AddError(string errorMessage)
		{
			// Message-only errors are attributed to the file currently open in the editor.
			DotNetScriptEngineError err = new DotNetScriptEngineError(errorMessage, -1, 0, this.CurrentFile);
			this.AddError(err);
		}

		/// <summary>
		/// Colors the keyword matches of re in the hidden auxRTF, copies its RTF into txtCode in
		/// one assignment and puts the caret back; the selection length is not restored. With keys
		/// "if|else" and text "if x else y", ranges 0–2 and 5–9 get the current color.
		/// </summary>
		private void ApplyColorCoding(string sText, Regex re)
		{
			int startSel = txtCode.SelectionStart;
			try
			{
				auxRTF.Text = sText;
				auxRTF.Font = txtCode.Font;
				auxRTF.SelectionStart = 0;
				auxRTF.SelectionLength = sText.Length;
				auxRTF.SelectionColor = Color.Empty;
				MatchCollection matches = re.Matches(auxRTF.Text);
				foreach(Match match in matches)
				{
					auxRTF.SelectionStart = match.Index;
					auxRTF.SelectionLength = match.Value.Trim().Length;
					auxRTF.SelectionColor = color;
				}
				if (auxRTF.Rtf != null)
					txtCode.Rtf = auxRTF.Rtf;
				txtCode.SelectionStart = startSel;
			}
			catch (Exception err)
			{
				// Exceptions go on to the caller.
				throw err;
			}
		}

		/// <summary>
		/// Builds reCoding and color from templatesPath + "keys_" + language + ".xml". Keys come
		/// from every key element in the document, blanks skipped, joined with "|"; a section
		/// case-sensitive="no" with keys select and from gives (?i)\b(select|from)\b.
		/// </summary>
		private void BuildRegExpr(string language)
		{
			try
			{
				XmlDocument xmlHighlightDoc = new XmlDocument();
				xmlHighlightDoc.Load(templatesPath + "keys_" + language + ".xml");
				XmlNode xmlSection = xmlHighlightDoc.SelectSingleNode("//section[@name='keywords']");
				string c = ((XmlElement)xmlSection).GetAttribute("color");
				color = Color.FromName(c);
				// Key text is inserted as regex syntax without escaping. With no keys, the pattern
				// becomes \b()\b, whose matches are empty, so nothing gets colored.
				XmlNodeList xmlKeys = xmlHighlightDoc.SelectNodes("//key");
				string strKeys = "";
				foreach (XmlNode xmlKey in xmlKeys)
					if (xmlKey.InnerText.Trim() != string.Empty)
					{
						if (strKeys == string.Empty)
							strKeys = xmlKey.InnerText;
						else
							strKeys += "|" + xmlKey.InnerText;
					}
				string sensitive = ((XmlElement)xmlSection).GetAttribute("case-sensitive");
				string strRE;
				if (sensitive == "yes")
					strRE = @"\b(" + strKeys + @")\b";
				else
					strRE = @"(?i)\b(" + strKeys + @")\b";
				reCoding = new Regex(strRE);
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
			}
		}

		/// <summary>
		/// Loads the stylesheet into xslParametersDoc, which the generators pass on, and lists its
		/// top-level xsl:param elements for editing. It returns true when there are none, or when
		/// the parameters dialog is closed with OK; Load exceptions go to the caller.
		/// </summary>
		private bool PrepareXslParameters(string xslFileName)
		{
			xslParametersDoc = new XmlDocument();
			xslParametersDoc.Load(xslFileName);
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(this.xslParametersDoc.NameTable);
			nsmgr.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");
			// Only params directly under an xsl:stylesheet root match, so a stylesheet whose root
			// is xsl:transform yields none and skips the dialog.
			XmlNodeList xmlParameters = xslParametersDoc.SelectNodes("/xsl:stylesheet/xsl:param", nsmgr);
			DataTable parameterTable = new DataTable();
			DataColumn nameCol = new DataColumn("name", typeof(string));
			DataColumn valueCol = new DataColumn("value", typeof(string));
			DataColumn selectCol = new DataColumn("select", typeof(bool));
			parameterTable.Columns.Add(nameCol);
			parameterTable.Columns.Add(valueCol);
			parameterTable.Columns.Add(selectCol);
			DataRow newRow;
			foreach (XmlNode xmlNode in xmlParameters)
			{
				XmlElement xmlElement = (XmlElement)xmlNode;
				if(xmlElement != null)
				{
					newRow = parameterTable.NewRow();
					newRow["name"] = xmlElement.GetAttribute("name");
					// <xsl:param name="ns" select="'Data'"/> gives the row ("ns", "'Data'", true),
					// and <xsl:param name="prefix">tbl</xsl:param> gives ("prefix", "tbl", false).
					newRow["value"] = xmlElement.GetAttribute("select") == string.Empty ? xmlElement.InnerText : xmlElement.GetAttribute("select");
					newRow["select"] = xmlElement.GetAttribute("select") != string.Empty;
					parameterTable.Rows.Add(newRow);
				}
			}
			if (parameterTable.Rows.Count == 0)
				return true;
			else
			{
				frmParameters frm = new frmParameters(parameterTable);
				// frm_SelectParameters is subscribed to the dialog's SelectParameters event before
				// the dialog is shown.
				frm.SelectParameters+=new SelectParametersEventHandler(this.frm_SelectParameters);
				return frm.ShowDialog() == DialogResult.OK;
			}
		}

		/// <summary>
		/// Opens the HKEY_CURRENT_USER key named by regKeyName for writing, creating it if it is
		/// missing. The caller owns the returned RegistryKey and must close it.
		/// </summary>
		private Microsoft.Win32.RegistryKey OpenDACBuilderKey()
		{
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.regKeyName, true);
			if (key == null)
				key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.regKeyName);
			return key;
		}
	}
}
