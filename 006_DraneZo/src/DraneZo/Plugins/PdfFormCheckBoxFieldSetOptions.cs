namespace DraneZo.Plugins
{
  using DraneZo.Forms;

  /// <summary>
  /// Represents form check box field set options.
  /// </summary>
  public class PdfFormCheckBoxFieldSetOptions : PdfFormFieldSetOptions
  {
    /// <summary>
    /// Gets or sets a value indicating whether the check box displays as checked.
    /// </summary>
    public bool? Checked { get; set; }

    /// <summary>
    /// Gets or sets the style of the check box.
    /// </summary>
    public BoxStyle? Style { get; set; }

    internal override void ApplyTo(DraneZo.Forms.Field field)
    {
      // Common properties, including the static library settings, are applied before the check-box
      // specific ones.
      base.ApplyTo(field);

      // On a field that is not a CheckboxField, Checked and Style are silently ignored, but the
      // base options still apply.
      if (field is CheckboxField checkBox)
      {
        if (Checked.HasValue)
        {
          checkBox.Checked = Checked.Value;
        }

        if (Style.HasValue)
        {
          checkBox.Style = Style.Value;
        }
      }

      // The appearance is regenerated for every field passed in, whether or not it is a check box.
      field.UpdateAppearance();
    }
  }
}
