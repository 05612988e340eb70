using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for setting a checkbox field.
    /// </summary>
    public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
    {
        private bool? _checked;
        private BoxStyle? _style;

        /// <summary>
        /// Gets or sets the checked.
        /// </summary>
        public bool? Checked { get => _checked; set => _checked = value; }
        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        public BoxStyle? Style { get => _style; set => _style = value; }

        internal override void ApplyToField(Pdf.Forms.Field formField)
        {
            base.ApplyToField(formField);
            // Fields that are not checkboxes get only the base changes, but are still saved below.
            var checkBoxField = formField as CheckboxField;
            if (checkBoxField != null)
            {
                // Only values that were set are applied; null leaves the field's current state
                // unchanged.
                if (Checked != null)
                    checkBoxField.Checked = Checked.Value;
                if(Style != null)
                    checkBoxField.Style = Style.Value;
            }
            // Runs for every field after all changes, whether or not it is a checkbox.
            formField.Save();
        }
    }
}
