namespace DraneZo.LowCode;

/// <summary>
/// The options for setting the form field property.
/// </summary>
public sealed class FormEditorSetOptions : FormEditorOptions
{
    private readonly SelectField _selectField;
    private readonly FormFieldSetOptions _settedOptions;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormEditorSetOptions"/> class.
    /// </summary>
    /// <param name="selectField">Select the desired form field.</param>
    /// <param name="settedOptions">The options for changing the field properties.</param>
    public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
    {
        // Both references are stored as given. The selector chooses which fields change, and the
        // options are applied unchanged to every chosen field.
        _selectField = selectField;
        _settedOptions = settedOptions;
    }

    internal SelectField GetSelectField()
    {
        return _selectField;
    }

    internal FormFieldSetOptions GetFieldOptions()
    {
        return _settedOptions;
    }
}
