/*
 * Edits a .resx XML document in two views that can be switched: a grid bound to the first table of
 * the document's DataSet, and a rich text box holding the raw XML. Every load or parse first reads
 * the schema from Templates\template.resx, which is also the content shown on startup and after
 * New. Grid row changes and deletes rewrite the text view at once. Text edits only set bIsDirty,
 * and are parsed back into a new document when switching to Data or saving from the XML view.
 * CurrentFile decides whether Save writes directly or asks for a name.
 */
namespace DACBuilder {
  public class frmResources : System.Windows.Forms.Form {
    private System.Windows.Forms.Panel pnlGrid;
    private System.Windows.Forms.Panel pnlText;
    private System.Windows.Forms.DataGrid dgResources;
    private System.Windows.Forms.RichTextBox rtfResources;

    private string templatesPath;
    /// <summary>
    /// Replaced as a whole on each successful load or parse; the grid binding and row handlers are
    /// attached again to each new instance.
    /// </summary>
    private System.Xml.XmlDataDocument doc;
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem mnuResources;
    private System.Windows.Forms.MenuItem mnuResourcesXML;
    private System.Windows.Forms.MenuItem mnuResourcesData;
    private System.Windows.Forms.MenuItem mnuResourcesBar1;
    private System.Windows.Forms.MenuItem mnuResourcesSave;
    private System.Windows.Forms.MenuItem mnuResourcesSaveAs;
    private System.Windows.Forms.MenuItem mnuResourcesOpen;
    private System.Windows.Forms.MenuItem mnuResourcesNew;
    /// <summary>
    /// True when the text view holds edits not yet parsed into doc.
    /// </summary>
    private bool bIsDirty = false;
    /// <summary>
    /// Empty means no save target, which sends Save through Save as.
    /// </summary>
    private string CurrentFile = string.Empty;
    
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public frmResources() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // The trailing backslash lets file names be appended directly, as with "template.resx".
      this.templatesPath = System.Windows.Forms.Application.StartupPath + @"\Templates\";
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.pnlGrid = new System.Windows.Forms.Panel();
      this.dgResources = new System.Windows.Forms.DataGrid();
      this.pnlText = new System.Windows.Forms.Panel();
      this.rtfResources = new System.Windows.Forms.RichTextBox();
      this.mainMenu = new System.Windows.Forms.MainMenu();
      this.mnuResources = new System.Windows.Forms.MenuItem();
      this.mnuResourcesData = new System.Windows.Forms.MenuItem();
      this.mnuResourcesXML = new System.Windows.Forms.MenuItem();
      this.mnuResourcesBar1 = new System.Windows.Forms.MenuItem();
      this.mnuResourcesSave = new System.Windows.Forms.MenuItem();
      this.mnuResourcesSaveAs = new System.Windows.Forms.MenuItem();
      this.mnuResourcesOpen = new System.Windows.Forms.MenuItem();
      this.mnuResourcesNew = new System.Windows.Forms.MenuItem();
      this.pnlGrid.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgResources)).BeginInit();
      this.pnlText.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnlGrid
      // 
      this.pnlGrid.Controls.Add(this.dgResources);
      this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlGrid.Location = new System.Drawing.Point(0, 0);
      this.pnlGrid.Name = "pnlGrid";
      this.pnlGrid.Size = new System.Drawing.Size(824, 266);
      this.pnlGrid.TabIndex = 0;
      // 
      // dgResources
      // 
      this.dgResources.DataMember = "";
      this.dgResources.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgResources.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dgResources.Location = new System.Drawing.Point(0, 0);
      this.dgResources.Name = "dgResources";
      this.dgResources.Size = new System.Drawing.Size(824, 266);
      this.dgResources.TabIndex = 0;
      // 
      // pnlText
      // 
      this.pnlText.Controls.Add(this.rtfResources);
      this.pnlText.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlText.Location = new System.Drawing.Point(0, 0);
      this.pnlText.Name = "pnlText";
      this.pnlText.Size = new System.Drawing.Size(824, 266);
      this.pnlText.TabIndex = 1;
      this.pnlText.Visible = false;
      // 
      // rtfResources
      // 
      this.rtfResources.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rtfResources.Location = new System.Drawing.Point(0, 0);
      this.rtfResources.Name = "rtfResources";
      this.rtfResources.Size = new System.Drawing.Size(824, 266);
      this.rtfResources.TabIndex = 0;
      this.rtfResources.Text = "";
      this.rtfResources.TextChanged += new System.EventHandler(this.rtfResources_TextChanged);
      // 
      // mainMenu
      // 
      this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                              this.mnuResources});
      // 
      // mnuResources
      // 
      this.mnuResources.Index = 0;
      this.mnuResources.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                  this.mnuResourcesNew,
                                                                                  this.mnuResourcesSave,
                                                                                  this.mnuResourcesSaveAs,
                                                                                  this.mnuResourcesOpen,
                                                                                  this.mnuResourcesBar1,
                                                                                  this.mnuResourcesData,
                                                                                  this.mnuResourcesXML});
      this.mnuResources.Text = "Resources";
      // 
      // mnuResourcesData
      // 
      this.mnuResourcesData.Index = 5;
      this.mnuResourcesData.Text = "Data";
      this.mnuResourcesData.Click += new System.EventHandler(this.mnuResourcesData_Click);
      // 
      // mnuResourcesXML
      // 
      this.mnuResourcesXML.Index = 6;
      this.mnuResourcesXML.Text = "XML";
      this.mnuResourcesXML.Click += new System.EventHandler(this.mnuResourcesXML_Click);
      // 
      // mnuResourcesBar1
      // 
      this.mnuResourcesBar1.Index = 4;
      this.mnuResourcesBar1.Text = "-";
      // 
      // mnuResourcesSave
      // 
      this.mnuResourcesSave.Index = 1;
      this.mnuResourcesSave.Text = "Save";
      this.mnuResourcesSave.Click += new System.EventHandler(this.mnuResourcesSave_Click);
      // 
      // mnuResourcesSaveAs
      // 
      this.mnuResourcesSaveAs.Index = 2;
      this.mnuResourcesSaveAs.Text = "Save as...";
      this.mnuResourcesSaveAs.Click += new System.EventHandler(this.mnuResourcesSaveAs_Click);
      // 
      // mnuResourcesOpen
      // 
      this.mnuResourcesOpen.Index = 3;
      this.mnuResourcesOpen.Text = "Open...";
      this.mnuResourcesOpen.Click += new System.EventHandler(this.mnuResourcesOpen_Click);
      // 
      // mnuResourcesNew
      // 
      this.mnuResourcesNew.Index = 0;
      this.mnuResourcesNew.Text = "New";
      this.mnuResourcesNew.Click += new System.EventHandler(this.mnuResourcesNew_Click);
      // 
      // frmResources
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(824, 266);
      this.Controls.Add(this.pnlText);
      this.Controls.Add(this.pnlGrid);
      this.Menu = this.mainMenu;
      this.Name = "frmResources";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Resources";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Load += new System.EventHandler(this.frmResources_Load);
      this.pnlGrid.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgResources)).EndInit();
      this.pnlText.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    private void frmResources_Load(object sender, System.EventArgs e) {
      this.pnlText.Visible = false;
      this.GenerateResource(this.templatesPath + "template.resx");
      this.GetXml();
    }

    #region methods
    /// <summary>
    /// Returns false, keeping the current document, when the file does not load.
    /// </summary>
    private bool GenerateResource(string fileName) {
      try {
        System.Xml.XmlDataDocument loaded = new System.Xml.XmlDataDocument();
        // With no resolver, external references in the XML, such as DTDs, are not fetched while
        // loading.
        loaded.XmlResolver = null;
        // The schema must be in the DataSet before Load so the XML maps onto typed tables;
        // Tables[0] is the first table it defines.
        loaded.DataSet.ReadXmlSchema(this.templatesPath + "template.resx");
        loaded.Load(fileName);
        this.doc = loaded;
        // Handlers are attached after Load, so filling the table from the file does not trigger
        // GetXml on every row.
        this.doc.DataSet.Tables[0].RowChanged += new System.Data.DataRowChangeEventHandler(this.frmResources_RowChanged);
        this.doc.DataSet.Tables[0].RowDeleted += new System.Data.DataRowChangeEventHandler(this.frmResources_RowDeleted);
        this.dgResources.DataSource = this.doc.DataSet.Tables[0].DefaultView;
        this.GetXml();
        return true;
      } catch (System.Exception ex) {
        // Shows one message box per exception, from the outer one down to the innermost cause.
        for (System.Exception e = ex; e != null; e = e.InnerException)
          System.Windows.Forms.MessageBox.Show(e.Message);
        return false;
      }
    }

    /// <summary>
    /// Setting Text raises rtfResources_TextChanged; bIsDirty is cleared after it, since the text
    /// came from the document.
    /// </summary>
    private void GetXml() {
      this.rtfResources.Text = this.doc.OuterXml;
      this.bIsDirty = false;
    }

    /// <summary>
    /// Rebuilds the document from the text view. bIsDirty is cleared only on success, so after a
    /// parse error the next switch to Data tries again; the document stays as it was till then.
    /// </summary>
    private void SetXml() {
      try {
        System.Xml.XmlDataDocument parsed = new System.Xml.XmlDataDocument();
        parsed.XmlResolver = null;
        parsed.DataSet.ReadXmlSchema(this.templatesPath + "template.resx");
        // A parse failure throws before doc is replaced, so the grid keeps showing the previous
        // document.
        parsed.LoadXml(this.rtfResources.Text);
        this.doc = parsed;
        this.doc.DataSet.Tables[0].RowChanged += new System.Data.DataRowChangeEventHandler(this.frmResources_RowChanged);
        this.doc.DataSet.Tables[0].RowDeleted += new System.Data.DataRowChangeEventHandler(this.frmResources_RowDeleted);
        this.dgResources.DataSource = this.doc.DataSet.Tables[0].DefaultView;
        this.bIsDirty = false;
      } catch (System.Exception ex) {
        for (System.Exception e = ex; e != null; e = e.InnerException)
          System.Windows.Forms.MessageBox.Show(e.Message);
      }
    }

    private void SaveFile() {
      System.Windows.Forms.SaveFileDialog DialogSaveAs = new System.Windows.Forms.SaveFileDialog();
      DialogSaveAs.Title    = "Save ResX file";
      DialogSaveAs.Filter   = "ResX files (*.resx)|*.resx";
      if(DialogSaveAs.ShowDialog()==System.Windows.Forms.DialogResult.OK) {
        // CurrentFile takes the chosen name before the write, so later Saves target it whichever
        // way this write ends.
        this.CurrentFile = DialogSaveAs.FileName;
        if(this.CurrentFile!="") {
          try {
            this.doc.Save(this.CurrentFile);
          } catch(System.Exception ex) {
            for(System.Exception e = ex; e != null; e = e.InnerException)
              System.Windows.Forms.MessageBox.Show(e.Message);
          }
        }
      }
      // Reached whether the dialog was confirmed or cancelled.
      DialogSaveAs.Dispose();
    }

    private void OpenFile() {
      System.Windows.Forms.OpenFileDialog DialogOpen = new System.Windows.Forms.OpenFileDialog();
      DialogOpen.Title    = "Open ResX file";
      DialogOpen.Filter   = "ResX files (*.resx)|*.resx";
      if(DialogOpen.ShowDialog()==System.Windows.Forms.DialogResult.OK) {
        if(DialogOpen.FileName!="") {
          // Set only when the file loaded, so a later Save does not write over it.
          if(this.GenerateResource(DialogOpen.FileName))
            this.CurrentFile = DialogOpen.FileName;
        }
      }
      DialogOpen.Dispose();
    }
    #endregion

    /// <summary>
    /// Keeps the text view in step with the grid; GetXml also clears bIsDirty, so text edits that
    /// failed to parse are replaced by the document's XML here.
    /// </summary>
    private void frmResources_RowChanged(object sender, System.Data.DataRowChangeEventArgs e) {
      this.GetXml();
    }

    private void frmResources_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e) {
      this.GetXml();
    }

    /// <summary>
    /// Fires for programmatic assignments too, which is why GetXml clears the flag right after
    /// setting Text.
    /// </summary>
    private void rtfResources_TextChanged(object sender, System.EventArgs e) {
      this.bIsDirty = true;
    }

    /// <summary>
    /// The panels switch before parsing, so after a parse error the grid is visible with the old
    /// document and bIsDirty stays true.
    /// </summary>
    private void mnuResourcesData_Click(object sender, System.EventArgs e) {
      this.pnlText.Visible = false;
      this.pnlGrid.Visible = true;
      if(this.bIsDirty)
        this.SetXml();
    }

    /// <summary>
    /// No conversion is needed in this direction, because every grid change has already been
    /// written to the text by GetXml.
    /// </summary>
    private void mnuResourcesXML_Click(object sender, System.EventArgs e) {
      this.pnlText.Visible = true;
      this.pnlGrid.Visible = false;
    }

    private void mnuResourcesSave_Click(object sender, System.EventArgs e) {
      // An edit in the XML view reaches the document first. With no current file, Save falls back to Save as.
      if(this.pnlText.Visible && this.bIsDirty)
        this.SetXml();
      if(this.CurrentFile!="") {
        try {
          this.doc.Save(this.CurrentFile);
        } catch(System.Exception ex) {
          for(System.Exception exept = ex; exept != null; exept = exept.InnerException)
            System.Windows.Forms.MessageBox.Show(exept.Message);
        }
      } else
        this.mnuResourcesSaveAs_Click(sender, e);
    }

    private void mnuResourcesSaveAs_Click(object sender, System.EventArgs e) {
      // The text is parsed first so the saved document includes edits made in the XML view.
      if(this.pnlText.Visible && this.bIsDirty)
        this.SetXml();
      this.SaveFile();
    }

    private void mnuResourcesOpen_Click(object sender, System.EventArgs e) {
      this.OpenFile();
    }

    /// <summary>
    /// Reloads the template as a fresh document; clearing CurrentFile makes the next Save ask for a
    /// name rather than write over the previously opened file.
    /// </summary>
    private void mnuResourcesNew_Click(object sender, System.EventArgs e) {
      this.GenerateResource(this.templatesPath + "template.resx");
      this.CurrentFile = string.Empty;
    }
  }
}
