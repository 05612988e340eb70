using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Defines parameters of the creating <see cref="ComboBoxField" /> instance.
/// </summary>
public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
{
    /// <summary>
    /// Null in any of these means the value was not given. Selected is an index into Options, not
    /// the option text.
    /// </summary>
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
        // A null list means no options were given.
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
}
