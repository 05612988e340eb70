/*
 * Immutable record of one validation outcome: the data source checked, the PDF/A version it was
 * checked against, and whether it passed; only this assembly can create one.
 */
#pragma warning disable 1591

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
