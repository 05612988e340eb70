/*
 * Describes changes to existing check box fields: the base applies the shared field settings
 * first, then Checked and Style are applied, and each one left null keeps the field's current
 * value.
 */
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
    {
        #region Properties
        public bool? Checked { get; set; } = null;

        public BoxStyle? Style { get; set; } = null;
        #endregion

        #region Methods
        internal override void ApplyOptions(Field field)
        {
            base.ApplyOptions(field);
            // A field that is not a check box gets only the base settings, but its appearance is
            // still reset below.
            CheckboxField? checkBoxField = field as CheckboxField;
            if (checkBoxField != null)
            {
                if (Checked.HasValue)
                {
                    checkBoxField.Checked = Checked.Value;
                }
                if (Style.HasValue)
                {
                    checkBoxField.Style = Style.Value;
                }
            }
            // Called for every field passed in, after all values are set, so the reset sees the
            // final state.
            field.ResetAppearance();
        }
        #endregion
    }
}
