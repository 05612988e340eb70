/*
 * Immutable outcome of checking one input against a PDF/A version: the source, the version used
 * and whether it passed. It is built only inside this assembly.
 */
namespace DraneZo.LowCode;

public sealed class PdfAValidationResult
{
    public readonly IDataSource DataSource;
    public readonly PdfAStandardVersion StandardVersion;
    public readonly bool IsValid;

    internal PdfAValidationResult(IDataSource dataSource, PdfAStandardVersion standardVersion, bool isValid)
    {
        DataSource = dataSource;
        StandardVersion = standardVersion;
        IsValid = isValid;
    }
}
