namespace DraneZo.LowCode;

/// <summary>
/// Export the values of form fields to CSV.
/// </summary>
public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
{
    /// <summary>
    /// This is a single character with a comma as the default. It goes between values on a line,
    /// with none after the last value.
    /// </summary>
    private readonly char _delimeter;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormExporterValuesToCsvOptions"/> class.
    /// </summary>
    /// <param name="selectField">Select the form fields that needs to be exported.</param>
    /// <param name="delimeter">The delimeter in csv that separates the values.</param>
    public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',')
        : base(selectField)
    {
        _delimeter = delimeter;
    }

    internal char GetDelimiter()
    {
        return _delimeter;
    }
}
