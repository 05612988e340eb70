using DraneZo.Forms;

namespace DraneZo.LowCode
{
  /// <summary>
  /// Options for creating a checkbox form field in PDF using DraneZo Low-Code.
  /// It describes the checkbox’s initial checked state and its visual style, and
  /// inherits common field configuration from FormFieldCreateOptions.
  /// </summary>
  public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
  {
    /// <summary>
    /// Both values are nullable, so null means not specified, which is distinct from false or from
    /// an explicit style.
    /// </summary>
    private bool? isChecked;
    private DraneZo.Forms.BoxStyle? style;

    /// <summary>Gets or sets a value indicating whether this flag is checked.</summary>
    public bool? Checked
    {
      get => this.isChecked;
      set => this.isChecked = value;
    }

    /// <summary>Gets or sets the style.</summary>
    public DraneZo.Forms.BoxStyle? Style
    {
      get => this.style;
      set => this.style = value;
    }
  }
}
