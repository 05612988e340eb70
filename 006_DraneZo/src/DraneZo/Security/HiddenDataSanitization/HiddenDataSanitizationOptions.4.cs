using DraneZo.Optimization;

namespace DraneZo.Security.HiddenDataSanitization
{
    /// <summary>
    /// Defines hidden data sanitization output options.
    /// </summary>
    public sealed class HiddenDataSanitizationOptions
    {
        /// <summary>
        /// Null until a caller sets it. All() leaves it null.
        /// </summary>
        private ImageCompressionOptions imageCompressionOptions;
        /// <summary>
        /// With the default constructor every step is disabled. All() is the shortcut that enables
        /// them.
        /// </summary>
        private bool convertPagesToImages; 
        private bool removeAnnotations;
        private bool removeSearchIndexAndPrivateInfo;
        private bool flattenForms;
        private bool flattenLayers;
        private bool removeJavaScriptsAndActions;
        private bool removeMetadata;
        private bool removeAttachments;
        /// <summary>
        /// The 150 default relates to rendering pages into images, which ConvertPagesToImages
        /// controls.
        /// </summary>
        private int imageDpi = 150;
        
        /// <summary>
        /// Returns options with all sanitization steps enabled, except converting pages to images.
        /// </summary>
        public static HiddenDataSanitizationOptions All()
        {
            // Every flag except ConvertPagesToImages is set to true. ImageDpi stays 150 and
            // ImageCompressionOptions stays null. A new sanitization flag must be added here, or
            // All() will leave it false.
            return new HiddenDataSanitizationOptions()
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
        
        /// <summary>
        /// <para>Contains information about PDF document objects compression options.</para>
        /// </summary>
        public ImageCompressionOptions ImageCompressionOptions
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

        /// <summary>Converts PDF pages to images (raster format). Disabled by default.</summary>
        /// <remarks>Converting PDF pages to image will outdate page tags cuz pages will become images</remarks>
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

        /// <summary>
        /// DPI to be used while rendering PDF into the image, 150 by default.
        /// </summary>
        public int ImageDpi
        {
            get
            {
                return imageDpi;
            }
            set
            {
                // The value is not checked, so zero and negative DPI are accepted here.
                imageDpi = value;
            }
        }

        /// <summary>
        /// Removes annotations, except form annotations for existing form fields, annotations are removed.
        /// </summary>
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

        /// <summary>
        /// <para>Removes private information and document is not indexed any more for searches.</para>
        /// </summary> 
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

        /// <summary>
        /// Flatten the form fields
        /// </summary>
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

        /// <summary>
        /// Flatten the optional content groups
        /// </summary>
        public bool FlattenLayers
        {
            get
            {
                return this.flattenLayers;
            }
            set
            {
                flattenLayers = value;
            }
        }

        /// <summary>
        /// Remove JavaScripts and actions
        /// </summary>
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

        /// <summary>
        /// Remove metadata
        /// </summary>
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

        /// <summary>
        /// Remove attachments
        /// </summary>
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
    }
}
