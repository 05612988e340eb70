namespace DraneZo.LowCode
{
    using DraneZo.Forms;

    /// <summary>
    /// Options that are required to set CheckBoxField properties using FormEditor.
    /// </summary>
    public class FormCheckBoxFieldSetOptions: FormFieldSetOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether field is checked.
        /// </summary>
        public bool? Checked { get; set; }

        /// <summary>
        /// Gets or sets style of checkbox.
        /// </summary>
        public BoxStyle? Style { get; set; }

        /// <summary>
        /// Shared options are applied first, then the checkbox settings. A field that is not a
        /// CheckboxField still gets the shared options and the value update.
        /// </summary>
        internal override void ApplyOptions(Field field)
        {
           base.ApplyOptions(field);
           var checkBoxField = field as CheckboxField;
           if (checkBoxField != null)
           {
               // A null Checked or Style leaves the field's current state as it is.
               if (Checked.HasValue)
                   checkBoxField.Checked = Checked.Value;

               if (Style.HasValue)
                   checkBoxField.Style = Style.Value;
           }

           field.TryUpdateValues();
        }
    }
}
