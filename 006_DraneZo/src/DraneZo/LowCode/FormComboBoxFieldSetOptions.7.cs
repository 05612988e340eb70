/*
 * Carries changes for existing combo box fields, where a property left null keeps the field's
 * current value. ApplyToField copies the remaining values onto a matched field after the common
 * settings from the base classes.
 */
using System.Collections.Generic;
using DraneZo.Forms;

namespace DraneZo.LowCode;

public class FormComboBoxFieldSetOptions : FormFieldSetOptions
{
    private bool? _isEditable;

    public bool? Editable
    {
        get => _isEditable;
        set => _isEditable = value;
    }

    private List<string>? _options;

    public List<string>? Options
    {
        get => _options;
        set => _options = value;
    }

    private int? _selected;

    public int? Selected
    {
        get => _selected;
        set => _selected = value;
    }

    internal override void ApplyToField(Field field)
    {
        base.ApplyToField(field);
        // Fields that are not combo boxes still get the base settings, and the three combo box
        // values are skipped for them.
        if (field is ComboBoxField comboBoxField)
        {
            if (Editable != null)
            {
                comboBoxField.Editable = Editable.Value;
            }

            if (Options != null)
            {
                comboBoxField.SetOptions(Options);
            }

            if (Selected != null)
            {
                comboBoxField.Selected = Selected.Value;
            }
        }
        field.SetSetOptionsActionsInternal(field);
    }
}
