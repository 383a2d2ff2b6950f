/*
 * Drives the DACBuilder main form through its private event handlers by means of FormHarness, with
 * one test per area. The areas are compiling and building assemblies, opening and saving files
 * with the unsaved-change prompt, the edit menu, Find, the font and colour-coding tools,
 * connection strings and the resources editor. Modal dialogs that open during a handler are
 * answered by the harness's Answer callback, and Choose fills a file dialog through its private
 * controls. Files are written to a temp folder unique to this class, and a MariaDB database with
 * one table is created once for the connection test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DACBuilder;
using Framework.DACCreator;
using Microsoft.Win32;
using MySqlConnector;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// DACBuilder's editor, compile and tools jobs, driven through the form's own handlers.
	/// </summary>
	public class EditorToolsTests
	{
		/// <summary>
		/// The Guid suffix gives each test process its own folder, so repeated or parallel runs
		/// don't overwrite each other's files.
		/// </summary>
		private static readonly string Dir = Path.Combine(Path.GetTempPath(), "backend_i7_" + Guid.NewGuid().ToString("N"));

		static EditorToolsTests()
		{
			Directory.CreateDirectory(Dir);
			// IF NOT EXISTS lets this run against a server that already has the database. The Item
			// table is the single table the connection test expects cboTables to list.
			FormHarness.Maria("CREATE DATABASE IF NOT EXISTS backend_i7; CREATE TABLE IF NOT EXISTS backend_i7.Item (Id INT PRIMARY KEY)");
		}

		private static object Field(object o, string name)
		{
			// Walks from the runtime type up through its base types, because DeclaredOnly limits
			// each GetField to one level. Private fields declared on a base class would otherwise
			// not be found. Returns null when no type in the chain declares the name.
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null) return f.GetValue(o);
			}
			return null;
		}

		private static void Call(object o, string method)
		{
			// Works like FormHarness.Call but on any object, such as the resources form. DoEvents
			// lets queued window messages run before the caller asserts.
			o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
			Application.DoEvents();
		}

		/// <summary>
		/// Answers an Open or Save dialog as a user would: types the path as the file name and
		/// presses its Open/Save button. Any other dialog is cancelled.
		/// </summary>
		internal static Func<Form, DialogResult> Choose(string path)
		{
			return f =>
			{
				// The dialog's form keeps its FileDialog in a private field named owner. Any other
				// modal, such as a message box, is cancelled.
				object dialog = Field(f, "owner");
				if (!(dialog is FileDialog)) return DialogResult.Cancel;
				((ComboBox)Field(dialog, "fileNameComboBox")).Text = path;
				((Button)Field(dialog, "openSaveButton")).PerformClick();
				return DialogResult.OK;
			};
		}

		private static string[] Errors(FormHarness h)
		{
			return h.Get<ListView>("lvOperationsState").Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + i.SubItems[2].Text).ToArray();
		}

		[Fact]
		public void CompileListsErrorsAndCreateAssemblyUsesStandardAndOptionalAssemblies()
		{
			using (FormHarness h = new FormHarness())
			{
				RichTextBox code = h.Get<RichTextBox>("txtCode");
				code.Text = "class A\n{\n  static void Main() { int x = \"s\"; }\n}\n";
				h.Call("mnuDACCompile_Click");
				string error = Assert.Single(Errors(h));
				Assert.EndsWith("|3|32", error);
				ListView errors = h.Get<ListView>("lvOperationsState");
				errors.Items[0].Selected = true;
				h.Call("lvOperationsState_DoubleClick");
				Assert.Equal(code.Text.IndexOf('"'), code.SelectionStart);

				code.Text = "public class Lib { public static System.Uri T() { return null; } }";
				// The System.dll item toggles the reference. The first click adds it so System.Uri
				// compiles, the second removes it so the Uri error returns, and the third adds it
				// back for the build.
				MenuItem system = h.Get<ContextMenu>("standardAssembliesMenu").MenuItems.Cast<MenuItem>().First(m => m.Text == "System.dll");
				h.Call("item_Click", system, EventArgs.Empty);
				h.Call("mnuDACCompile_Click");
				Assert.Empty(Errors(h));
				Assert.Equal("Compile successful!", h.Dialogs.Last());
				h.Call("item_Click", system, EventArgs.Empty);
				h.Call("mnuDACCompile_Click");
				Assert.Contains(Errors(h), e => e.Contains("Uri"));
				h.Call("item_Click", system, EventArgs.Empty);
				string lib = Path.Combine(Dir, "Lib.dll");
				h.Answer = Choose(lib);
				h.Call("mnuDACCreateAssembly_Click");
				Assert.True(File.Exists(lib));
				Assert.Equal(lib, h.Get<StatusBarPanel>("sbPanelAssembly").Text);

				code.Text = "class B { static void Main() { Lib.T(); } }";
				h.Call("mnuDACCompile_Click");
				Assert.NotEmpty(Errors(h));
				// After Lib.dll is built, this handler is expected to put it among the optional
				// assemblies. That is why B.exe then builds, and why deleting entry 0 brings the
				// error back.
				h.Call("btnOpAssembliesAdd_Click");
				string exe = Path.Combine(Dir, "B.exe");
				h.Answer = Choose(exe);
				h.Call("mnuDACCreateAssembly_Click");
				Assert.True(File.Exists(exe));
				ComboBox optional = h.Get<ComboBox>("cboOptAssemblies");
				optional.SelectedIndex = 0;
				// Delete asks for confirmation, and Yes lets the entry go.
				h.Answer = f => DialogResult.Yes;
				h.Call("btnOptAssembliesDelete_Click");
				h.Call("mnuDACCompile_Click");
				Assert.NotEmpty(Errors(h));
				optional.Text = lib;
				// Pressing Enter in the combo adds the typed path back as an optional assembly,
				// and the following compile succeeds.
				h.Call("cboOptAssemblies_KeyDown", optional, new KeyEventArgs(Keys.Enter));
				h.Call("mnuDACCompile_Click");
				Assert.Empty(Errors(h));

				// For JScript the form is expected to report one error row saying there is no
				// compiler.
				h.Get<ComboBox>("cboLanguages").SelectedItem = "JScript";
				h.Call("mnuDACCompile_Click");
				Assert.Contains("No compiler", Assert.Single(Errors(h)));
			}
		}

		[Fact]
		public void FileOpenColoursByExtensionSavesAndPromptsForUnsavedChanges()
		{
			string sql = Path.Combine(Dir, "q.sql"), copy = Path.Combine(Dir, "copy.sql");
			File.WriteAllText(sql, "select 1");
			FormHarness h = new FormHarness();
			RichTextBox code = h.Get<RichTextBox>("txtCode");
			// Opening a .sql file colours its keywords, so "select" at 0..6 is expected in blue.
			h.Answer = Choose(sql);
			h.Call("mnuFileOpen_Click");
			Assert.Equal("select 1", code.Text.TrimEnd());
			Assert.Equal(sql, h.Get<StatusBarPanel>("sbPanelCurrentFile").Text);
			code.Select(0, 6);
			Assert.Equal(System.Drawing.Color.Blue.ToArgb(), code.SelectionColor.ToArgb());

			code.Text = "select 2";
			// The edit makes the file unsaved. Answering No to the prompt cancels the open and
			// keeps the edited text.
			h.Answer = f => DialogResult.No;
			h.Call("mnuFileOpen_Click");
			Assert.Equal("Current file is not saved! Continue anyway?", h.Dialogs.Last());
			Assert.Equal("select 2", code.Text);
			// Save writes to the current file without opening a dialog.
			h.Call("mnuFileSave_Click");
			Assert.Equal("select 2", File.ReadAllText(sql));
			h.Answer = Choose(copy);
			// Save As also makes copy.sql the current file, so the save on exit below writes
			// there.
			h.Call("mnuFileSaveAs_Click");
			Assert.Equal("select 2", File.ReadAllText(copy));
			Assert.Equal(copy, h.Get<StatusBarPanel>("sbPanelCurrentFile").Text);

			code.Text = "select 3";
			h.Answer = f => DialogResult.Cancel;
			// With unsaved text, Cancel at the exit prompt keeps the form open. Yes saves to the
			// current file and then closes.
			h.Call("mnuFileExit_Click");
			Assert.False(h.Form.IsDisposed);
			h.Answer = f => DialogResult.Yes;
			h.Call("mnuFileExit_Click");
			Assert.True(h.Form.IsDisposed);
			Assert.Equal("select 3", File.ReadAllText(copy));
			// The form has already closed itself, and h is reused by the using block below, so
			// this instance is disposed by hand.
			h.Dispose();

			using (h = new FormHarness())
			{
				h.Get<RichTextBox>("txtCode").Text = "select 4";
				// Answering No closes without saving, so copy.sql keeps "select 3".
				h.Answer = f => DialogResult.No;
				h.Call("mnuFileExit_Click");
				Assert.True(h.Form.IsDisposed);
				Assert.Equal("select 3", File.ReadAllText(copy));
			}
		}

		[Fact]
		public void EditMenuUndoRedoClipboardAndContextMenu()
		{
			using (FormHarness h = new FormHarness())
			{
				RichTextBox code = h.Get<RichTextBox>("txtCode");
				code.Text = "alpha beta";
				// With an empty clipboard both Paste items are disabled, and with no selection
				// Copy is disabled too.
				Clipboard.Clear();
				h.Call("mnuEdit_Popup");
				h.Call("txtCodeMenu_Popup");
				Assert.False(h.Get<MenuItem>("mnuEditPaste").Enabled || h.Get<MenuItem>("mnuItem_txtCodeMenu_Paste").Enabled);
				Assert.False(h.Get<MenuItem>("mnuEditCopy").Enabled);
				// Selects "beta" (start 6, length 4) so Cut becomes enabled and Copy puts "beta"
				// on the clipboard.
				code.Select(6, 4);
				h.Call("mnuEdit_Popup");
				Assert.True(h.Get<MenuItem>("mnuEditCut").Enabled);
				h.Call("mnuEditCopy_Click");
				h.Call("mnuEditSelectAll_Click");
				Assert.Equal(10, code.SelectionLength);
				h.Call("mnuEdit_Popup");
				Assert.True(h.Get<MenuItem>("mnuEditPaste").Enabled);
				// Paste replaces the whole selection, turning "alpha beta" into "beta".
				h.Call("mnuEditPaste_Click");
				Assert.Equal("beta", code.Text);
				h.Call("mnuEdit_Popup");
				// The Undo and Redo item texts name the last action, here Paste.
				Assert.Equal("Undo Paste", h.Get<MenuItem>("mnuEditUndo").Text);
				h.Call("mnuEditUndo_Click");
				Assert.Equal("alpha beta", code.Text);
				h.Call("mnuEdit_Popup");
				Assert.Equal("Redo Paste", h.Get<MenuItem>("mnuEditRedo").Text);
				h.Call("mnuEditRedo_Click");
				Assert.Equal("beta", code.Text);
				h.Call("mnuEditSelectAll_Click");
				h.Call("mnuEditCut_Click");
				Assert.Equal("", code.Text);
				h.Call("mnuEdit_Popup");
				Assert.Equal("Undo Cut", h.Get<MenuItem>("mnuEditUndo").Text);

				h.Call("txtCodeMenu_Popup");
				Assert.False(h.Get<MenuItem>("mnuItem_txtCodeMenu_Cut").Enabled);
				// The earlier Cut left "beta" on the clipboard, so this paste into the empty box
				// gives "beta". Select all, cut and two pastes then give "betabeta".
				h.Call("mnuItem_txtCodeMenu_Paste_Click");
				h.Call("mnuItem_txtCodeMenu_SelectAll_Click");
				h.Call("txtCodeMenu_Popup");
				Assert.True(h.Get<MenuItem>("mnuItem_txtCodeMenu_Copy").Enabled);
				h.Call("mnuItem_txtCodeMenu_Cut_Click");
				h.Call("mnuItem_txtCodeMenu_Paste_Click");
				h.Call("mnuItem_txtCodeMenu_Paste_Click");
				Assert.Equal("betabeta", code.Text);
				code.Select(0, 4);
				h.Call("mnuItem_txtCodeMenu_Copy_Click");
				Assert.Equal("beta", Clipboard.GetText());
			}
		}

		[Fact]
		public void FindDialogAndFindNextWrapAroundTheDocument()
		{
			using (FormHarness h = new FormHarness())
			{
				RichTextBox code = h.Get<RichTextBox>("txtCode");
				// Words start at 0 (Foo), 4 (foo), 8 (food), 13 (foo) and 17 (bar). With match
				// case and whole word on, only 4 and 13 match.
				code.Text = "Foo foo food\nfoo bar";
				h.Call("mnuEditFind_Click");
				frmFind find = Application.OpenForms.OfType<frmFind>().Single();
				Assert.True(find.Visible && !find.Modal);
				((TextBox)Field(find, "txtFindWhat")).Text = "foo";
				((CheckBox)Field(find, "chkMatchCase")).Checked = true;
				((CheckBox)Field(find, "chkMatchWholeWord")).Checked = true;
				Button next = (Button)Field(find, "btnFindNext");
				Func<int> click = () => { next.PerformClick(); Application.DoEvents(); return code.SelectionStart; };
				Assert.Equal(4, click());
				Assert.Equal(13, click());
				// A third Find Next runs past the last match. It leaves one message row with line
				// -1 and column 0, and the next click wraps back to 4 and clears it.
				click();
				Assert.Equal("Passed the end of the document.|-1|0", Assert.Single(Errors(h)));
				Assert.Equal(4, click());
				Assert.Empty(Errors(h));
				// The menu's Find Next is expected to stop at 8, the start of "food".
				h.Call("mnuEditFindNext_Click");
				Assert.Equal(8, code.SelectionStart);

				((CheckBox)Field(find, "chkMatchCase")).Checked = false;
				((CheckBox)Field(find, "chkSearchUp")).Checked = true;
				// Searching up without match case also counts "Foo", so from 8 the hits are 4 and
				// then 0. Going past the start wraps to 13 and selects the 3 letters of "foo".
				Assert.Equal(4, click());
				Assert.Equal(0, click());
				click();
				Assert.Equal("Passed the start of the document.|-1|0", Assert.Single(Errors(h)));
				Assert.Equal(13, click());
				Assert.Equal(3, code.SelectionLength);
				find.Close();
			}
		}

		[Fact]
		public void ToolsFontIsKeptForTheNextStartColourCodingAndClearing()
		{
			RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\DACBuilder");
			// Keeps the existing DACBuilder registry values so the finally block can restore them.
			// The font choice is saved under this key, which is how the second form gets it.
			var saved = key == null ? null : key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
			try
			{
				using (FormHarness h = new FormHarness())
				{
					h.Answer = f =>
					{
						FontDialog dialog = (FontDialog)Field(f, "owner");
						// Selects size 14 and Bold in the font dialog's private list boxes, then
						// presses its OK button.
						foreach (string list in new[] { "fontsizeListBox:14", "fontstyleListBox:Bold" })
						{
							ListBox box = (ListBox)Field(dialog, list.Split(':')[0]);
							box.SelectedIndex = box.FindStringExact(list.Split(':')[1]);
						}
						((Button)Field(dialog, "okButton")).PerformClick();
						return DialogResult.OK;
					};
					h.Call("mnuToolsFont_Click");
					Assert.Equal(14f, h.Get<RichTextBox>("txtCode").Font.Size);

					RichTextBox code = h.Get<RichTextBox>("txtCode");
					code.Text = "public int x;";
					h.Call("mnuToolsApplyColorCoding_Click");
					code.Select(0, 6);
					Assert.Equal(System.Drawing.Color.Blue.ToArgb(), code.SelectionColor.ToArgb());
					// Colour coding keeps the chosen font, so the keyword is both blue and bold.
					Assert.True(code.SelectionFont.Bold);
					// "public int x;" alone doesn't compile, which gives errors for Clear Errors
					// to remove.
					h.Call("mnuDACCompile_Click");
					Assert.NotEmpty(Errors(h));
					h.Call("mnuToolsClearErrors_Click");
					Assert.Empty(Errors(h));
					// Clear Text prompts because the text is unsaved, and Yes lets it clear.
					h.Answer = f => DialogResult.Yes;
					h.Call("mnuToolsClearText_Click");
					Assert.Equal("Current file is not saved! Continue anyway?", h.Dialogs.Last());
					Assert.Equal("", code.Text);
				}
				using (FormHarness h = new FormHarness())
				{
					System.Drawing.Font font = h.Get<RichTextBox>("txtCode").Font;
					// A new form starts with the font the first form saved.
					Assert.Equal(14f, font.Size);
					Assert.True(font.Bold);
				}
			}
			finally
			{
				// false means no exception is thrown when the key is absent. The saved values are
				// then written back into a fresh key.
				Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\DACBuilder", false);
				if (saved != null)
					using (key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\DACBuilder"))
						foreach (var value in saved) key.SetValue(value.Key, value.Value);
			}
		}

		[Fact]
		public void ConnectionStringItemFeedsNewConnectionWhichRewritesTheConfigAndRefreshesTables()
		{
			string config = Application.ExecutablePath + ".config", saved = File.ReadAllText(config);
			// Starting from SqlServer with an empty connection string shows that the new
			// connection writes both values.
			File.WriteAllText(config, "<configuration><appSettings><add key=\"DBType\" value=\"SqlServer\" /><add key=\"ConnectionString\" value=\"\" /></appSettings></configuration>");
			try
			{
				using (FormHarness h = new FormHarness())
				{
					h.Answer = f =>
					{
						System.Data.DataTable values = (System.Data.DataTable)Field(f, "dtParameters");
						// Only the database parameter is set. The other parts of the expected
						// string come from the MySql item's own defaults, and the result lands in
						// txtCode.
						values.Select("name = 'database'")[0]["value"] = "backend_i7";
						((Button)Field(f, "btnOK")).PerformClick();
						return DialogResult.OK;
					};
					MenuItem mysql = h.Get<MenuItem>("mnuToolsConnectionStrings").MenuItems.Cast<MenuItem>().Single(m => m.Text == "MySql");
					h.Call("mnuToolsConnectionStringsItems_Click", mysql, EventArgs.Empty);
					string connection = h.Code;
					Assert.Equal("Server=127.0.0.1;Port=3306;Database=backend_i7;User ID=backend;Password=backend;", connection);

					h.Answer = f =>
					{
						((ComboBox)Field(f, "cboDBType")).SelectedItem = DBTypes.Mysql;
						((TextBox)Field(f, "txtConnectionString")).Text = connection;
						((Button)Field(f, "btnOK")).PerformClick();
						return DialogResult.OK;
					};
					// With Mysql and the built string confirmed, the form rewrites both
					// appSettings and is expected to reload cboTables from that database.
					h.Call("mnuToolsNewConnection_Click");
					Assert.Empty(Errors(h));
					System.Xml.XmlDocument written = new System.Xml.XmlDocument();
					written.Load(config);
					Assert.Equal("Mysql", written.SelectSingleNode("//add[@key='DBType']/@value").Value);
					Assert.Equal(connection, written.SelectSingleNode("//add[@key='ConnectionString']/@value").Value);
					System.Data.DataTable tables = (System.Data.DataTable)h.Get<ComboBox>("cboTables").DataSource;
					Assert.Equal(new object[] { "Item" }, tables.Rows.Cast<System.Data.DataRow>().Select(r => r["Name"]).ToArray());
				}
			}
			finally
			{
				File.WriteAllText(config, saved);
			}
		}

		[Fact]
		public void GenerateResourcesKeepsDataAndXmlViewsInStepAndSavesAndOpens()
		{
			string resx = Path.Combine(Dir, "r.resx");
			using (FormHarness h = new FormHarness())
			{
				h.Call("mnuDACGenerateResources_Click");
				frmResources form = Application.OpenForms.OfType<frmResources>().Single();
				RichTextBox xml = (RichTextBox)Field(form, "rtfResources");
				DataGrid grid = (DataGrid)Field(form, "dgResources");
				System.Data.DataView rows = (System.Data.DataView)grid.DataSource;
				Assert.Contains("text/microsoft-resx", xml.Text);
				// A row added in the grid shows up in the XML view straight away.
				System.Data.DataRowView row = rows.AddNew();
				row["name"] = "Greeting";
				row["value"] = "Hello";
				row.EndEdit();
				Assert.Contains("<data name=\"Greeting\"><value>Hello</value></data>", xml.Text);

				Call(form, "mnuResourcesXML_Click");
				xml.Text = xml.Text.Replace("Hello", "Hi");
				// Switching back to Data parses the edited XML, so the grid now shows "Hi".
				Call(form, "mnuResourcesData_Click");
				rows = (System.Data.DataView)grid.DataSource;
				Assert.Equal("Hi", rows[0]["value"]);
				h.Answer = Choose(resx);
				Call(form, "mnuResourcesSave_Click");
				Assert.Contains("<value>Hi</value>", File.ReadAllText(resx));

				Call(form, "mnuResourcesXML_Click");
				xml.Text = xml.Text.Replace("Hi", "Hey");
				Call(form, "mnuResourcesSave_Click");
				Assert.Contains("<value>Hey</value>", File.ReadAllText(resx));

				// New empties both views. Answer still chooses r.resx, so Open reloads the saved
				// "Hey".
				Call(form, "mnuResourcesNew_Click");
				Assert.Equal(0, ((System.Data.DataView)grid.DataSource).Count);
				Assert.DoesNotContain("Greeting", xml.Text);
				Call(form, "mnuResourcesOpen_Click");
				Assert.Equal("Hey", ((System.Data.DataView)grid.DataSource)[0]["value"]);
				Assert.Contains("Greeting", xml.Text);
				string copy = Path.Combine(Dir, "copy.resx");
				h.Answer = Choose(copy);
				Call(form, "mnuResourcesSaveAs_Click");
				Assert.Contains("<value>Hey</value>", File.ReadAllText(copy));

				// A broken edit or file shows its error and leaves the document as it was.
				Call(form, "mnuResourcesXML_Click");
				xml.Text = "<root";
				// The unparsable XML is expected to be reported and the last good document kept,
				// which Save As then writes to kept.resx.
				Call(form, "mnuResourcesData_Click");
				string kept = Path.Combine(Dir, "kept.resx");
				h.Answer = Choose(kept);
				Call(form, "mnuResourcesSaveAs_Click");
				Assert.Contains("<value>Hey</value>", File.ReadAllText(kept));
				string bad = Path.Combine(Dir, "bad.resx");
				File.WriteAllText(bad, "<root>");
				h.Answer = Choose(bad);
				// Opening a malformed file also leaves the document as it was, and kept.resx stays
				// the current file. Deleting kept.resx and saving again proves that.
				Call(form, "mnuResourcesOpen_Click");
				File.Delete(kept);
				Call(form, "mnuResourcesSave_Click");
				Assert.Contains("<value>Hey</value>", File.ReadAllText(kept));
				form.Close();
			}
		}
	}
}
