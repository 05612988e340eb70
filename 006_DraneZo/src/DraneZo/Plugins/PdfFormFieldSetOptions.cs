/*
 * Base settings for changing an existing form field; its ApplyTo runs the inherited step and then
 * replaces the field's rectangle only when Rect is not null.
 */
namespace DraneZo.Plugins
{
    public class PdfFormFieldSetOptions : FieldOptions
    {
        private Rectangle rect;


        public Rectangle Rect
        {
            get
            {
                return rect;
            }
            set
            {
                rect = value;
            }
        }


        /// <summary>
        /// Subclasses call this first and then add their own type-specific values.
        /// </summary>
        internal override void ApplyTo(DraneZo.Forms.Field field)
        {
            base.ApplyTo(field);


            if (Rect != null)
            {
                field.Rect = Rect;
            }
        }
    }
}
