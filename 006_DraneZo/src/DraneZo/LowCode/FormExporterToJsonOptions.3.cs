namespace DraneZo.LowCode;

/// <summary>
/// Defines options to export the form into JSON files.
/// </summary>
public sealed class FormExporterToJsonOptions : FormExporterOptions
{
    /// <summary>
    /// Both default to false. They are copied into ExportFieldsToJsonOptions for each input
    /// document.
    /// </summary>
    private bool _writeIndented;
    private bool _exportPasswordValue;

    /// <summary>
    /// Gets or sets value that specifies if JSON files need to have an indent.
    /// </summary>
    public bool WriteIndented
    {
        get => _writeIndented;
        set => _writeIndented = value;
    }

    /// <summary>
    /// Gets or sets value that specifies if JSON files need to have password if it exists.
    /// </summary>
    public bool ExportPasswordValue
    {
        get => _exportPasswordValue;
        set => _exportPasswordValue = value;
    }
}
