/*
 * Field settings used when changing existing fields, adding an optional rectangle that is applied
 * after the common settings only when it is not null.
 */
using DraneZo.Forms;

namespace DraneZo.LowCode;

public class FormFieldSetOptions : FormFieldOptions
{
    private Rectangle? _rect;

    public Rectangle? Rect
    {
        get => _rect;
        set => _rect = value;
    }

    internal override void ApplyToField(Field field)
    {
        base.ApplyToField(field);
        if (Rect != null)
        {
            field.Rect = Rect;
        }
    }
}
