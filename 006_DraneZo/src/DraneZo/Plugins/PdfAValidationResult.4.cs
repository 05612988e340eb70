using Pdf.Plugins.Converters.PdfA;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Class representing result of PDF/A standard compliance check operation.
    /// </summary>
    public sealed class PdfAValidationResult
    {
        #region Variables and properties

        /// <summary>
        /// Data source which contains PDF document that was checked.
        /// </summary>
        public readonly IDataSource DataSource;

        /// <summary>
        /// PDF/A standard that was checked against.
        /// </summary>
        public readonly PdfAStandardVersion StandardVersion;

        /// <summary>
        /// Flag indicating whether or not the document in <see cref="DataSource"/> is compliant with
        /// <see cref="PdfAStandardVersion"/> standard.
        /// </summary>
        public readonly bool IsValid;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor is internal and all fields are readonly, so only this assembly creates
        /// results and a result never changes after it is built.
        /// </summary>
        internal PdfAValidationResult(IDataSource dataSource, PdfAStandardVersion version, bool isValid)
        {
            DataSource = dataSource;
            StandardVersion = version;
            IsValid = isValid;
        }

        #endregion
    }
}
