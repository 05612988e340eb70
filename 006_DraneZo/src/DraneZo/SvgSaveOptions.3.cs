using System;

namespace DraneZo
{
    /// <summary>
    /// Options to save Svg files with.
    /// </summary>
    public class SvgSaveOptions : UnifiedSaveOptions
    {
        /// <summary>
        /// Delegate to Svg embended images saving strategy.
        /// </summary>
        /// <param name="imageSavingInfo">Information about processed Svg image</param>
        /// <returns>Returns the file path to refer to this image</returns>
        public delegate string EmbeddedImagesSavingStrategy(SvgImageSavingInfo imageSavingInfo);

        /// <summary>
        /// Defines the type of external Svg image.
        /// </summary>
        public enum SvgExternalImageType
        {
            /// <summary>
            /// Image is a JPEG file.
            /// </summary>
            Jpeg,

            /// <summary>
            /// Image is a PNG file.
            /// </summary>
            Png,

            /// <summary>
            /// Image is a BMP file.
            /// </summary>
            Bmp,

            /// <summary>
            /// Image is a GIF file.
            /// </summary>
            Gif,

            /// <summary>
            /// Image is a TIFF file.
            /// </summary>
            Tiff,

            /// <summary>
            /// Image type is unknown.
            /// </summary>
            Unknown
        }

        /// <summary>
        /// Custom user strategy of embedded Svg images saving.
        /// </summary>
        public EmbeddedImagesSavingStrategy CustomStrategyOfEmbeddedImagesSaving;

        /// <summary>
        /// Creates new instance of SVG save options.
        /// </summary>
        public SvgSaveOptions()
        {
            // Sets the output format to SVG so the caller does not have to set OutputFormat.
            // ScaleToPixels defaults to true. TreatTargetFileNameAsDirectory and
            // CompressOutputToZipArchive default to false, and
            // CustomStrategyOfEmbeddedImagesSaving defaults to null.
            OutputFormat = SaveFormat.Svg;
        }

        /// <summary>
        /// Class that will contain information about processed Svg image.
        /// </summary>
        public class SvgImageSavingInfo : ResourceSavingInfo
        {
            /// <summary>
            /// Saving image type.
            /// </summary>
            public SvgExternalImageType ImageType;
        }

        /// <summary>
        /// Scale image resolution to pixels.
        /// </summary>
        public bool ScaleToPixels = true;

        /// <summary>
        /// Treat target filename as directory if it has no extension.
        /// </summary>
        public bool TreatTargetFileNameAsDirectory;

        /// <summary>
        /// Save output as zip archive.
        /// </summary>
        public bool CompressOutputToZipArchive;

    }
}
