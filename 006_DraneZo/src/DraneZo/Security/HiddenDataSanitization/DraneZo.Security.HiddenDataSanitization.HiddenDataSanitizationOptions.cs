using DraneZo;
using DraneZo.Optimization;
namespace DraneZo.Security.HiddenDataSanitization
{
    /// <summary>
    /// Represents options for sanitizing hidden data in a PDF document, such as bookmarks, metadata, attachments, annotations, JavaScript, and page content streams.
    /// </summary>
    public sealed class HiddenDataSanitizationOptions
    {
        /// <summary>
        /// Null by default, and All() leaves it null as well.
        /// </summary>
        private ImageCompressionOptions _imageCompressionOptions;
        /// <summary>
        /// Gets or sets the image compression options used when converting pages to images.
        /// </summary>
        public ImageCompressionOptions ImageCompressionOptions
        {
            get => _imageCompressionOptions;
            set => _imageCompressionOptions = value;
        }

        /// <summary>
        /// Off by default and also off in All(), so rasterizing pages always needs an explicit
        /// opt-in.
        /// </summary>
        private bool _convertPagesToImages;
        /// <summary>
        /// Gets or sets a value indicating whether each page should be converted to an image.
        /// This guarantees rid of hidden text and removes the full content streams.
        /// </summary>
        public bool ConvertPagesToImages
        {
            get => _convertPagesToImages;
            set => _convertPagesToImages = value;
        }

        /// <summary>
        /// 150 is only the starting value; the setter stores any integer as given.
        /// </summary>
        private int _imageDpi = 150;
        /// <summary>
        /// Gets or sets the image resolution in DPI used when converting pages to images.
        /// Default is 150.
        /// </summary>
        public int ImageDpi
        {
            get => _imageDpi;
            set => _imageDpi = value;
        }

        /// <summary>
        /// Every removal and flattening flag starts false, so a new instance changes nothing until
        /// flags are set.
        /// </summary>
        private bool _removeAnnotations;
        /// <summary>
        /// Gets or sets a value indicating whether annotations should be removed.
        /// </summary>
        public bool RemoveAnnotations
        {
            get => _removeAnnotations;
            set => _removeAnnotations = value;
        }

        private bool _removeSearchIndexAndPrivateInfo;
        /// <summary>
        /// Gets or sets a value indicating whether private information in embedded metadata should be removed.
        /// </summary>
        public bool RemoveSearchIndexAndPrivateInfo
        {
            get => _removeSearchIndexAndPrivateInfo;
            set => _removeSearchIndexAndPrivateInfo = value;
        }

        private bool _flattenForms;
        /// <summary>
        /// Gets or sets a value indicating whether forms should be flattened.
        /// </summary>
        public bool FlattenForms
        {
            get => _flattenForms;
            set => _flattenForms = value;
        }

        private bool _flattenLayers;
        /// <summary>
        /// Gets or sets a value indicating whether layers should be flattened.
        /// </summary>
        public bool FlattenLayers
        {
            get => _flattenLayers;
            set => _flattenLayers = value;
        }

        private bool _removeJavaScriptsAndActions;
        /// <summary>
        /// Gets or sets a value indicating whether JavaScript code, document actions and link actions should be removed.
        /// </summary>
        public bool RemoveJavaScriptsAndActions
        {
            get => _removeJavaScriptsAndActions;
            set => _removeJavaScriptsAndActions = value;
        }

        private bool _removeMetadata;
        /// <summary>
        /// Gets or sets a value indicating whether document metadata (XMP and info) should be removed.
        /// </summary>
        public bool RemoveMetadata
        {
            get => _removeMetadata;
            set => _removeMetadata = value;
        }

        private bool _removeAttachments;
        /// <summary>
        /// Gets or sets a value indicating whether attachments should be removed.
        /// </summary>
        public bool RemoveAttachments
        {
            get => _removeAttachments;
            set => _removeAttachments = value;
        }

        /// <summary>
        /// Creates a new <see cref="HiddenDataSanitizationOptions"/> instance with all sanitization features enabled.
        /// </summary>
        /// <returns>A <see cref="HiddenDataSanitizationOptions"/> with everything enabled.</returns>
        public static HiddenDataSanitizationOptions All()
        {
            // Turns on every removal and flattening flag but leaves ConvertPagesToImages off and
            // ImageCompressionOptions null. Callers who want pages rasterized set that flag on the
            // returned instance.
            return new HiddenDataSanitizationOptions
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
}
