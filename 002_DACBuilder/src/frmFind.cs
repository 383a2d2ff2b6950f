/*
 * Nothing here searches: Find Next, or Enter since it is the AcceptButton, packs the typed text
 * and the three check boxes into a SearchTextEventArgs for the SearchText subscriber, and the form
 * keeps no state between clicks.
 */
namespace DACBuilder {
  /// <summary>
  /// Modeless Find dialog. Find Next raises SearchText with the text and the options; the owner
  /// does the search.
  /// </summary>
  public class frmFind : System.Windows.Forms.Form {
    private System.Windows.Forms.Label lblFindWhat;
    private System.Windows.Forms.TextBox txtFindWhat;
    private System.Windows.Forms.CheckBox chkMatchCase;
    private System.Windows.Forms.CheckBox chkMatchWholeWord;
    private System.Windows.Forms.CheckBox chkSearchUp;
    private System.Windows.Forms.Button btnFindNext;
    private System.Windows.Forms.Button btnCancel;

    public event SearchTextEventHandler SearchText;

    public frmFind() {
      InitializeComponent();
    }

    private void InitializeComponent() {
      this.lblFindWhat = new System.Windows.Forms.Label();
      this.txtFindWhat = new System.Windows.Forms.TextBox();
      this.chkMatchCase = new System.Windows.Forms.CheckBox();
      this.chkMatchWholeWord = new System.Windows.Forms.CheckBox();
      this.chkSearchUp = new System.Windows.Forms.CheckBox();
      this.btnFindNext = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      this.lblFindWhat.Location = new System.Drawing.Point(8, 12);
      this.lblFindWhat.Size = new System.Drawing.Size(64, 16);
      this.lblFindWhat.Text = "Find what:";
      this.txtFindWhat.Location = new System.Drawing.Point(76, 8);
      this.txtFindWhat.Size = new System.Drawing.Size(200, 20);
      this.chkMatchCase.Location = new System.Drawing.Point(8, 40);
      this.chkMatchCase.Size = new System.Drawing.Size(120, 20);
      this.chkMatchCase.Text = "Match case";
      this.chkMatchWholeWord.Location = new System.Drawing.Point(8, 62);
      this.chkMatchWholeWord.Size = new System.Drawing.Size(140, 20);
      this.chkMatchWholeWord.Text = "Match whole word";
      this.chkSearchUp.Location = new System.Drawing.Point(8, 84);
      this.chkSearchUp.Size = new System.Drawing.Size(120, 20);
      this.chkSearchUp.Text = "Search up";
      this.btnFindNext.Location = new System.Drawing.Point(288, 8);
      this.btnFindNext.Size = new System.Drawing.Size(80, 23);
      this.btnFindNext.Text = "Find Next";
      this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
      this.btnCancel.Location = new System.Drawing.Point(288, 38);
      this.btnCancel.Size = new System.Drawing.Size(80, 23);
      this.btnCancel.Text = "Cancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      this.AcceptButton = this.btnFindNext;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(376, 112);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblFindWhat, this.txtFindWhat, this.chkMatchCase, this.chkMatchWholeWord, this.chkSearchUp, this.btnFindNext, this.btnCancel});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Text = "Find";
      this.ResumeLayout(false);
    }

    private void btnFindNext_Click(object sender, System.EventArgs e) {
      // The event is skipped when no handler is attached or the box is empty, so a handler never
      // gets an empty FindWhat.
      if (this.SearchText != null && this.txtFindWhat.Text != string.Empty)
        this.SearchText(this, new SearchTextEventArgs(this.txtFindWhat.Text, this.chkMatchCase.Checked, this.chkMatchWholeWord.Checked, this.chkSearchUp.Checked));
    }

    private void btnCancel_Click(object sender, System.EventArgs e) {
      // Escape lands here too, as btnCancel is the CancelButton.
      this.Close();
    }
  }

  public class SearchTextEventArgs : System.EventArgs {
    public readonly string FindWhat;
    public readonly bool MatchCase;
    public readonly bool MatchWholeWord;
    public readonly bool SearchUp;

    public SearchTextEventArgs(string findWhat, bool matchCase, bool matchWholeWord, bool searchUp) {
      this.FindWhat = findWhat;
      this.MatchCase = matchCase;
      this.MatchWholeWord = matchWholeWord;
      this.SearchUp = searchUp;
    }
  }
}
