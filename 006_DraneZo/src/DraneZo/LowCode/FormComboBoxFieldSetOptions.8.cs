using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Defines parameters of the <see cref="ComboBoxField" /> object.
/// </summary>
public class FormComboBoxFieldSetOptions : FormFieldSetOptions
{
    private bool? _editable;
    private List<string> _options;
    private int? _selected;
    
    /// <summary>
    /// Defines if the combobox is editable.
    /// </summary>
    public bool? Editable
    {
        get => _editable;
        set => _editable = value;
    }

    /// <summary>
    /// Defines values of the combobox.
    /// </summary>
    public List<string> Options
    {
        get => _options;
        set => _options = value;
    }
    
    /// <summary>
    /// Defines index of the selected value of the combobox.
    /// </summary>
    public int? Selected
    {
        get => _selected;
        set => _selected = value;
    }

    /// <summary>
    /// Each combobox value is set only when given. A null Editable, Options or Selected keeps the
    /// field's current value.
    /// </summary>
    internal override void ApplyToField(Forms.Field field)
    {
        base.ApplyToField(field);
        if (field is Forms.ComboBoxField comboBoxField)
        {
            if (Editable.HasValue)
            {
                comboBoxField.Editable = Editable.Value;
            }

            // Options are replaced before Selected is applied. When both are given, the index is
            // taken against the new list.
            if (Options != null)
            {
                comboBoxField.SetOptions(Options);
            }
            
            if (Selected.HasValue)
            {
                comboBoxField.Selected = Selected.Value;
            }
        }
        
        // The appearance is regenerated for every field passed in, including fields that are not
        // comboboxes.
        field.RegenerateAppearance(field);
    }
}
