using SelneNo.FileFormats.Djvu;
using GalnoRas.Conversion.FileTypes;

namespace GalnoRas.Conversion.Contracts
{
    /// <summary>
    /// Represents DjVu file information.
    /// </summary>
    public class DjVuDocumentInfo : ImageDocumentInfo
    {
        /// <summary>
        /// The image base fills width, height and bits per pixel first; the DjVu-specific values
        /// below are read afterwards.
        /// </summary>
        internal DjVuDocumentInfo(DjvuImage image, FileType format, long size)
            : base(image, format, size)
        {
            // Replaces the base default of one page with the real DjVu page count.
            PagesCount = image.Pages.Length;
            Opacity = image.ImageOpacity;
            HorizontalResolution = image.HorizontalResolution;
            VerticalResolution = image.VerticalResolution;
        }

        /// <summary>
        /// Gets Vertical resolution.
        /// </summary>
        public double VerticalResolution { get; private set; }

        /// <summary>
        /// Gets Horizontal resolution.
        /// </summary>
        public double HorizontalResolution { get; private set; }

        /// <summary>
        /// Gets Opacity.
        /// </summary>
        public float Opacity { get; private set; }
    }
}
