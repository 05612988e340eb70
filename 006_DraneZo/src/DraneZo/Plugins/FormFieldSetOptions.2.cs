using DraneZo.Forms;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents the options that describes the details of the form field to be changed.
    /// </summary>
    public class FormFieldSetOptions : FormFieldOptions
    {
        /// <summary>
        /// Gets and sets an option that specifies the location of the form field annotation.
        /// </summary>
        public Rectangle Rect { get; set; }

        /// <summary>
        /// Applies the shared options first, then moves the field only when Rect is given. A null
        /// Rect keeps the field's current location.
        /// </summary>
        internal override void ApplyToField(Field targetField)
        {
            base.ApplyToField(targetField);

            if (this.Rect != null)
            {
                targetField.Rect = this.Rect;
            }
        }
    }
}
