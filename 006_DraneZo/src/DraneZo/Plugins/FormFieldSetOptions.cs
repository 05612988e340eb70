/*
 * Adds a rectangle to the shared field settings; it is applied after them, and only when not null.
 */
using DraneZo.Drawing;
using DraneZo.Forms;

namespace DraneZo.Plugins;

public class FormFieldSetOptions : FormFieldOptions
{
    public Rectangle Rect { get; set; }

    internal override void ApplyTo(Field field)
    {
        base.ApplyTo(field);

        if (Rect != null)
        {
            field.Rect = Rect;
        }
    }
}
