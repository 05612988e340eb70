using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// Defines parameters of the <see cref="CheckboxField" /> object.
/// </summary>
public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
{
    private bool? _checked;
    private BoxStyle? _style;

    /// <summary>
    /// Defines if the checkbox is checked.
    /// </summary>
    public bool? Checked
    {
        get => _checked;
        set => _checked = value;
    }
    
    /// <summary>
    /// Defines style of the checkbox.
    /// </summary>
    public BoxStyle? Style
    {
        get => _style;
        set => _style = value;
    }

    /// <summary>
    /// Base settings are applied first, then only the checkbox values that were given. A null
    /// Checked or Style leaves that value of the field as it is.
    /// </summary>
    internal override void ApplyToField(Forms.Field field)
    {
        base.ApplyToField(field);
        if (field is CheckboxField checkBoxField)
        {
            if (Checked.HasValue)
            {
                checkBoxField.Checked = Checked.Value;
            }
            
            if (Style.HasValue)
            {
                checkBoxField.Style = Style.Value;
            }
        }
        
        // Runs for every field passed in, checkbox or not, so a base-only change is still redrawn.
        field.UpdateAppearance();
    }
}
