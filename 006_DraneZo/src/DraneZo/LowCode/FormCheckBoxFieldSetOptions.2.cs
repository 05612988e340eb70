using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// Options for setting a checkbox field.
/// </summary>
public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
{
    /// <summary>
    /// Gets or sets the checked status of the checkbox.
    /// </summary>
    public bool? Checked { get; set; }

    /// <summary>
    /// Gets or sets the style of the checkbox.
    /// </summary>
    public BoxStyle? Style { get; set; }

    /// <summary>
    /// Shared options are applied first. Checked and Style affect only checkbox fields, while the
    /// appearance reset at the end runs for every field type.
    /// </summary>
    internal override void ApplyToField(Field field)
    {
        base.ApplyToField(field);
        if (field is CheckboxField checkbox)
        {
            if (Checked != null)
            {
                checkbox.Checked = Checked.Value;
            }

            if (Style != null)
            {
                checkbox.Style = Style.Value;
            }
        }

        field.ResetAppearanceOnSet();
    }
}
