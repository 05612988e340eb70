namespace DraneZo.LowCode;

/// <summary>
/// Represents the results of validating a PDF/A file against a PDF/A standard.
/// </summary>
public sealed class PdfAValidationResult
{
    /// <summary>
    /// Source of validated document.
    /// </summary>
    public readonly IDataSource DataSource;
    /// <summary>
    /// PDF/A standard version used for a document validation.
    /// </summary>
    public readonly PdfAStandardVersion StandardVersion;
    /// <summary>
    /// Indicates whether the document is fully compliant with the PDF/A standard and can be used as is.
    /// </summary>
    public readonly bool IsValid;

    /// <param name="dataSource">The source of the validated document.</param>
    /// <param name="standardVersion">The PDF/A standard version that validation was performed against.</param>
    /// <param name="isValid">Indicates whether the document fully conforms to the specified PDF/A standard.</param>
    internal PdfAValidationResult(IDataSource dataSource, PdfAStandardVersion standardVersion, bool isValid)
    {
        // The fields are readonly and set only here. The constructor is internal, so results are
        // created only inside this assembly.
        DataSource = dataSource;
        StandardVersion = standardVersion;
        IsValid = isValid;
    }
}
