using System.IO;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// SVG save options
    /// </summary>
    public class SvgSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Represents method that saves image into SVG document or provides resulting URL in collected resource.
        /// </summary>
        /// <param name="imageSavingInfo">Saving information.</param>
        /// <returns>Return absolute URL where current image was saved.</returns>
        public delegate string EmbeddedImagesSavingStrategy(SvgImageSavingInfo imageSavingInfo);

        /// <summary>
        /// Custom strategy implementation for images saving in SvgSaveOptions class
        /// </summary>
        public EmbeddedImagesSavingStrategy CustomStrategyOfEmbeddedImagesSaving;
        /// <summary>
        /// Get or set the value indicating whether it is necessary to use file name as directory name in external resource saver implementation.
        /// </summary>
        public bool TreatTargetFileNameAsDirectory;
        /// <summary>
        /// Get or set the value indicating whether it is necessary to compress output resources with standard ZIP algorithm or not.
        /// </summary>
        public bool CompressOutputToZipArchive;
        /// <summary>
        /// Gets or sets a value indicating whether the resulting SVG dimensions stay default and precisely match the PDF page size
        /// or differ in order to make 1 user unit = 1 pixel (96 units per inch) and ceil result.
        /// </summary>
        /// <value>By default this value is true.</value>
        public bool ScaleToPixels = true;

        /// <summary>
        /// Provides image types used by external resource saving strategy.
        /// </summary>
        public enum SvgExternalImageType
        {
            /// <summary>
            /// Joint Photographic Experts Group
            /// </summary>
            Jpeg = 0,
            /// <summary>
            /// Portable Network Graphics
            /// </summary>
            Png = 1,
            /// <summary>
            /// Bitmap file
            /// </summary>
            Bmp = 2,
            /// <summary>
            /// Graphic Interchange Format
            /// </summary>
            Gif = 3,
            /// <summary>
            /// Tag Image File Format
            /// </summary>
            Tiff = 4,
            /// <summary>
            /// Information about image type is missing.
            /// </summary>
            Unknown = 5,
        }

        /// <summary>
        /// Represents information about image that will be saved in SVG.
        /// </summary>
        public class SvgImageSavingInfo : SaveOptions.ResourceSavingInfo
        {
            /// <summary>
            /// Image type
            /// </summary>
            public SvgExternalImageType ImageType;
        }

        /// <summary>
        /// Constructor. Sets SaveFormat to Svg
        /// </summary>
        public SvgSaveOptions()
        {
            // The base options carry the output format, so each options type sets its own in the
            // constructor.
            _saveFormat = SaveFormat.Svg;
        }
    }
}
