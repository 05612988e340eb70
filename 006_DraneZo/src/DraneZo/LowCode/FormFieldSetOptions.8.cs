/*
 * Adds a rectangle to the base field options. It is applied after the inherited settings, and only
 * when Rect is not null.
 */
using DraneZo.Forms;

namespace DraneZo.LowCode
{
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
}
