/*
 * Immutable result for one validated input, holding the source, the PDF/A version checked and
 * whether it passed; only this assembly can create one.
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
