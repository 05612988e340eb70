using DraneZo.Forms;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Combobox field settings when modifying a form
    /// </summary>
    public class FormComboBoxFieldSetOptions : FormFieldSetOptions
    {
        /// <summary>
        /// Combobox field editing option settings.
        /// True - the field can be edited.
        /// False - the field is uneditable.
        /// </summary>
        public bool? Editable { get; set; }

        /// <summary>
        /// Combobox field options.
        /// </summary>
        public List<string> Options { get; set; }

        /// <summary>
        /// The index of the selected option.
        /// It is Null if there are no options selected.
        /// </summary>
        public int? Selected { get; set; }
        /// <summary>
        /// Copies only the combobox values that were set, so a null Editable, Options or Selected
        /// leaves the existing value on the field. A field that is not a combobox gets only the
        /// base settings.
        /// </summary>
        internal override void ApplyTo(Field field)
        {
            base.ApplyTo(field);
            if (field is ComboBoxField comboBox)
            {
                if (Editable != null)
                {
                    comboBox.Editable = Editable.Value;
                }
                if (Options != null)
                {
                    comboBox.SetOptions(Options);
                }
                if (Selected != null)
                {
                    comboBox.Selected = Selected.Value;
                }
            }
            // Runs for every field, combobox or not, so the visible appearance matches the values
            // that were just applied.
            field.RefreshAppearance(field);
        }
    }
}
