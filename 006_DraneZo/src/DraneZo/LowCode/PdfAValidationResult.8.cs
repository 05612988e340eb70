namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents result of PDF/A validation of a document. 
    /// </summary>
    public sealed class PdfAValidationResult
    {
        /// <summary>
        /// These are set once by the internal constructor and cannot change afterwards.
        /// </summary>
        public readonly IDataSource DataSource;
        public readonly PdfAStandardVersion StandardVersion;
        public readonly bool IsValid;

        internal PdfAValidationResult(IDataSource ds, PdfAStandardVersion version, bool valid)
        {
            DataSource = ds;
            StandardVersion = version;
            IsValid = valid;
        }
    }
}
