using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Combo box field setting options class.
    /// </summary>
    public class FormComboBoxFieldSetOptions : FormFieldSetOptions
    {
        /// <summary>
        /// Flag. Indicates if combobox is editable.
        /// </summary>
        public bool? Editable { get; set; }
        /// <summary>
        /// Options available for specific combo box.
        /// </summary>
        public List<string> Options { get; set; }
        /// <summary>
        ///  Index of option that should be selcted by default.
        /// </summary>
        public int? Selected { get; set; }

        /// <inheritdoc/>
        internal override void ApplyTo(Forms.Field field)
        {
            // Shared settings go first, so a field that is not a combo box still receives them.
            base.ApplyTo(field);

            // The combo box members are ignored when the selected field is of another type.
            if (field is Forms.ComboBoxField comboBoxField)
            {
                if (Editable != null)
                {
                    comboBoxField.Editable = (bool)Editable;
                }

                if (Options != null)
                {
                    comboBoxField.ChangeOptions(Options);
                }

                if (Selected != null)
                {
                    // This is set after Options, so the index refers to the option list as just
                    // replaced.
                    comboBoxField.Selected = (int)Selected;
                }
            }

            // This runs for every field type, after all other changes.
            field.ForceUpdate(field);
        }
    }
}
