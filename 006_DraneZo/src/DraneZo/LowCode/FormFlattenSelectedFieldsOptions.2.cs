namespace DraneZo.LowCode;

/// <summary>
/// The flatten options for the selected form fields.
/// </summary>
public class FormFlattenSelectedFieldsOptions : FormFlattenerOptions
{
    private readonly SelectField _selectField;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormFlattenSelectedFieldsOptions"/> class.
    /// </summary>
    /// <param name="selectField">Select the form fields to flatten.</param>
    public FormFlattenSelectedFieldsOptions(SelectField selectField)
    {
        // The selector is stored as given and returned unchanged by GetSelectField.
        _selectField = selectField;
    }

    internal SelectField GetSelectField()
    {
        return _selectField;
    }
}
