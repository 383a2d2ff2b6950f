/*
 * Menu handlers of the main form that turn XSL templates under templatesPath into generated code,
 * plus commands to open and save files, clear the text and show XML. Each generation handler first
 * calls CancelEditing and does nothing if it returns false. It then passes a template path to
 * GenerateDAC or GenerateCustomFieldsObject, rebuilds reCoding with BuildRegExpr for a language
 * name, recolors txtCode.Text with ApplyColorCoding, and finally sets ObjectType. Templates for a
 * given language take their suffix from the LanguageType member at the combo's selected index, so
 * the combo items must follow the order of the enum's values.
 */
using System;
using System.Data.SqlClient;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using DACBuilder;
using DACBuilder.CustomFields;
using Framework.DACCreator;
using DotNetScripting;
using DataGridCustomColumns;

namespace DACBuilder
{
/// <summary>
/// Summary description for BForm.
/// </summary>
public partial class BForm : System.Windows.Forms.Form
{
	private void mnuCustomFieldsValuesDecimal_DAC_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				// The path is the CustomFields folder under templatesPath plus the language name,
				// so a LanguageType member named Foo gives CustomFieldsValuesDecimal_Foo.xsl. With
				// nothing selected, SelectedIndex is -1, and the enum text becomes "-1" unless
				// LanguageType defines that value.
				GenerateDAC(templatesPath + "CustomFields\\" + "CustomFieldsValuesDecimal_" + ((LanguageType) cboLanguages.SelectedIndex) + ".xsl");
				BuildRegExpr(((LanguageType) cboLanguages.SelectedIndex).ToString());
				// Coloring runs after generation and after BuildRegExpr, so it works on the
				// current text with the pattern for the same language.
				ApplyColorCoding(txtCode.Text, reCoding);
				// ObjectType is set last, so it changes only when none of the earlier steps threw.
				ObjectType = this.Language2ObjectType((LanguageType)cboLanguages.SelectedIndex);
			}
		}
		catch (Exception ex)
		{
			// When an inner exception exists, two boxes appear: first the inner message, then the
			// outer one.
			if (ex.InnerException != null)
			{
				MessageBox.Show(ex.InnerException.Message);
			}
			MessageBox.Show(ex.Message);
		}
	}

	private void mnuCustomFieldsValuesInteger_DAC_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				// Same sequence as the decimal handler. Only the template name differs.
				GenerateDAC(templatesPath + "CustomFields\\" + "CustomFieldsValuesInteger_" + ((LanguageType) cboLanguages.SelectedIndex) + ".xsl");
				BuildRegExpr(((LanguageType) cboLanguages.SelectedIndex).ToString());
				ApplyColorCoding(txtCode.Text, reCoding);
				ObjectType = this.Language2ObjectType((LanguageType)cboLanguages.SelectedIndex);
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

	private void mnuCustomFieldsValuesString_DAC_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				GenerateDAC(templatesPath + "CustomFields\\" + "CustomFieldsValuesString_" + ((LanguageType) cboLanguages.SelectedIndex) + ".xsl");
				BuildRegExpr(((LanguageType) cboLanguages.SelectedIndex).ToString());
				ApplyColorCoding(txtCode.Text, reCoding);
				ObjectType = this.Language2ObjectType((LanguageType)cboLanguages.SelectedIndex);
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

	private void mnuCustomFieldsGenerateClass_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				// Uses GenerateCustomFieldsObject instead of GenerateDAC, with the
				// DACCustomFields_ template for the selected language.
				GenerateCustomFieldsObject(templatesPath + "CustomFields\\" + "DACCustomFields_" + ((LanguageType) cboLanguages.SelectedIndex) + ".xsl");
				BuildRegExpr(((LanguageType) cboLanguages.SelectedIndex).ToString());
				ApplyColorCoding(txtCode.Text, reCoding);
				ObjectType = this.Language2ObjectType((LanguageType)cboLanguages.SelectedIndex);
			}
		}
		catch (Exception ex)
		{
			if (ex != null && ex.InnerException != null)
			{
				MessageBox.Show(ex.InnerException.Message);
			}
			MessageBox.Show(ex.Message);
		}
	}

	private void mnuCustomFieldsValues_DELETE_sp_Click(object sender, System.EventArgs e)
	{
		// This handler passes only a script name to CustomFieldsSPScript. There is no
		// CancelEditing check or try/catch here.
		CustomFieldsSPScript("CustomFieldsValues_DELETE");
	}

	private void mnuCustomFieldsGenerateRead_sp_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				// Stored-procedure templates have a fixed name with no language suffix, and they
				// are always colored with the SQL pattern.
				GenerateCustomFieldsObject(templatesPath + "CustomFields\\" + "CustomFieldsValues_SELECT_sp.xsl");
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

	private void mnuCustomFieldsDBEntitiesAll_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				GenerateDAC(templatesPath + "CustomFields\\" + "CustomFields_all.xsl");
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

	private void mnuCustomFieldsCustomFieldsTableColumn_SELECT_ByFKTable_sp_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				GenerateDAC(templatesPath + "CustomFields\\" + "CustomFieldsTableColumn_SELECT_ByFKTable_sp.xsl");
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

	private void mnuCustomFieldsGetPrimaryKeyColumnName_sp_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				GenerateDAC(templatesPath + "CustomFields\\" + "GetPrimaryKeyColumnName_sp.xsl");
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

	private void mnuCustomFieldsDBEntitiesCustomFieldsTable_SELECT_ByName_sp_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				GenerateDAC(templatesPath + "CustomFields\\" + "CustomFieldsTable_SELECT_ByName_sp.xsl");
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

	private void mnuToolsClearText_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				// Clearing also goes through CancelEditing, so the text stays when that call
				// returns false.
				txtCode.Text = string.Empty;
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

	private void mnuMiscDACJScriptDAC_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				GenerateDAC(templatesPath + "simpleDAC_JScript_SQL.xsl");
				// The output is highlighted with the CSharp pattern, while ObjectType records
				// JScript_DAC.
				BuildRegExpr("CSharp");
				ApplyColorCoding(txtCode.Text, reCoding);
				ObjectType = ObjectTypes.JScript_DAC;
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

	private void mnuCustomFieldsDACEntitiesUtil_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				// Here the language name sits in the middle of the name, as in
				// CustomFields_Foo_util.xsl.
				GenerateDAC(templatesPath + "CustomFields\\" + "CustomFields_" + ((LanguageType) cboLanguages.SelectedIndex) + "_util.xsl");
				BuildRegExpr(((LanguageType) cboLanguages.SelectedIndex).ToString());
				ApplyColorCoding(txtCode.Text, reCoding);
				ObjectType = this.Language2ObjectType((LanguageType)cboLanguages.SelectedIndex);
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

	private void mnuToolsDACExample_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				// The example template is read directly from templatesPath, not from its
				// CustomFields folder.
				GenerateDAC(templatesPath + "DACExample_" + ((LanguageType) cboLanguages.SelectedIndex) + ".xsl");
				BuildRegExpr(((LanguageType) cboLanguages.SelectedIndex).ToString());
				ApplyColorCoding(txtCode.Text, reCoding);
				ObjectType = this.Language2ObjectType((LanguageType)cboLanguages.SelectedIndex);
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

	private void mnuCustomFieldsCustomFieldsType_insert_Click(object sender, System.EventArgs e)
	{
		try
		{
			if (CancelEditing())
			{
				GenerateDAC(templatesPath + "CustomFields\\" + "CustomFieldsType_insert.xsl");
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

	private string FileDialogFilter()
	{
		// Display text and pattern alternate, separated by '|', giving 15 entries. The HTML entry
		// joins two patterns with ';'. Both dialogs start on the first entry, C# files.
		return "C# files (*.cs)|*.cs|VB.NET files (*.vb)|*.vb|SQL files (*.sql)|*.sql|JScript files (*.js)|*.js|VBScript files (*.vbs)|*.vbs|VB6.0 Class files (*.cls)|*.cls|PHP files (*.php)|*.php|XML files (*.xml)|*.xml|ResX files (*.resx)|*.resx|ASPX files (*.aspx)|*.aspx|ASCX files (*.ascx)|*.ascx|HTML files (*.htm, *.html)|*.htm;*.html|XSD files (*.xsd)|*.xsd|Text files (*.txt)|*.txt|All files (*.*)|*.*";
	}

	private void mnuFileOpen_Click(object sender, System.EventArgs e)
	{
		if (CancelEditing())
		{

			OpenFileDialog OpenFileDlg = new OpenFileDialog();
			OpenFileDlg.Title = "Open file";
			OpenFileDlg.Filter = FileDialogFilter();
			DialogResult OpenFileResult = OpenFileDlg.ShowDialog();
			// Cancel or an empty file name leaves the current text untouched.
			if (OpenFileResult == DialogResult.OK  &&  OpenFileDlg.FileName != "")
			{
				OpenFile(OpenFileDlg.FileName);
			}
		}
	}

	private void mnuFileSave_Click(object sender, System.EventArgs e)
	{
		// A null or empty CurrentFile means no file name is known yet, so the Save As dialog takes
		// over with the same sender and arguments.
		if (CurrentFile != ""  &&  CurrentFile != null)
		{
			SaveFile(CurrentFile);
			return;
		}
		mnuFileSaveAs_Click(sender, e);
	}

	private void mnuFileSaveAs_Click(object sender, System.EventArgs e)
	{
		// Unlike Open, saving does not call CancelEditing first.
		SaveFileDialog SaveFileDlg = new SaveFileDialog();
		SaveFileDlg.Title = "Save file";
		SaveFileDlg.Filter = FileDialogFilter();
		DialogResult SaveFileResult = SaveFileDlg.ShowDialog();
		if (SaveFileResult == DialogResult.OK  &&  SaveFileDlg.FileName != "")
		{
			SaveFile(SaveFileDlg.FileName);
		}
	}

	private void mnuFileExit_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void mnuToolsGetXML_Click(object sender, System.EventArgs e)
	{
		if (CancelEditing())
		{
			// GetXml gives the data in dsTable as an XML string. It replaces the editor text, is
			// colored with the XML pattern and is marked as ObjectTypes.XML.
			txtCode.Text = dsTable.GetXml();
			BuildRegExpr("XML");
			ApplyColorCoding(txtCode.Text, reCoding);
			ObjectType = ObjectTypes.XML;
		}
	}
}
}
