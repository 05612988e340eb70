namespace DraneZo.LowCode;

/// <summary>
/// Defines options to export the values in the forms into CSV file.
/// </summary>
public sealed class FormExporterValuesToCsvOptions : FormExporterOptions
{
    /// <summary>
    /// One character separates values within a row, and each input document produces one row.
    /// </summary>
    private readonly char _delimiter;
    
    /// <summary>
    /// Initializes an instance of the <see cref="FormExporterValuesToCsvOptions"/> class with the specified options.
    /// </summary>
    /// <param name="selectField">Defines fields to export.</param>
    /// <param name="delimeter">
    /// Character that separates values in the resulting CSV file.
    /// Default value is /comma.
    /// </param>
    public FormExporterValuesToCsvOptions(SelectField selectField, char delimeter = ',')
        : base(selectField)
    {
        // Any character is accepted, with ',' as the default. Values are joined without quoting.
        _delimiter = delimeter;
    }
    
    /// <summary>
    /// Gets character that separates values in the resulting CSV file; read-only.
    /// </summary>
    internal char GetDelimiter()
    {
        return _delimiter;
    }
}
