using System.IO;

namespace DraneZo.Devices
{
    /// <summary>
    /// Allows conversion of PDF to Png. This class cannot be inherited.
    /// </summary>
    /// <example>
    /// <code>
    /// // Open document
    /// Document document =  new Document(@"input.pdf");
    /// // Create PngDevice with specified resolution
    /// PngDevice jpegDevice = new  PngDevice(new Resolution(85));
    /// // Process the page to save in Png format
    /// jpegDevice.Process(document.Pages[1], @"output.png");
    /// </code>
    /// </example>
    public sealed class PngDevice : ImageDevice
    {
        /// <summary>
        /// Off by default, so the page background is kept.
        /// </summary>
        private bool _transparentBackground;
        
        /// <summary>
        /// Background transparent.
        /// </summary>
        public bool TransparentBackground
        {
            get
            {
                return _transparentBackground;
            }
            set
            {
                _transparentBackground = value;
            }
        }
        /// <summary>
        /// Converts a page in PDF document to Png.
        /// </summary>
        /// <param name="page">Page for conversion.</param>
        /// <param name="output">The output stream to save the result.</param>
        /// <example> 
        /// <code> 
        /// // Open document
        /// Document document =  new Document(@"input.pdf");
        /// // Create PngDevice with specified resolution
        /// PngDevice jpegDevice = new  PngDevice(new Resolution(85));
        /// // Process the page to save in Png format
        /// jpegDevice.Process(document.Pages[1], @"output.png");
        /// </code>
        /// </example>
        public override void Process(Page page, Stream output)
        {
            using (var renderedPage = RenderPage(page))
            {
                // The transparent image is used only when the flag is set and the render result is
                // an ExtendedRenderResult. Otherwise the flag has no effect and the normal image
                // is saved.
                var saver = new ImageExporter(TransparentBackground && renderedPage is ExtendedRenderResult extendedResult
                    ? extendedResult.GetDrawingImageWithTransparentBackground()
                    : renderedPage.CurrentFont());
                saver.Save(output, new ImageSaveSettings(Pdf.Drawing.ImageFormat.Png));
                // The rendered image is disposed after the PNG has been written, before the render
                // result itself.
                renderedPage.CurrentFont().Dispose();
            }
        }
    }
}
