/*
 * Holds an optional checked state and box style and writes them onto an existing form field, after
 * the base options, then refreshes its appearance.
 */
namespace DraneZo.LowCode
{
    public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
    {
        private bool? isChecked;
        private DraneZo.Forms.BoxStyle? style;

        public bool? Checked
        {
            get { return this.isChecked; }
            set { this.isChecked = value; }
        }

        public DraneZo.Forms.BoxStyle? Style
        {
            get { return this.style; }
            set { this.style = value; }
        }

        internal override void ApplyToField(DraneZo.Forms.Field field)
        {
            DraneZo.Forms.CheckboxField checkboxField = default;
            base.ApplyToField(field);
            checkboxField = field as DraneZo.Forms.CheckboxField;
            // If the field is not a checkbox, only the base options are applied.
            if (checkboxField != null)
            {
                // Only set values are written; null leaves the field's current state unchanged.
                if (Checked.HasValue)
                {
                    checkboxField.Checked = Checked.Value;
                }
                if (Style.HasValue)
                {
                    checkboxField.Style = Style.Value;
                }
            }
            // Runs for any field type, so its appearance reflects the new values.
            field.RefreshAppearance();
        }
    }
}
