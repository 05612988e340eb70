/*
 * Holds the switches that HiddenDataSanitizer.Sanitize reads to decide which cleaning steps run on
 * a document. It also holds the DPI used when pages are rasterized and optional image compression
 * settings that are copied into the final resource optimization. Every property is a plain get/set
 * over its backing field with no validation, so any int, including zero or a negative value, is
 * accepted for ImageDpi. All() returns a preset with every removal and flattening switch on and
 * rasterizing off.
 */
namespace DraneZo.Security.HiddenDataSanitization
{
    public sealed class HiddenDataSanitizationOptions
    {
        /// <summary>
        /// Null by default; when left null, or when pages are rasterized, Sanitize leaves the
        /// optimizer's own image compression settings as they are.
        /// </summary>
        private DraneZo.Optimization.ImageCompressionOptions imageCompressionOptions;
        private bool convertPagesToImages;
        /// <summary>
        /// Read by Sanitize only when ConvertPagesToImages is true; SanitizeAllToImages renders
        /// with its own dpi argument instead.
        /// </summary>
        private int imageDpi = 150;
        private bool removeAnnotations;
        private bool removeSearchIndexAndPrivateInfo;
        private bool flattenForms;
        private bool flattenLayers;
        private bool removeJavaScriptsAndActions;
        private bool removeMetadata;
        private bool removeAttachments;

        public DraneZo.Optimization.ImageCompressionOptions ImageCompressionOptions
        {
            get
            {
                return imageCompressionOptions;
            }
            set
            {
                imageCompressionOptions = value;
            }
        }

        public bool ConvertPagesToImages
        {
            get
            {
                return convertPagesToImages;
            }
            set
            {
                convertPagesToImages = value;
            }
        }

        public int ImageDpi
        {
            get
            {
                return imageDpi;
            }
            set
            {
                imageDpi = value;
            }
        }

        public bool RemoveAnnotations
        {
            get
            {
                return removeAnnotations;
            }
            set
            {
                removeAnnotations = value;
            }
        }

        public bool RemoveSearchIndexAndPrivateInfo
        {
            get
            {
                return removeSearchIndexAndPrivateInfo;
            }
            set
            {
                removeSearchIndexAndPrivateInfo = value;
            }
        }

        public bool FlattenForms
        {
            get
            {
                return flattenForms;
            }
            set
            {
                flattenForms = value;
            }
        }

        public bool FlattenLayers
        {
            get
            {
                return flattenLayers;
            }
            set
            {
                flattenLayers = value;
            }
        }

        public bool RemoveJavaScriptsAndActions
        {
            get
            {
                return removeJavaScriptsAndActions;
            }
            set
            {
                removeJavaScriptsAndActions = value;
            }
        }

        public bool RemoveMetadata
        {
            get
            {
                return removeMetadata;
            }
            set
            {
                removeMetadata = value;
            }
        }

        public bool RemoveAttachments
        {
            get
            {
                return removeAttachments;
            }
            set
            {
                removeAttachments = value;
            }
        }

        /// <summary>
        /// ImageDpi and ImageCompressionOptions are not set here, so the preset keeps 150 and null.
        /// Because ConvertPagesToImages is false, Sanitize on this preset leaves page content in
        /// place rather than rendering it to JPEG, and runs every other step.
        /// </summary>
        public static HiddenDataSanitizationOptions All()
        {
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
