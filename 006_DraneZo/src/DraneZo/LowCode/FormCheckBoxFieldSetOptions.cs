using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents checkbox form field modifications options.
    /// </summary>
    /// <seealso cref="DraneZo.LowCode.FormFieldSetOptions" />
    public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
    {
        /// <summary>
        /// Gets or sets the state of the button.
        /// </summary>
        /// <value>
        /// If set to <c>true</c> check box will be checked otherwise - unchecked.
        /// </value>
        public bool? Checked { get; set; }

        /// <summary>
        /// Gets or sets the check box style.
        /// </summary>
        /// <value>
        /// The box style.
        /// </value>
        public BoxStyle? Style { get; set; }

        internal override void ApplyTo(Field field)
        {
            // Common field options are applied first, and the check-box values below are set after
            // them.
            base.ApplyTo(field);
            // For other field types only the base options take effect.
            if (field is CheckboxField checkboxField)
            {
                // A null value leaves the current checked state or style untouched.
                if (Checked.HasValue)
                {
                    checkboxField.Checked = Checked.Value;
                }

                if (Style.HasValue)
                {
                    checkboxField.Style = Style.Value;
                }
            }

            // Runs for every field type, so the visible appearance matches the values just set.
            field.UpdateAppearance();
        }
    }
}
