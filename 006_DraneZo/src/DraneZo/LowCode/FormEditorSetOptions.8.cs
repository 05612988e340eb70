namespace DraneZo.LowCode;

/// <summary>
/// Defines options to set properties of PDF form fields.
/// </summary>
public sealed class FormEditorSetOptions : FormEditorOptions
{
    /// <summary>
    /// The selector picks the fields to change, and _settedOptions holds the values written to each
    /// of them.
    /// </summary>
    private readonly SelectField _selectField;
    private readonly FormFieldSetOptions _settedOptions;

    /// <summary>
    /// Initializes an instance of the <see cref="FormEditorSetOptions"/> class with the specified options.
    /// </summary>
    /// <param name="selectField">Chooses form fields that need to be changed.</param>
    /// <param name="settedOptions">Contains properties that need to be set.</param>
    public FormEditorSetOptions(SelectField selectField, FormFieldSetOptions settedOptions)
    {
        // Both values are stored exactly as passed. Neither is checked for null here.
        _selectField = selectField;
        _settedOptions = settedOptions;
    }

    /// <summary>
    /// Gets the field-selection predicate; read-only.
    /// </summary>
    internal SelectField GetSelectField()
    {
        return _selectField;
    }
    
    /// <summary>
    /// Gets the fields-editing parameters; read-only.
    /// </summary>
    internal FormFieldSetOptions GetSetOptions()
    {
        // One instance is applied to every selected field.
        return _settedOptions;
    }
}
