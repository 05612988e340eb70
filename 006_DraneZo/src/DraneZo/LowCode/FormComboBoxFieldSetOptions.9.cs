namespace DraneZo.LowCode
{
    using System.Collections.Generic;
    using DraneZo.Forms;

    /// <summary>
    /// Represents options that are required to set ComboBox properties using FormEditor.
    /// </summary>
    public class FormComboBoxFieldSetOptions: FormFieldSetOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether the text of editable (combo) box can be changed by the user.
        /// </summary>
        public bool? Editable { get; set; }

        /// <summary>
        /// Gets or sets list of field options. Each item represents visible and exported value.
        /// For example, "Option1". In addition it can contain breaking line symbol, delimiter symbol and export value. "Option1\OptionValue,Option2\OptionValue".
        /// </summary>
        public List<string> Options { get; set; }

        /// <summary>
        /// Gets or sets index of selected option.
        /// </summary>
        public int? Selected { get; set; }

        /// <summary>
        /// Options are added before Selected is applied, so the index can point at an item added in
        /// this same call. Fields that are not combo boxes get only the shared options and the
        /// value update.
        /// </summary>
        internal override void ApplyOptions(Field field)
        {
            base.ApplyOptions(field);
            var comboBoxField = field as ComboBoxField;
            if (comboBoxField != null)
            {
                if(Editable.HasValue)
                    comboBoxField.Editable = Editable.Value;

                // A null list leaves the field's items as they are.
                if (Options != null)
                    comboBoxField.AddOption(Options);

                // Selected is an index into the field's items, applied only when set.
                if (Selected.HasValue)
                    comboBoxField.Selected = Selected.Value;
            }

            field.TryUpdateValues(field);
        }
    }
}
