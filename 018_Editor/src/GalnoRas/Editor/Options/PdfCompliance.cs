namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Represents compatibility levels for PDF documents that can be used during document conversion.
    /// </summary>
    public enum PdfCompliance : byte
    {
        /// <summary>
        /// PDF version 1.7.
        /// </summary>
        Pdf17,

        /// <summary>
        /// PDF version 2.0.
        /// </summary>
        Pdf20,

        /// <summary>
        /// Conformance out of PDF/A-1a.
        /// </summary>
        PdfA1a,

        /// <summary>
        /// Conformance out of PDF/A-1b.
        /// </summary>
        PdfA1b,

        /// <summary>
        /// Conformance out of PDF/A-2a.
        /// </summary>
        PdfA2a,

        /// <summary>
        /// Conformance out of PDF/A-2u.
        /// </summary>
        PdfA2u,

        /// <summary>
        /// Conformance out of PDF/UA-1.
        /// </summary>
        PdfUa1
    }
}
