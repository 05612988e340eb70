namespace Aspose.TeX.Presentation.Pdf
{
    /// <summary>
    /// The Compliance enumeration.
    /// </summary>
    internal enum PdfCompliance
    {
        /// <summary>
        /// ISO-32000-1:2008 (PDF 1.5)
        /// </summary>
        Pdf15,

        /// <summary>
        /// ISO 19005-1:2005 (PDF/A-1a)
        /// </summary>
        PdfA1a,

        /// <summary>
        /// ISO 19005-1:2005 (PDF/A-1b)
        /// </summary>
        PdfA1b,
    }
}
