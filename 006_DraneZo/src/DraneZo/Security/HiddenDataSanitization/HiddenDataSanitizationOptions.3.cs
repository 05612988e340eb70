using DraneZo.Optimization;

namespace DraneZo.Security.HiddenDataSanitization
{
    /// <summary>
    /// Options for sanitizing hidden data in PDF.
    /// </summary>
    public sealed class HiddenDataSanitizationOptions
    {

        /// <summary>
        /// Gets or sets the image compression for optimization of JPEG images.
        /// If image flattening is perfromued this parameter will be ignore and default compression \
        /// options during converting to JPEG will be used.
        /// </summary>
        public ImageCompressionOptions ImageCompressionOptions {
            // Null by default. Sanitize copies these settings into its resource optimization only
            // when the value is non-null and ConvertPagesToImages is false. In every other case
            // the optimizer keeps its own default image compression settings.
            get { return _imageCompressionOptions; }  set{ _imageCompressionOptions = value; }
        }

        /// <summary>
        /// Starts as null, so with no value assigned, image compression is left to the optimizer's
        /// defaults.
        /// </summary>
        private ImageCompressionOptions _imageCompressionOptions;

        /// <summary>
        /// Gets or sets a value indicating whether to convert all pages in the PDF document to non-selectable images.
        /// This is important when the PDF is used as is for displaying.
        /// </summary>
        public bool ConvertPagesToImages { get; set; } = false;

        /// <summary>
        /// Gets or sets the dpi resolution of images after pages converting to images.
        /// </summary>
        public int ImageDpi { get; set; } = 150;

        /// <summary>
        /// Gets or sets a value indicating whether to remove PDF annotations.
        /// </summary>
        public bool RemoveAnnotations { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether to remove search index and private information such as PieceInfo and LastModified.
        /// </summary>
        public bool RemoveSearchIndexAndPrivateInfo { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether to flatten PDF form fields.
        /// </summary>
        public bool FlattenForms { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether to flatten PDF layers (Optional Content Groups) so that hidden layers keep their visibility.
        /// A layer that is turned off when the document is flattened will still be off when the PDF is opened.
        /// </summary>
        public bool FlattenLayers { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether to remove document-level JavaScripts and all actions (document open, page open/close, outline actions, JavaScript actions).
        /// </summary>
        public bool RemoveJavaScriptsAndActions { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether to remove document metadata (e.g., XMP and Document Information Dictionary).
        /// </summary>
        public bool RemoveMetadata { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether to delete embedded attachments from the PDF.
        /// </summary>
        public bool RemoveAttachments { get; set; } = false;


        /// <summary>
        /// Creates options with all sanitization options enabled.
        /// </summary>
        /// <returns>An instance of <see cref="HiddenDataSanitizationOptions"/> with all options set to true.</returns>
        public static HiddenDataSanitizationOptions All() => new HiddenDataSanitizationOptions
        {
            ConvertPagesToImages = false,
            FlattenForms = true,
            RemoveAnnotations = true,
            RemoveJavaScriptsAndActions = true,
            RemoveMetadata = true,
            RemoveAttachments = true,
            RemoveSearchIndexAndPrivateInfo = true,
            FlattenLayers = true
        };
    }
}
