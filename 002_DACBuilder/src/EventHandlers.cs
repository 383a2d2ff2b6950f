/*
 * Declares shared types: the ObjectTypes codes for generated output, grouped in numeric bands
 * (1–5, 20–70, 100–130, 200–400) with None as -1; the event delegates used by the
 * connection-string, text-search and parameter dialogs; a struct carrying search settings; and the
 * value kinds for custom fields.
 */
namespace DACBuilder {
  #region enum ObjectTypes
  public enum ObjectTypes {
    None            = -1,
    CSharp_DAC      = 1,
    VisualBasic_DAC = 2,
    JScript_DAC     = 3,
    VJSharp_DAC     = 4,
    VisualC_DAC     = 5,

    PHP_DAC         = 100,
    VB60_DAC        = 110,
    VBScript_DAC    = 120,
    COMJScript_DAC  = 130,

    UI_ASPX         = 20,
    UI_ASCX         = 30,
    UI_HTML         = 40,
    UI_DAC          = 50,
    UI_RESX         = 60,
    UI_WIN          = 70,
    SQL             = 200,
    XML             = 300,
    XSD             = 400
  }
  #endregion

  #region ObjectView
  public delegate void GetConnStringEventHandler(object sender, GetConnStringEventArgs e);
  #endregion

  #region SearchParams
  /// <summary>
  /// The fields line up with the arguments of RichTextBox.Find(string, int, int, RichTextBoxFinds):
  /// text, start index, end index and match options.
  /// </summary>
  public struct SearchTextParams {
    public string FindWhat;
    public int SearchStart;
    public int SearchEnd;
    public System.Windows.Forms.RichTextBoxFinds FindOptions;
  }

  public delegate void SearchTextEventHandler(object sender, SearchTextEventArgs e);
  #endregion

  #region frmParameters
  public delegate void SelectParametersEventHandler(object sender, SelectParametersEventArgs e);
  #endregion
}

namespace DACBuilder.CustomFields {
  #region CustomFieldsType
  public enum CustomFieldsType {
    String = 1,
    /// <summary>
    /// Members after String count up implicitly: DateTime is 2, Decimal 3, Integer 4, Bool 5,
    /// ValueList 6.
    /// </summary>
    DateTime,
    Decimal,
    Integer,
    Bool,
    ValueList
  }
  #endregion
}
