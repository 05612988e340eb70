using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the options for setting a checkbox field on a PDF document.
    /// </summary>
    public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
    {
        private bool? _checked;

        private BoxStyle? _style;

        /// <summary>
        /// Gets or sets the value indicating the field is checked or not
        /// </summary>
        public bool? Checked
        {
            get
            { return _checked; }
            set
            { _checked = value; }
        }

        /// <summary>
        /// Gets or sets the parameter indicating a box style.
        /// </summary>
        public BoxStyle? Style
        {
            get
            { return _style; }
            set
            { _style = value; }
        }

        internal override void ApplyTo(Field field)
        {
            // Shared field settings are applied first, then the checkbox-specific ones.
            base.ApplyTo(field);
            CheckboxField checkboxField = field as CheckboxField;
            // Fields that are not checkboxes get only the shared settings.
            if (checkboxField != null)
            {
                // A null Checked or Style leaves the field's current value untouched.
                if (Checked.HasValue)
                {
                    checkboxField.Checked = Checked.Value;
                }
                if (Style.HasValue)
                {
                    checkboxField.Style = Style.Value;
                }
            }
            // Runs for every field, checkbox or not, after all settings are applied.
            field.__nc883d03a3d78907366b540d6();
        }
    }
}
