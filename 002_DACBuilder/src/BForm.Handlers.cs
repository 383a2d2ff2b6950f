/*
 * Event handlers and helpers for the main editing form. Most generator menu items follow one
 * sequence: ask about unsaved edits, run an XSL template through GenerateDAC or GenerateSp, call
 * BuildRegExpr for a language, pass reCoding to ApplyColorCoding with the editor text, and set
 * ObjectType. Several pieces of form state are shared between handlers. bIsDirty is set by any
 * text change and read by CancelEditing and on closing; optionalAssemblies is kept in step with
 * the combo box and the standard-assembly menu. searchParams and bAtStart carry find progress from
 * one search to the next, and dsTable holds the loaded table structure. The registry helpers
 * persist the editor font.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Reflection.Emit;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Xsl;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Microsoft.Win32;
using Framework.DACCreator;
using DotNetScripting;
using DataGridCustomColumns;

namespace DACBuilder
{
	public partial class BForm : Form
	{

		#region Registry

		/// <summary>
		/// Opens the key through OpenDACBuilderKey, stores the value under the name, closes the key
		/// and returns true. On any exception, each exception in the InnerException chain is passed
		/// to AddError, outermost first, and false is returned.
		/// </summary>
		private bool WriteKey(string name, object value)
		{
			RegistryKey key = null;
			try
			{
				key = OpenDACBuilderKey();
				key.SetValue(name, value);
				key.Close();
				return true;
			}
			catch (Exception ex)
			{
				Exception E = ex;
				while (E != null)
				{
					AddError(E);
					E = E.InnerException;
				}
				return false;
			}
		}

		/// <summary>
		/// Returns the stored value, or defaultValue when the name is absent. When opening or
		/// reading throws, the exception chain is logged and null is returned instead of
		/// defaultValue, so callers must handle null.
		/// </summary>
		private object ReadKey(string name, object defaultValue)
		{
			RegistryKey key;
			object result;
			try
			{
				key = OpenDACBuilderKey();
				result = key.GetValue(name, defaultValue);
				key.Close();
				return result;
			}
			catch (Exception ex)
			{
				Exception E = ex;
				while (E != null)
				{
					AddError(E);
					E = E.InnerException;
				}
				return null;
			}
		}
		#endregion

		#region Cancel Editing
		/// <summary>
		/// Asks for confirmation to overwrite file if not saved When performing a specific operation
		/// and returns true if cancelled, false otherwise
		/// </summary>
		private bool CancelEditing()
		{
			// The method answers "may the caller proceed": with no unsaved changes it returns true
			// without prompting, and only a No answer turns it false.
			bool bCancelEditing = true;
			if (bIsDirty)
			{
				DialogResult result = MessageBox.Show("Current file is not saved! Continue anyway?", "File not saved", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (result == DialogResult.No)
				{
					bCancelEditing = false;
				}
			}
			return bCancelEditing;
		}
		#endregion

		#region Load Standard Assemblies
		/// <summary>
		/// Loads standard assemblies from the assemblies file
		/// </summary>
		private void LoadStandardAssemblies()
		{


			// The file name is appended directly to templatesPath, so that path must already end
			// with a separator.
			StreamReader assemblies = new StreamReader(templatesPath + "standardAssemblies.txt");
			string sAssembly = assemblies.ReadLine();
			int col = 0;
			Point point = new Point(0, 0);
			Rectangle workingArea = Screen.GetWorkingArea(point);
			Font f = new Font("Microsoft Sans Serif", 18);
			// Reading stops at end of file or at the first empty or whitespace-only line; lines
			// after a blank line are never turned into menu items.
			while (sAssembly != null && sAssembly.Trim() != string.Empty)
			{
				#region Skip Crystal
				// Lines with this prefix get no menu item and do not advance the column counter.
				if (!sAssembly.StartsWith("CrystalDecisions"))
				{
					// Keeps the text before the first comma and appends ".dll"; for example
					// "System.Data, Version=..." becomes "System.Data.dll", which is the text
					// item_Click later adds to optionalAssemblies.
					sAssembly = sAssembly.Substring(0, sAssembly.IndexOf(",")) + ".dll";
					MenuItem mnuAssembly = new MenuItem(sAssembly);
					mnuAssembly.Click += new EventHandler(this.item_Click);
					standardAssembliesMenu.MenuItems.Add(mnuAssembly);
					col++;
					// Items per menu column are the screen working-area height divided by the font
					// size, truncated; for example 1040 / 18 = 57.7 gives 57. Every 57th item gets
					// Break so the next item starts a new column, and the counter restarts.
					if (col == (int)(workingArea.Height / f.Size))
					{
						mnuAssembly.Break = true;
						col = 0;
					}
				}
				#endregion
				sAssembly = assemblies.ReadLine();
			}
			assemblies.Close();
		}
		#endregion

		#region DeleteOptionalAssembly
		/// <summary>
		/// Removes only the first entry that matches exactly (case-sensitive) and does nothing when
		/// there is no match. The index is found during the loop and removed afterwards, because
		/// removing inside a foreach over the same list would throw.
		/// </summary>
		private void DeleteOptionalAssembly(string assembly)
		{
			int row = 0;
			bool bfound = false;
			foreach (string sAssembly in optionalAssemblies)
			{
				if (sAssembly.Equals(assembly))
				{
					bfound = true;
					break;
				}
				row++;
			}
			if (bfound)
			{
				optionalAssemblies.RemoveAt(row);
			}
		}
		#endregion

		#region FindText
		/// <summary>
		/// Finds a text in the code textbox and return its start index if found or -1 if not
		/// </summary>
		/// <returns>-1 if not found</returns>
		private int FindText()
		{
			// Delegates to RichTextBox.Find using the saved search text, range and options. It
			// returns -1 when the search text is empty, when the start is negative or when nothing
			// matches.
			int iPosition = -1;
			// what do we search for
			string sWhat = searchParams.FindWhat;

			// where do we start the search: the caret, when the text has become shorter than
			// the saved start since the last search
			int iStart = (searchParams.SearchStart > txtCode.TextLength) ? txtCode.SelectionStart : searchParams.SearchStart;
			// An end of -1 searches to the end of the text. Reverse searches in frm_SearchText set
			// it to a position to bound the range.
			int iEnd = searchParams.SearchEnd;

			// ways to look for the text
			RichTextBoxFinds findOptions = searchParams.FindOptions;
			if (sWhat.Length > 0 && iStart >= 0)
			{
				iPosition = txtCode.Find(sWhat, iStart, iEnd, findOptions);
				if (iPosition >= 0)
				{
					return iPosition;
				}
			}
			return iPosition;
		}
		#endregion

		#region CreateConnectionStringsMenu
		/// <summary>
		/// Gets all available connection strings in xsl format and creates menu items for each
		/// when clicked they are summoned immidiatly without design or code needed for each
		/// </summary>
		private void CreateConnectionStringsMenu()
		{
			// Each .xsl file in the connection_strings folder becomes one menu item named after
			// the file without ".xsl", for example "Sql.xsl" gives "Sql". When the folder does not
			// exist, no items are added. All items share one click handler, which receives the
			// clicked item as sender.
			DirectoryInfo di = new DirectoryInfo(templatesPath + "connection_strings");
			if (di.Exists)
			{
				FileInfo[] fiCS = di.GetFiles("*.xsl");
				MenuItem[] mnuCS = new MenuItem[fiCS.Length];
				for (int i = 0; i < fiCS.Length; i++)
				{
					string sName = fiCS[i].Name.Replace(".xsl", "");
					mnuCS[i] = new MenuItem(sName);
					mnuCS[i].Click += new EventHandler(mnuToolsConnectionStringsItems_Click);
				}
				mnuToolsConnectionStrings.MenuItems.AddRange(mnuCS);
			}
		}
		#endregion

		#region CustomFieldsTableScript
		/// <summary>
		/// Builds the template path from the table name plus "_tbl.xsl" in the CustomFields folder.
		/// BuildRegExpr is called before ApplyColorCoding so the coloring pass receives reCoding
		/// after it has been rebuilt for SQL.
		/// </summary>
		private void CustomFieldsTableScript(string tableName)
		{
			try
			{
				if (CancelEditing())
				{
					GenerateDAC(templatesPath + @"CustomFields\" + tableName + "_tbl.xsl");
					BuildRegExpr("SQL");
					ApplyColorCoding(txtCode.Text, reCoding);
					ObjectType = ObjectTypes.SQL;
				}
			}
			catch (Exception ex)
			{
				// When an inner exception exists, two message boxes appear: the inner message
				// first, then the outer one.
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region CustomFieldsSPScript
		/// <summary>
		/// Follows the same sequence as CustomFieldsTableScript but uses the "_sp.xsl" template for
		/// the table.
		/// </summary>
		private void CustomFieldsSPScript(string tableName)
		{
			try
			{
				if (CancelEditing())
				{
					GenerateDAC(templatesPath + @"CustomFields\" + tableName + "_sp.xsl");
					BuildRegExpr("SQL");
					ApplyColorCoding(txtCode.Text, reCoding);
					ObjectType = ObjectTypes.SQL;
				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuStructureGetTable_Click
		private void mnuStructureGetTable_Click(object sender, System.EventArgs e)
		{
			GetStructure();
		}
		#endregion

		#region mnuSpGenerate_Click
		private void mnuSpGenerate_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					// Nothing is generated until a table structure has been loaded into dsTable.
					if (dsTable != null && dsTable.Tables.Count > 0)
					{
						// The template is chosen from the "base" value of the first row of the
						// first table. A value starting with "Historic" selects the historic
						// procedure template; any other value selects the plain one.
						if (dsTable.Tables[0].Rows[0]["base"].ToString().StartsWith("Historic"))
							GenerateSp(templatesPath + "sp_sql_historic.xsl");
						else
							GenerateSp(templatesPath + "sp_sql.xsl");
						BuildRegExpr("SQL");
						ApplyColorCoding(txtCode.Text, reCoding);

						ObjectType = ObjectTypes.SQL;

					}
				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuDACCreateAssembly_Click
		private void mnuDACCreateAssembly_Click(object sender, System.EventArgs e)
		{
			CreateAssembly();
		}
		#endregion

		#region mnuDACCompile_Click
		private void mnuDACCompile_Click(object sender, System.EventArgs e)
		{
			Compile();
		}
		#endregion

		#region txtCode_TextChanged
		/// <summary>
		/// Every change to the editor text marks the document dirty, and CancelEditing and
		/// BForm_Closing read this flag. No handler here clears it; BForm_Closing only reads it
		/// again after the save attempt.
		/// </summary>
		private void txtCode_TextChanged(object sender, System.EventArgs e)
		{
			bIsDirty = true;
		}
		#endregion

		#region BForm_Closing
		private void BForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (bIsDirty)
			{
				// scripting is dirty - need to prompt for saving it
				e.Cancel = true;
				// The close has already been cancelled above, so only a No answer, or Yes followed
				// by a save that left the document clean, lets the form close. Yes runs the save
				// handler and keeps the form open while bIsDirty is still true.
				DialogResult result = MessageBox.Show("Current file is not saved! Would you like to save it now?", "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
				switch (result)
				{
					case DialogResult.Yes:
						mnuFileSave_Click(sender, e);
						e.Cancel = bIsDirty;
						break;
					case DialogResult.No:
						e.Cancel = false;
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
				}

			}
		}
		#endregion

		#region btnOpAssembliesAdd_Click
		/// <summary>
		/// Adds new optional DLLs to list
		/// </summary>
		private void btnOpAssembliesAdd_Click(object sender, System.EventArgs e)
		{
			// When the dialog is cancelled, FileName stays empty and nothing is added. No
			// duplicate check is made, so the same path can appear more than once in both lists.
			OpenFileDialog f = new OpenFileDialog();
			f.Title = "Choose assembly file";
			f.Filter = "Assemblies (*.dll)|*.dll";
			f.ShowDialog();
			if (f.FileName != "")
			{
				optionalAssemblies.Add(f.FileName);
				cboOptAssemblies.Items.Add(f.FileName);
				cboOptAssemblies.Text = f.FileName;
			}
		}
		#endregion

		#region btnOptAssembliesDelete_Click
		/// <summary>
		/// Deletes selected text from text box if confirmed
		/// </summary>
		private void btnOptAssembliesDelete_Click(object sender, System.EventArgs e)
		{
			// Acts only when an entry is selected. The first matching path is removed from
			// optionalAssemblies, then the combo item at the same index is removed and the text is
			// cleared.
			int iIndex = cboOptAssemblies.SelectedIndex;
			if (iIndex > -1)
			{
				DialogResult result = MessageBox.Show("Are you sure you want to delete selected optional assembly?", "Delete optional assembly", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					DeleteOptionalAssembly(cboOptAssemblies.Items[iIndex].ToString());
					cboOptAssemblies.Items.RemoveAt(iIndex);
					cboOptAssemblies.Text = "";
				}
			}
		}
		#endregion

		#region mnuStructureRefresh_Click
		private void mnuStructureRefresh_Click(object sender, System.EventArgs e)
		{
			FillComboTables();
		}
		#endregion

		#region mnuSpParse_Click
		private void mnuSpParse_Click(object sender, System.EventArgs e)
		{
			ParseSQL(txtCode.Text);
		}
		#endregion

		#region cboOptAssemblies_TextChanged
		private void cboOptAssemblies_TextChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region cboOptAssemblies_KeyDown
		private void cboOptAssemblies_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter adds the typed text to both lists as it is, with no duplicate check and no
			// check that the file exists.
			if (e.KeyCode == Keys.Enter && cboOptAssemblies.Text.Trim() != string.Empty)
			{
				optionalAssemblies.Add(cboOptAssemblies.Text);
				cboOptAssemblies.Items.Add(cboOptAssemblies.Text);
			}
		}
		#endregion

		#region lvOperationsState_SelectedIndexChanged
		/// <summary>
		/// Sets the tool tip and selects corresponding text
		/// </summary>
		private void lvOperationsState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetOperationsListToolTip();
		}
		#endregion

		#region lvOperationsState_DoubleClick
		private void lvOperationsState_DoubleClick(object sender, System.EventArgs e)
		{
			if (lvOperationsState.SelectedIndices.Count > 0)
			{
				// subitem[1] = line
				// subitem[2] = position
				int Line = int.Parse(lvOperationsState.Items[lvOperationsState.SelectedIndices[0]].SubItems[1].Text);
				int Position = int.Parse(lvOperationsState.Items[lvOperationsState.SelectedIndices[0]].SubItems[2].Text);
				int Start = 0;
				// Adds one character per line for the line break; positions count from 1. For
				// example, with lines "abc" and "de", line 2 at position 1 puts the caret at 4.
				for (int i = 0; i < (Line - 1); i++)
				{
					Start += txtCode.Lines[i].Length + 1;
				}
				// Positions below 1 are clamped so the caret never lands before the start of the
				// line.
				txtCode.SelectionStart = Start + Math.Max(Position - 1, 0);
				if (txtCode.Lines.Length > 0)
				{
					// Selecting one character highlights the reported spot; this is skipped when
					// the editor has no lines.
					txtCode.SelectionLength = 1;
				}
				txtCode.Focus();
			}
		}
		#endregion

		#region txtCode_KeyUp
		private void txtCode_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{

		}
		#endregion

		#region timColorCoding_Tick
		/// <summary>
		/// Each tick recolors the whole editor text with the current reCoding.
		/// </summary>
		private void timColorCoding_Tick(object sender, System.EventArgs e)
		{
			ApplyColorCoding(txtCode.Text, reCoding);
		}
		#endregion

		#region cboLanguages_SelectedIndexChanged
		private void cboLanguages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region txtCode_KeyDown
		private void txtCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		#endregion

		#region mnuSpOracleProcedures_Click
		private void mnuSpOracleProcedures_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					GenerateSp(templatesPath + "sp_ora.xsl");
					BuildRegExpr("SQL");
					ApplyColorCoding(txtCode.Text, reCoding);

					ObjectType = ObjectTypes.SQL;

				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuDACGenerateResources_Click
		private void mnuDACGenerateResources_Click(object sender, System.EventArgs e)
		{
			frmResources frm = new frmResources();
			frm.Show();
		}
		#endregion

		#region mnuUIGenerateWebForm_Click
		private void mnuUIGenerateWebForm_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					GenerateSp(templatesPath + "WebForm.xsl");
					BuildRegExpr(ObjectTypes.UI_ASPX.ToString());
					ApplyColorCoding(txtCode.Text, reCoding);
					ObjectType = ObjectTypes.UI_ASPX;
				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuItem_txtCodeMenu_Cut_Click
		private void mnuItem_txtCodeMenu_Cut_Click(object sender, System.EventArgs e)
		{
			txtCode.Cut();
		}
		#endregion

		#region mnuItem_txtCodeMenu_Copy_Click
		private void mnuItem_txtCodeMenu_Copy_Click(object sender, System.EventArgs e)
		{
			txtCode.Copy();
		}
		#endregion

		#region mnuItem_txtCodeMenu_Paste_Click
		private void mnuItem_txtCodeMenu_Paste_Click(object sender, System.EventArgs e)
		{
			// Pastes only the plain-text form of the clipboard contents.
			txtCode.Paste(DataFormats.GetFormat(DataFormats.Text));
		}
		#endregion

		#region mnuItem_txtCodeMenu_SelectAll_Click
		private void mnuItem_txtCodeMenu_SelectAll_Click(object sender, System.EventArgs e)
		{
			txtCode.SelectAll();
		}
		#endregion

		#region txtCodeMenu_Popup
		private void txtCodeMenu_Popup(object sender, System.EventArgs e)
		{
			// code pasting menu handling
			mnuItem_txtCodeMenu_Cut.Enabled = mnuItem_txtCodeMenu_Copy.Enabled = (txtCode.SelectedText != string.Empty);
			// Paste is enabled only when the clipboard holds text, matching the plain-text paste
			// used by the handler.
			IDataObject data = Clipboard.GetDataObject();
			mnuItem_txtCodeMenu_Paste.Enabled = (data != null && data.GetDataPresent(DataFormats.Text));
		}
		#endregion

		#region frm_SelectParameters
		private void frm_SelectParameters(object sender, SelectParametersEventArgs e)
		{
			// The XPath below uses the "xsl" prefix, so the prefix must be mapped to the XSLT
			// namespace; without the mapping, SelectSingleNode throws on the prefix.
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(xslParametersDoc.NameTable);
			nsmgr.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");
			foreach (DataRow row in e.Parameters.Rows)
			{
				//apply only here all others without changes
				XmlNode parameter = xslParametersDoc.SelectSingleNode("/xsl:stylesheet/xsl:param[@name='" + row["name"].ToString() + "']", nsmgr);
				if (parameter != null)
				{
					XmlElement param = (XmlElement)parameter;
					// When the row's "select" flag is true, the value is written to the select
					// attribute and evaluated as an expression. Otherwise it replaces the
					// element's content as literal text, so the value abc there equals 'abc' in
					// the select form.
					bool bisSelect = (bool)row["select"];
					if (bisSelect)//search parameter
					{
						param.SetAttribute("select", row["value"].ToString());
					}
					else
					{
						parameter.InnerText = row["value"].ToString();
					}
				}
			}
		}
		#endregion

		#region mnuSpExecute_Click
		/// <summary>
		/// After confirmation, the whole editor text is sent to ExecuteSQL.
		/// </summary>
		private void mnuSpExecute_Click(object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show("Are you sure you want to execute SQL code on current server?", "Execute SQL", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (result == DialogResult.Yes)
			{
				ExecuteSQL(txtCode.Text);
			}
		}
		#endregion

		#region mnuSpOtherSqlTemplates_Click
		private void mnuSpOtherSqlTemplates_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					// Does nothing when no structure is loaded or when the file dialog is
					// cancelled.
					if (dsTable != null && dsTable.Tables.Count > 0)
					{
						OpenFileDialog dlgOpen = new OpenFileDialog();
						dlgOpen.Title = "SQL procedure templates files";
						dlgOpen.Filter = "SQL procedure templates files (*.xsl, *.xslt)|*.xsl;*.xslt";
						dlgOpen.ShowDialog();
						if (dlgOpen.FileName != "")
						{
							GenerateSp(dlgOpen.FileName);
							BuildRegExpr("SQL");
							ApplyColorCoding(txtCode.Text, reCoding);

							ObjectType = ObjectTypes.SQL;
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuStructureCreateTableFromString_Click
		private void mnuStructureCreateTableFromString_Click(object sender, System.EventArgs e)
		{
			// The selected table's schema is loaded only to create a DataSet with the right
			// columns. Its rows are then removed, leaving table 0 for table information and table
			// 1 for column information.
			CommonGenerator common = new CommonGenerator(cboTables.SelectedValue.ToString());
			// get table schema
			XmlDocument xdoc = common.GetTableStructure();

			// parce it and fill DataSet with it
			StringReader sr = new StringReader(xdoc.OuterXml);
			dsTable = new DataSet();
			dsTable.ReadXml(sr);
			sr.Close();

			// Child rows are cleared before parent rows, so no column row is left pointing at a
			// removed table row.
			dsTable.Tables[1].Rows.Clear();
			dsTable.Tables[0].Rows.Clear();

			// The grid can edit the rows but cannot add or delete them in either table.
			dsTable.Tables[0].DefaultView.AllowNew = false;
			dsTable.Tables[0].DefaultView.AllowDelete = false;
			dsTable.Tables[1].DefaultView.AllowNew = false;
			dsTable.Tables[1].DefaultView.AllowDelete = false;

			// One table row named Table1, abbreviated Tbl1, becomes the parent of every parsed
			// column.
			DataRow drt = dsTable.Tables[0].NewRow();
			drt["name"] = "Table1";
			drt["friendly_name"] = "Table1";
			drt["base"] = "Table1";
			drt["namespace"] = "Table1";
			drt["abbreviation"] = "Tbl1";

			dsTable.Tables[0].Rows.Add(drt);

			// The editor text is read as columns separated by '|', each written as
			// name#type#length, with the type and the length optional. For example,
			// "Id#int|Name#varchar#50" gives two columns, Id and Name(50), at positions 1 and 2.
			// An empty entry, such as one after a trailing '|', gives no column.
			if (txtCode.Text.Trim() != string.Empty)
			{

				string sCode = txtCode.Text;
				string[] dcolumns = sCode.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < dcolumns.Length; i++)
				{
					string column = dcolumns[i];
					DataRow dr = dsTable.Tables[1].NewRow();
					// With a single argument, SetParentRow uses the relation between the two
					// tables that ReadXml created from the schema.
					dr.SetParentRow(drt);
					string[] sInfo = column.Split('#');
					dr["column_name"] = sInfo[0];
					dr["column_friendly_name"] = sInfo[0];
					dr["ordinal_position"] = i + 1;
					// Every parsed column is marked nullable. A missing type or length is stored
					// as an empty string, so "Code" alone gives a column with neither.
					dr["is_nullable"] = "YES";
					dr["data_type"] = (sInfo.Length > 1) ? sInfo[1] : string.Empty;
					dr["character_maximum_length"] = (sInfo.Length > 2) ? sInfo[2] : string.Empty;
					dsTable.Tables[1].Rows.Add(dr);
				}

			}

			// The grid shows the table-level view; the parsed columns are reached through that
			// row.
			dgColumns.DataSource = dsTable.Tables[0].DefaultView;
		}
		#endregion

		#region mnuDACSimpleDAC_Click
		private void mnuDACSimpleDAC_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					// The template name and the highlighting are taken from the LanguageType
					// member whose value equals the combo index, so the combo order must match the
					// enum order. ObjectType is CSharp_DAC whichever language is chosen.
					GenerateDAC(templatesPath + "simpleDAC_" + ((LanguageType)this.cboLanguages.SelectedIndex).ToString() + "_SQL.xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(txtCode.Text, reCoding);

					ObjectType = ObjectTypes.CSharp_DAC;

				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuSpSelectByPK_Click
		private void mnuSpSelectByPK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					GenerateSp(templatesPath + "sp_sql_select_by_pk.xsl");
					BuildRegExpr("SQL");
					ApplyColorCoding(txtCode.Text, reCoding);

					ObjectType = ObjectTypes.SQL;

				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuToolsClearErrors_Click
		private void mnuToolsClearErrors_Click(object sender, System.EventArgs e)
		{
			lvOperationsState.Items.Clear();
		}
		#endregion

		#region mnuToolsApplyColorCoding_Click
		private void mnuToolsApplyColorCoding_Click(object sender, System.EventArgs e)
		{
			ApplyColorCoding(txtCode.Text, reCoding);
		}
		#endregion

		#region mnuToolsFont_Click
		private void mnuToolsFont_Click(object sender, System.EventArgs e)
		{
			FontDialog f = new FontDialog();
			f.ShowColor = false;
			f.Font = txtCode.Font;
			if (DialogResult.OK == f.ShowDialog())
			{
				txtCode.Font = f.Font;
				ApplyColorCoding(txtCode.Text, reCoding);
				// The font applies to the editor even when these writes fail, because failures
				// only reach AddError. The style is stored as its integer value.
				WriteKey(keyFontFamily, f.Font.Name);
				WriteKey(keyFontSize, f.Font.Size);
				WriteKey(keyFontStyle, (int)f.Font.Style);
			}
		}
		#endregion

		#region mnuStructureTables_Click
		private void mnuStructureTables_Click(object sender, System.EventArgs e)
		{
			// Toggles the check mark before refilling the table list, so FillComboTables runs with
			// the new state.
			mnuStructureTables.Checked = !mnuStructureTables.Checked;
			FillComboTables();
		}
		#endregion

		#region mnuStructureViews_Click
		private void mnuStructureViews_Click(object sender, System.EventArgs e)
		{
			mnuStructureViews.Checked = !mnuStructureViews.Checked;
			FillComboTables();
		}
		#endregion

		#region btnOpStandardAssemblies_Click
		private void btnOpStandardAssemblies_Click(object sender, System.EventArgs e)
		{
			standardAssembliesMenu.Show(btnOpStandardAssemblies, new Point(0, btnOpStandardAssemblies.Height));
		}
		#endregion

		#region item_Click
		private void item_Click(object sender, System.EventArgs e)
		{
			MenuItem clicked = (MenuItem)sender;
			clicked.Checked = !clicked.Checked;
			// if checked - add to list if doesn't exists if does the remove it
			// if unchecked - remove from list
			DeleteOptionalAssembly(clicked.Text);
			// Removing first and then adding only when checked keeps at most one entry per click.
			// Unchecking leaves the item's text out of the list.
			if (clicked.Checked)
			{
				optionalAssemblies.Add(clicked.Text);
			}
		}
		#endregion

		#region mnuToolsNewConnection_Click
		private void mnuToolsNewConnection_Click(object sender, EventArgs e)
		{
			// The dialog reports its choice through GetConnString, which updates dbType and
			// ConnectionString on this form before anything is written to the config file.
			frmNewConnection frmConn = new frmNewConnection(this.dbType, this.ConnectionString);
			frmConn.GetConnString += new GetConnStringEventHandler(this.form_GetConnString);
			if (frmConn.ShowDialog() == DialogResult.OK)
			{
				XmlDocument xDoc = new XmlDocument();
				try
				{
					// Both values are written into existing appSettings entries of the
					// executable's config file. If an entry is missing, SetAttribute is called on
					// null and throws; the exception goes to AddError and the table list is not
					// refreshed.
					xDoc.Load(Application.ExecutablePath + ".config");
					//Write Key
					XmlElement nsKey = (XmlElement)xDoc.SelectSingleNode("/configuration/appSettings/add[@key='DBType']");
					nsKey.SetAttribute("value", this.dbType.ToString());
					//Write Connection String
					nsKey = (XmlElement)xDoc.SelectSingleNode("/configuration/appSettings/add[@key='ConnectionString']");
					nsKey.SetAttribute("value", this.ConnectionString);

					xDoc.Save(Application.ExecutablePath + ".config");

					this.FillComboTables();
					this.SetControls();
				}
				catch (Exception ex)
				{
					this.AddError(ex);
				}
			}
		}

		/// <summary>
		/// Copies the chosen database type and connection string into the form's fields, which the
		/// config writer above then reads.
		/// </summary>
		private void form_GetConnString(object sender, GetConnStringEventArgs e)
		{
			this.dbType = e.DBType;
			this.ConnectionString = e.ConnectionString;
		}
		#endregion

		#region mnuUIGenerateWebUserControl_Click
		private void mnuUIGenerateWebUserControl_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					// Uses the generic template runner with the user-control template and
					// highlighting for the ASCX object type.
					GenerateSp(templatesPath + "WebUserControl.xsl");
					BuildRegExpr(ObjectTypes.UI_ASCX.ToString());
					ApplyColorCoding(txtCode.Text, reCoding);

					ObjectType = ObjectTypes.UI_ASCX;

				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuUIGenerateHTML_Click
		private void mnuUIGenerateHTML_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					// Generates HTML from the loaded structure and highlights it as UI_HTML.
					GenerateSp(templatesPath + "html.xsl");
					BuildRegExpr(ObjectTypes.UI_HTML.ToString());
					ApplyColorCoding(txtCode.Text, reCoding);

					ObjectType = ObjectTypes.UI_HTML;

				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuUISimpleDAC_Click
		private void mnuUISimpleDAC_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					// The web UI template file name includes the LanguageType name mapped from the
					// combo index, as in mnuDACSimpleDAC_Click.
					GenerateSp(templatesPath + "simpleDAC_WebUI_" + ((LanguageType)this.cboLanguages.SelectedIndex).ToString() + ".xsl");
					BuildRegExpr(((LanguageType)this.cboLanguages.SelectedIndex).ToString());
					ApplyColorCoding(txtCode.Text, reCoding);
					ObjectType = ObjectTypes.UI_DAC;
				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		#region mnuEditFind_Click
		private void mnuEditFind_Click(object sender, EventArgs e)
		{
			frmFind frm = new frmFind();
			frm.SearchText += new SearchTextEventHandler(this.frm_SearchText);
			frm.Show();
		}

		private void frm_SearchText(object sender, SearchTextEventArgs e)
		{
			//clear errors
			lvOperationsState.Items.Clear();


			// The options start empty and each ticked dialog option adds its flag with OR.
			RichTextBoxFinds findOptions = 0;
			if (e.MatchCase)
			{
				findOptions |= RichTextBoxFinds.MatchCase;
			}
			if (e.MatchWholeWord)
			{
				findOptions |= RichTextBoxFinds.WholeWord;
			}
			if (e.SearchUp)
			{
				findOptions |= RichTextBoxFinds.Reverse;
			}



			searchParams.FindWhat = e.FindWhat;
			searchParams.FindOptions = findOptions;
			// A reverse search runs from 0 up to the caret. After a reverse miss, bAtStart makes
			// the next reverse search cover the whole text, because an end of -1 means the end of
			// the text.
			if ((findOptions & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse)
			{
				searchParams.SearchStart = 0;
				searchParams.SearchEnd = (bAtStart) ? -1 : txtCode.SelectionStart;
			}
			else
			{
				// SearchStart of -1 means the search begins at the caret; otherwise it continues
				// just after the previous forward hit.
				searchParams.SearchStart = (searchParams.SearchStart == -1) ? txtCode.SelectionStart : searchParams.SearchStart;
				searchParams.SearchEnd = -1;
			}
			int iPosition = FindText();
			if (iPosition != -1)
			{
				txtCode.SelectionStart = iPosition;
				txtCode.SelectionLength = e.FindWhat.Length;
				if ((findOptions & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse)
				{
					searchParams.SearchEnd = iPosition;
					bAtStart = false;
				}
				else
				{
					// Moving the start past the hit makes the next search find a later match. For
					// example, in "ab ab" the first hit at 0 sets the start to 2, the next hit at
					// 3 sets it to 5, and the third search misses.
					searchParams.SearchStart = iPosition + e.FindWhat.Length;
				}
			}
			else
			{
				// On a miss, a forward search wraps by resetting the start to 0, while a reverse
				// search sets bAtStart so the next reverse pass covers the whole text.
				if ((searchParams.FindOptions & RichTextBoxFinds.Reverse) == RichTextBoxFinds.Reverse)
				{
					AddError("Passed the start of the document.");
					bAtStart = true;
				}
				else
				{
					AddError("Passed the end of the document.");
					searchParams.SearchStart = 0;
				}
			}
		}
		#endregion

		#region mnuEditFindNext_Click
		private void mnuEditFindNext_Click(object sender, EventArgs e)
		{
			//clear errors
			lvOperationsState.Items.Clear();

			// Find Next always searches forward to the end of the text with no options, so the
			// match-case and whole-word choices from the Find dialog do not carry over.
			searchParams.FindOptions = 0;
			searchParams.SearchEnd = -1;
			// Nothing happens until a search text has been entered through the Find dialog.
			if (searchParams.FindWhat.Trim() != String.Empty)
			{
				int iPosition = FindText();
				if (iPosition != -1)
				{
					txtCode.SelectionStart = iPosition;
					txtCode.SelectionLength = searchParams.FindWhat.Length;
					// Moving the start past the hit makes repeated Find Next calls step through
					// the matches. After a miss, the start is reset to 0 so the next call wraps to
					// the top.
					searchParams.SearchStart = iPosition + searchParams.FindWhat.Length;
				}
				else
				{
					lvOperationsState.Items.Clear();
					AddError("Passed the end of the document.");
					searchParams.SearchStart = 0;
				}
			}
		}
		#endregion

		#region mnuEditCopy_Click
		private void mnuEditCopy_Click(object sender, EventArgs e)
		{
			this.txtCode.Copy();
		}
		#endregion

		#region mnuEdit_Popup
		private void mnuEdit_Popup(object sender, System.EventArgs e)
		{
			// code pasting menu handling
			mnuEditCopy.Enabled = mnuEditCut.Enabled = (txtCode.SelectedText != string.Empty);
			IDataObject data = Clipboard.GetDataObject();
			mnuEditPaste.Enabled = (data != null && data.GetDataPresent(DataFormats.Text));
			mnuEditUndo.Enabled = txtCode.CanUndo;
			if (txtCode.CanUndo)
			{
				// The menu text names the action to be undone, as the rich text box reports it;
				// Redo below works the same way.
				mnuEditUndo.Text = "Undo " + txtCode.UndoActionName;
			}
			mnuEditRedo.Enabled = txtCode.CanRedo;
			if (txtCode.CanRedo)
			{
				mnuEditRedo.Text = "Redo " + txtCode.RedoActionName;
			}
		}
		#endregion

		#region mnuEditUndo_Click
		private void mnuEditUndo_Click(object sender, EventArgs e)
		{
			txtCode.Undo();
		}
		#endregion

		#region mnuEditRedo_Click
		private void mnuEditRedo_Click(object sender, EventArgs e)
		{
			txtCode.Redo();
		}
		#endregion

		#region mnuEditCut_Click
		private void mnuEditCut_Click(object sender, EventArgs e)
		{
			txtCode.Cut();
		}
		#endregion

		#region mnuEditPaste_Click
		private void mnuEditPaste_Click(object sender, EventArgs e)
		{
			txtCode.Paste(DataFormats.GetFormat(DataFormats.Text));
		}
		#endregion

		#region mnuEditSelectAll_Click
		private void mnuEditSelectAll_Click(object sender, EventArgs e)
		{
			txtCode.SelectAll();
		}
		#endregion

		#region mnuMiscDACPHPDAC_Click
		private void mnuMiscDACPHPDAC_Click(object sender, EventArgs e)
		{
			try
			{
				if (CancelEditing())
				{
					GenerateDAC(templatesPath + "simpleDAC_PHP.xsl");
					// PHP output is highlighted with the CSharp expression, but ObjectType is set
					// to PHP_DAC.
					BuildRegExpr("CSharp");
					ApplyColorCoding(txtCode.Text, reCoding);

					ObjectType = ObjectTypes.PHP_DAC;
				}
			}
			catch (Exception ex)
			{
				if (ex.InnerException != null)
				{
					MessageBox.Show(ex.InnerException.Message);
				}
				MessageBox.Show(ex.Message);
			}
		}
		#endregion

		
	}
}
