using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// Options for setting of form field.
/// </summary>
public class FormFieldSetOptions : FormFieldOptions
{
    /// <summary>
    /// Gets or sets the rectangle of the form field.
    /// </summary>
    public Rectangle Rect { get; set; }

    /// <summary>
    /// Rect is applied after the shared options, and a null Rect keeps the field's current
    /// rectangle.
    /// </summary>
    internal override void ApplyToField(Field field)
    {
        base.ApplyToField(field);
        if (Rect != null)
        {
            field.Rect = Rect;
        }
    }
}
