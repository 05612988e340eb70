using System.IO;

namespace DraneZo.Devices
{
    /// <summary>
    /// Base class for manual rendering of document pages into different formats.
    /// </summary>
    public abstract class PageDevice : Device
    {
        /// <summary>
        /// Converts a page in PDF document to different format.
        /// </summary>
        /// <param name="page">Page for conversions.</param>
        /// <param name="output">The output stream to save the result.</param>
        public abstract void Process(Page page, Stream output);

        /// <summary>
        /// Converts a page in PDF document to different format.
        /// </summary>
        /// <param name="page">Page for conversions.</param>
        /// <param name="outputFileName">output file name.</param>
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
        public void Process(Page page, string outputFileName)
        {
            // FileMode.Create truncates any existing file before rendering starts. If Process
            // throws, an empty or partial file remains.
            var output = new FileStream(outputFileName, FileMode.Create);
            try
            {
                Process(page, output);
            }
            finally
            {
                // Disposing in finally closes the file handle even when the page fails to convert.
                output.Dispose();
            }
        }

        /// <summary>
        /// The default does nothing, so a device that does not override it draws nothing onto the
        /// Graphics.
        /// </summary>
        internal virtual void RenderToGraphics(Page page, System.Drawing.Graphics graphics)
        {
        }
    }
}
