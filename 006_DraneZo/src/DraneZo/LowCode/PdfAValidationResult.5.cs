namespace DraneZo.LowCode
{
    /// <summary>
    /// Validation result.
    /// </summary>
    public sealed class PdfAValidationResult
    {
        /// <summary>
        /// Validation source.
        /// </summary>
        public readonly IDataSource DataSource;

        /// <summary>
        /// PDF/A standard version.
        /// </summary>
        public readonly PdfAStandardVersion StandardVersion;

        /// <summary>
        /// Validation result.
        /// </summary>
        public readonly bool IsValid;

        /// <summary>
        /// The internal constructor means only the library creates results. The readonly fields
        /// can't change after construction.
        /// </summary>
        internal PdfAValidationResult(IDataSource source, PdfAStandardVersion standardVersion, bool isValid)
        {
            DataSource = source;
            StandardVersion = standardVersion;
            IsValid = isValid;
        }
    }
}
