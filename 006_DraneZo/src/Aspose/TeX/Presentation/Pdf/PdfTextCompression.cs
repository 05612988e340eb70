namespace Aspose.TeX.Presentation.Pdf
{
    /// <summary>
    /// Specifies the compression algorithm for PDF document text data embedding.
    /// </summary>
    internal enum PdfTextCompression
    {
        /// <summary>No text compression.</summary>
        None,

        /// <summary>Specifies the RLE compression.</summary>
        /// <remarks>
        /// Note that that the physically RLE algorithm became obsolete and is not available in any
        /// PDF viewer, so you should avoid using this mode with PDF files.
        /// </remarks>
        Rle,

        /// <summary>Specifies the LZW compression.</summary>
        Lzw,

        /// <summary>Specifies the Flate compression (Deflate, gzip, zlib).</summary>
        Flate,
    }
}
