using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Specifies options for setting a PDF form field's properties, including appearance, behavior, and metadata attributes.
    /// </summary>
    public class FormFieldSetOptions : FormFieldOptions
    {
        /// <summary>
        /// Gets or sets the location and size of a field on page (in points).
        /// </summary>
        public Rectangle? Rect { get; set; }
        
        /// <summary>
        /// The base options are applied first and the rectangle last; a null Rect leaves the
        /// field's current location and size as they are.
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
