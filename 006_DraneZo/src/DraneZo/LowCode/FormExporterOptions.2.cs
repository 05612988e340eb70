namespace DraneZo.LowCode;

/// <summary>
/// The base options for form exporter.
/// </summary>
public abstract class FormExporterOptions : FormOptions
{
    /// <summary>
    /// The selector is called once per field of every exported document, and a field is written
    /// only when it returns true.
    /// </summary>
    private readonly SelectField _selectField;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormExporterOptions"/> class.
    /// </summary>
    /// <param name="selectField">Select the form fields that needs to be exported.</param>
    protected FormExporterOptions(SelectField selectField)
    {
        _selectField = selectField;
    }

    internal SelectField GetSelectField()
    {
        return _selectField;
    }
}
