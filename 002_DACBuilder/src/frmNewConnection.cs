/*
 * The dialog opens on the type and connection string given to its constructor and hands the user's
 * choice to the GetConnString subscriber on OK; Cancel ends it with DialogResult.Cancel and raises
 * nothing.
 */
using Framework.DACCreator;

namespace DACBuilder {
  /// <summary>
  /// Asks for a database type and a connection string. OK raises GetConnString with both, then
  /// closes the dialog with OK.
  /// </summary>
  public class frmNewConnection : System.Windows.Forms.Form {
    private System.Windows.Forms.Label lblDBType;
    private System.Windows.Forms.ComboBox cboDBType;
    private System.Windows.Forms.Label lblConnectionString;
    private System.Windows.Forms.TextBox txtConnectionString;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnCancel;

    public event GetConnStringEventHandler GetConnString;

    public frmNewConnection(DBTypes dbType, string connectionString) {
      InitializeComponent();
      // The items are the DBTypes values themselves, which is what lets btnOK_Click cast
      // SelectedItem straight back to DBTypes.
      this.cboDBType.Items.AddRange(new object[] {DBTypes.SqlServer, DBTypes.Mysql, DBTypes.Access});
      // Mssql selects the SqlServer item, since the two names box the same value and the lookup
      // compares by value.
      this.cboDBType.SelectedItem = dbType;
      this.txtConnectionString.Text = connectionString;
    }

    private void InitializeComponent() {
      this.lblDBType = new System.Windows.Forms.Label();
      this.cboDBType = new System.Windows.Forms.ComboBox();
      this.lblConnectionString = new System.Windows.Forms.Label();
      this.txtConnectionString = new System.Windows.Forms.TextBox();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      this.lblDBType.Location = new System.Drawing.Point(8, 12);
      this.lblDBType.Size = new System.Drawing.Size(110, 16);
      this.lblDBType.Text = "Database type:";
      this.cboDBType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboDBType.Location = new System.Drawing.Point(120, 8);
      this.cboDBType.Size = new System.Drawing.Size(160, 21);
      this.lblConnectionString.Location = new System.Drawing.Point(8, 40);
      this.lblConnectionString.Size = new System.Drawing.Size(110, 16);
      this.lblConnectionString.Text = "Connection string:";
      this.txtConnectionString.Location = new System.Drawing.Point(120, 36);
      this.txtConnectionString.Size = new System.Drawing.Size(360, 20);
      this.btnOK.Location = new System.Drawing.Point(320, 68);
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.Text = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(405, 68);
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.Text = "Cancel";
      this.AcceptButton = this.btnOK;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(488, 100);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblDBType, this.cboDBType, this.lblConnectionString, this.txtConnectionString, this.btnOK, this.btnCancel});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Text = "New Connection";
      this.ResumeLayout(false);
    }

    /// <summary>
    /// The event fires before Close, so the owner has both values when ShowDialog returns.
    /// </summary>
    private void btnOK_Click(object sender, System.EventArgs e) {
      // With no subscriber the dialog still closes with OK, so the owner gets OK but no values.
      if (this.GetConnString != null)
        this.GetConnString(this, new GetConnStringEventArgs((DBTypes)this.cboDBType.SelectedItem, this.txtConnectionString.Text));
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.Close();
    }
  }

  public class GetConnStringEventArgs : System.EventArgs {
    public readonly DBTypes DBType;
    public readonly string ConnectionString;

    public GetConnStringEventArgs(DBTypes dbType, string connectionString) {
      this.DBType = dbType;
      this.ConnectionString = connectionString;
    }
  }
}
