/*
 * Applies combo-box edits to an existing field. The shared field settings go first, the
 * combo-specific ones only when the field really is a ComboBoxField, and then the appearance is
 * refreshed.
 */
using DraneZo.Forms;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class FormComboBoxFieldSetOptions : FormFieldSetOptions
    {
        public bool? Editable { get; set; }
        public List<string> Options { get; set; }
        public int? Selected { get; set; }

        internal override void ApplyToField(Field field)
        {
            base.ApplyToField(field);

            if (field is ComboBoxField cBoxField)
            {
                if (this.Editable != null)
                    cBoxField.Editable = (bool)this.Editable;

                if (this.Options != null)
                    cBoxField.SetOpts(this.Options);

                if (this.Selected != null)
                    cBoxField.Selected = (int)this.Selected;
            }

            // Runs for every field passed in, combo box or not, after all property changes so the
            // appearance reflects them.
            field.RefreshAppearance(field);
        }
    }
}
