using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for setting a checkbox form field.
    /// </summary>
    public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
    {
        private bool? _checked;
        private BoxStyle? _style;

        /// <summary>
        /// Gets or sets whether the checkbox is checked.
        /// </summary>
        public bool? Checked
        {
            get => _checked;
            set => _checked = value;
        }

        /// <summary>
        /// Gets or sets a value that specifies the appearance of a checked box in a graphical representation.
        /// </summary>
        public BoxStyle? Style
        {
            get => _style;
            set => _style = value;
        }

        /// <summary>
        /// Base settings are applied first, then the checkbox values. A field that is not a
        /// checkbox gets only the base settings, and Save runs for every field.
        /// </summary>
        internal override void ApplyToField(Field field)
        {
            base.ApplyToField(field);

            if (field is CheckboxField checkboxField)
            {
                // A null Checked or Style leaves the field's current value unchanged.
                if (Checked.HasValue)
                {
                    checkboxField.Checked = Checked.Value;
                }

                if (Style.HasValue)
                {
                    checkboxField.Style = Style.Value;
                }
            }
            
            field.Save();
        }
    }
}
