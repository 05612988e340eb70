namespace DraneZo.LowCode
{
    #region Enums

    #endregion

    #region Delegates

    #endregion

    #region Public abstract classes

    #endregion

    #region Public sealed classes

    /// <summary>
    /// Represents extract an images from PDF documents.
    /// This class specifies the parameters for extracting images from PDF files.
    /// </summary>
    public sealed class ImageExtractorOptions : PdfExtractorOptions
    {
        /// <inheritdoc/>
        public override string OperationName => GlobalLocalization.Resource.PdfImageExtractorOperationName;
    }
    #endregion

    #region Internal sealed classes

    #endregion
}
