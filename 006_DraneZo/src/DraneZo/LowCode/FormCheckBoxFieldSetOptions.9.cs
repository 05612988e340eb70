/*
 * Applies optional checkbox settings to an existing form field after the shared field settings
 * from the base options.
 */
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
    {
        /// <summary>
        /// Determines if checkbox is checked by default
        /// </summary>
        public bool? Checked { get; set; }

        /// <summary>
        /// <see cref="BoxStyle"/>
        /// </summary>
        public BoxStyle? Style { get; set; }

        /// <summary>
        /// A null Checked or Style leaves the field's current value. A field that is not a
        /// CheckboxField gets only the base settings.
        /// </summary>
        internal override void ApplyTo(Forms.Field field)
        {
            base.ApplyTo(field);

            if (field is CheckboxField checkboxField)
            {
                if (Checked != null)
                    checkboxField.Checked = Checked.Value;

                if (Style != null)
                    checkboxField.Style = Style.Value;
            }

            // Runs last, for every field type, so the drawn appearance reflects all changes made
            // above.
            field.RefreshAppearance();
        }
    }

}
