namespace DraneZo.LowCode;

/// <summary>
/// Provides options to export data from PDF forms.
/// </summary>
public abstract class FormExporterOptions : FormOptions
{
    private readonly SelectField _selectField;

    protected FormExporterOptions(SelectField selectField)
    {
        // Stored as passed and may be null. The JSON export then sets no field filter.
        _selectField = selectField;
    }

    /// <summary>
    /// Gets fields to export; read-only.
    /// </summary>
    internal SelectField GetSelectField()
    {
        return _selectField;
    }
}
