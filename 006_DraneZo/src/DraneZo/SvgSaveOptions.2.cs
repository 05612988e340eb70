using System;
using System.IO;
using DraneZo;

namespace DraneZo
{
    /// <summary>
    /// Class to specify options for converting PDF to SVG format
    /// </summary>
    public class SvgSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SvgSaveOptions"/> class.
        /// </summary>
        public SvgSaveOptions()
        {
            // Only the format is set here. The other options keep their field initializers, so
            // ScaleToPixels starts true, the flags start false and the strategy starts null. With
            // ScaleToPixels on, 1pt is 96 / 72 = 1.333 pixels, so a 612pt width becomes 816
            // pixels.
            this.mOutputFormat = SaveFormat.Svg;
        }

        /// <summary>
        /// Gets or sets flag which indicates if we need to convert output to pixels (for example,
        /// 1cm = 37.7952756 pixels, 1inch = 96 pixel, 1mil = 0.0254cm = 0.096 pixel, 1pt = 1.333 pixel).
        /// Default is true.
        /// </summary>
        public bool ScaleToPixels = true;

        /// <summary>
        /// Custom strategy of external images saving (to text or binary files, as BASE64 or other special format).
        /// </summary>
        public EmbeddedImagesSavingStrategy CustomStrategyOfEmbeddedImagesSaving;

        /// <summary>
        /// Signals that the target file name should be treated as a directory.
        /// </summary>
        public bool TreatTargetFileNameAsDirectory;

        /// <summary>
        /// Signals that compression of output result into ZIP archive required because output SVG contains static resources:
        /// external images and CSS-styles.
        /// </summary>
        public bool CompressOutputToZipArchive;

        /// <summary>
        /// Delegate to implement different custom approaches of external images saving.
        /// </summary>
        /// <param name="imageSavingInfo">Info about embedded SVG image.</param>
        /// <returns>Path to file containing embedded image. If file name only returned it will be placed in the
        /// same folder as ZIP archive contains.
        /// </returns>
        public delegate string EmbeddedImagesSavingStrategy(SvgImageSavingInfo imageSavingInfo);

        /// <summary>
        /// Informations related to the saved embedded image.
        /// </summary>
        public class SvgImageSavingInfo : ResourceSavingInfo
        {
            /// <summary>
            /// Type of the embedded image.
            /// </summary>
            public SvgExternalImageType ImageType;
        }

        /// <summary>
        /// Types of supported image types.
        /// </summary>
        public enum SvgExternalImageType
        {
            /// <summary>
            /// JPEG image type.
            /// </summary>
            Jpeg,

            /// <summary>
            /// PNG image type.
            /// </summary>
            Png,

            /// <summary>
            /// BMP image type.
            /// </summary>
            Bmp,

            /// <summary>
            /// GIF image type.
            /// </summary>
            Gif,

            /// <summary>
            /// TIFF image type.
            /// </summary>
            Tiff,

            /// <summary>
            /// Unknown image type.
            /// </summary>
            Unknown
        }
    }
}
