/*
 * Immutable record pairing a checked data source with the PDF/A version it was checked against and
 * whether it passed; only this assembly can construct one.
 */
namespace DraneZo.Plugins
{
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
