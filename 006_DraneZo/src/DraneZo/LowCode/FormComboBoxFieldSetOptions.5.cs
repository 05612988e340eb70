/*
 * Updates a form field from optional settings: the base class applies the shared ones, and a
 * ComboBox target also gets its editable flag, option list and selected index. Each of these is
 * applied only when it is non-null.
 */
using DraneZo.Forms;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class FormComboBoxFieldSetOptions : FormFieldSetOptions
    {
        bool? _editable;

        public bool? Editable { get => _editable; set => _editable = value; }

        private List<string> _options;

        public List<string> Options { get => _options; set => _options = value; }

        int? _selected;

        public int? Selected { get => _selected; set => _selected = value; }

        internal override void ApplyTo(Field field)
        {
            base.ApplyTo(field);
            ComboBoxField comboBoxField = field as ComboBoxField;
            // Fields that are not ComboBoxes skip this block but still get the base settings and
            // the ApplyChanges call.
            if (comboBoxField != null)
            {
                if (Editable != null)
                    comboBoxField.Editable = Editable.Value;
                if (Options != null)
                    comboBoxField.SetOptions(Options);
                if (Selected != null)
                    comboBoxField.Selected = Selected.Value;
            }
            // Runs for every field, whatever its type, after all assignments above.
            field.ApplyChanges(field);
        }
    }
}
