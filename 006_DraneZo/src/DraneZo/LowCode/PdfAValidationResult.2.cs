/*
 * Immutable record of one PDF/A check: the source, the standard version it was checked against,
 * and whether it passed.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// The result of PDF/A validation.
    /// </summary>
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
}
