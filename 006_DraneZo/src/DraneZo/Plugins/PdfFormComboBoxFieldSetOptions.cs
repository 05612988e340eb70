/*
 * Holds optional combo-box settings and applies them to a form field after the base class has
 * applied its rectangle. ApplyTo copies only the values that were given, and only when the field
 * really is a ComboBoxField. Any other field type gets just the base settings. The field's
 * ApplyChanges is then called whatever its type.
 */
using System.Collections.Generic;
using DraneZo.Forms;

namespace DraneZo.Plugins
{
    public class PdfFormComboBoxFieldSetOptions : PdfFormFieldSetOptions
    {
        /// <summary>
        /// Null means "leave the field's current value alone"; the same holds for options and
        /// selected.
        /// </summary>
        private bool? editable;


        private List<string> options;


        private int? selected;


        public bool? Editable
        {
            get
            {
                return editable;
            }
            set
            {
                editable = value;
            }
        }


        public List<string> Options
        {
            get
            {
                return options;
            }
            set
            {
                options = value;
            }
        }


        public int? Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }


        /// <summary>
        /// The base runs first, so Rect is set before the combo-box values. For example, with only
        /// Selected = 2 set, the field keeps its Editable flag and option list, and only its
        /// selection changes.
        /// </summary>
        internal override void ApplyTo(DraneZo.Forms.Field field)
        {
            base.ApplyTo(field);


            ComboBoxField comboBoxField = field as ComboBoxField;
            if (comboBoxField != null)
            {
                if (Editable.HasValue)
                {
                    comboBoxField.Editable = Editable.Value;
                }


                if (Options != null)
                {
                    // An empty list is still passed on; only null skips the call.
                    comboBoxField.SetCombobox(Options);
                }


                if (Selected.HasValue)
                {
                    comboBoxField.Selected = Selected.Value;
                }
            }


            // This runs for every field type, not only combo boxes.
            field.ApplyChanges(field);
        }
    }
}
