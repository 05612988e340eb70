/*
 * Holds the settings for creating a combo box field (whether it is editable, its option list and
 * its selected index), each left null when unset, on top of the base page number and rectangle.
 */
using System.Collections.Generic;
using DraneZo.Forms;

namespace DraneZo.LowCode;

public class FormComboBoxFieldCreateOptions : FormFieldCreateOptions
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
}
