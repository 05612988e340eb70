/*
 * Describes changes to existing combo box fields: the base settings come first, then Editable, the
 * option list and Selected, each applied only when given, followed by an appearance update.
 */
using System.Collections.Generic;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public class FormComboBoxFieldSetOptions : FormFieldSetOptions
    {
        #region Properties
        public bool? Editable { get; set; } = null;

        public List<string>? Options { get; set; } = null;

        public int? Selected { get; set; } = null;
        #endregion

        #region Methods
        internal override void ApplyOptions(Field field)
        {
            base.ApplyOptions(field);
            // A field that is not a combo box receives only the base settings, but it still gets
            // the appearance update at the end.
            var cbField = field as ComboBoxField;
            if (cbField != null)
            {
                if (Editable.HasValue)
                {
                    cbField.Editable = Editable.Value;
                }
                // The option list is replaced before Selected is applied, so a Selected given
                // together with Options is set after the list has changed.
                if (Options != null)
                {
                    cbField.SetOptions(Options);
                }
                if (Selected.HasValue)
                {
                    cbField.Selected = Selected.Value;
                }
            }
            field.UpdateAppearance(field);
        }
        #endregion
    }
}
