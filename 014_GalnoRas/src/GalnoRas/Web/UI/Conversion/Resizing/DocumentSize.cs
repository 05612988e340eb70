namespace Galnoras.Web.UI.Conversion.Resizing
{
    /// <summary>
    /// Page size
    /// </summary>
    public class DocumentSize
    {
        /// <summary>
        /// Pixel sizes are measured at the given dpi. Example: 816 x 1056 at 96 dpi is 8.5 x 11
        /// inches. No values are validated.
        /// </summary>
        public DocumentSize(double pixelWidth, double pixelHeight, double dpi = 96)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            Dpi = dpi;
        }

        /// <summary>
        /// Gets/Sets the width of the original page
        /// </summary>
        public double PixelWidth { get; set; }

        /// <summary>
        /// Gets/Sets the height of the original page
        /// </summary>
        public double PixelHeight { get; set; }

        /// <summary>
        /// Gets or sets dpi of page. If the pixel size was specified in regular pixels dpi have to be 96;
        /// if it was specified in print pixels dpi usually 72;
        /// </summary>
        public double Dpi { get; set; }
    }
}
