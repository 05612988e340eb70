using DraneZo.Conversion;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a PDF/A validation result class.
    /// </summary>
    public sealed class PdfAValidationResult
    {
        /// <summary>
        /// Represents a validated source.
        /// </summary>
        public readonly IDataSource DataSource;
        /// <summary>
        /// Represents a standard version of <see cref="DataSource"/>.
        /// </summary>
        public readonly PdfAStandardVersion StandardVersion;
        /// <summary>
        /// Indicator as <see cref="DataSource"/> valid PDF/A suitable for <see cref="StandardVersion"/> standard.
        /// </summary>
        public readonly bool IsValid;

        /// <summary>
        /// Only code in this assembly can create a result. All three fields are readonly and fixed
        /// here.
        /// </summary>
        internal PdfAValidationResult(IDataSource dataSource, PdfAStandardVersion standardVersion, bool isValid)
        {
            DataSource = dataSource;
            StandardVersion = standardVersion;
            IsValid = isValid;
        }
    }
}
