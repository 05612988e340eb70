namespace Aspose.Rendering.Pdf
{
    /// <summary>
    /// Defines the enumeration that represents defined image compressions for PDF document generation.
    /// </summary>
    internal enum PdfImageCompressionCore
    {
        /// <summary>Automatically selects a PDF image compression.</summary>
        Auto,

        /// <summary>
        /// Specifies no image compression (the raw image data is embedded in a PDF file).
        /// </summary>
        None,

        /// <summary>Specifies the RLE compression.</summary>
        /// <remarks>
        /// <para>
        /// Note that that the physically RLE algorithm became obsolete and is not available in any
        /// PDF viewer, so you should avoid using this mode with PDF files.</para>
        /// <para>
        /// The image compression is performed automatically during PDF document creation.</para>
        /// </remarks>
        Rle,

        /// <summary>Specifies the Flate compression. Flate compression is also known as gzip, Zlib, flate, Deflate, etc.</summary>
        /// <remarks>
        /// <para>Note that PDF modes Flate can be used for bitonal, grayscale and color images.
        /// This mode is similar to the TIFF Deflate(and TIFF Adobe Deflate).</para>
        /// <para>
        /// The image compression is performed automatically during PDF document creation.</para>
        /// </remarks>
        Flate,

        /// <summary>Specifies the Lzw compression with <see href="http://www.w3.org/TR/PNG-Encoders.html#Encoders.Filter-type-0-Only">no predictor</see> for bitonal, grayscale and color images.</summary>
        /// <remarks>
        /// <para>Note that PDF modes Lzw can be used for bitonal, grayscale and color images.
        /// This mode is similar to the TIFF LzwBaselinePredictor and TIFF LzwOptimizedPredictor, their
        /// difference being that LZW Compression in PDF documents is based upon approximately 4096 byte blocks.
        /// </para>
        /// <para>
        /// The image compression is performed automatically during PDF document creation.</para>
        /// </remarks>
        LzwBaselinePredictor,

        /// <summary>Specifies the Lzw compression with <see href="http://www.w3.org/TR/PNG-Filters.html#filter-type-4-paeth">PNG-paeth optimized predictor</see> for bitonal, grayscale and color images.</summary>
        /// <remarks>
        /// <para>Note that PDF modes Lzw can be used for bitonal, grayscale and color images.
        /// This mode is similar to the TIFF LzwBaselinePredictor and TIFF LzwOptimizedPredictor, their
        /// difference being that lzw compression in PDF documents is based upon approximately 4096 byte blocks.
        /// </para>
        /// <para>
        /// The image compression is performed automatically during PDF document creation.</para>
        /// </remarks>
        LzwOptimizedPredictor,

        /// <summary>Specifies the Jpeg compression for grayscale and color images.
        /// This mode is always lossy.</summary>
        /// <remarks>
        /// <para>
        /// The image compression is performed automatically during PDF document creation.</para>
        /// </remarks>
        Jpeg,

        /// <summary>Specifies the Flate compression (Deflate, gzip, zlib) CCITT3 for bitonal images.</summary>
        Ccitt3,

        /// <summary>Specifies the Flate compression (Deflate, gzip, zlib) CCITT4 for bitonal images.</summary>
        Ccitt4,
    }
}
