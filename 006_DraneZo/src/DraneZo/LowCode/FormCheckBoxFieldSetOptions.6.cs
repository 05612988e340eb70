using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options that can be set on checkbox formfield.
    /// </summary>
    public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
    {
        /// <summary>
        /// Represents whether checkbox is checked
        /// </summary>
        public bool? Checked { get; set; } = null;

        /// <summary>
        /// Represents style of checkbox
        /// </summary>
        public BoxStyle? Style { get; set; } = null;

        internal override void ApplyToField(DraneZo.Forms.Field field)
        {
	        // Common field options are applied before the checkbox ones.
	        base.ApplyToField(field);
	        var checkBoxField = field as DraneZo.Forms.CheckboxField;
	        // Fields that are not checkboxes get only the base options. Their checkbox values are
	        // skipped without error.
	        if (checkBoxField != null)
	        {
		        // A null Checked or Style leaves the field's current value unchanged.
		        if (Checked.HasValue)
			        checkBoxField.Checked = (bool)Checked;
		        if (Style.HasValue)
		        {
			        checkBoxField.Style = (BoxStyle)Style;
		        }
	        }

	        // The form update runs for every field type, after all options are applied.
	        field.UpdateForm();
        }
    }
}
