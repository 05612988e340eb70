/*
 * Holds three readonly values fixed by its internal constructor, a data source, a PDF/A standard
 * version and a validity flag, so only this assembly can create one.
 */
namespace DraneZo.LowCode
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
