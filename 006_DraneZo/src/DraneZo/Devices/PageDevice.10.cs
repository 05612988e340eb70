using DraneZo;
using DraneZo.Text;
using System.Drawing;
using System.IO;

namespace DraneZo.Devices
{
    /// <summary>
    /// Represents a <see cref="Device" />, which can be used to convert a single <see cref="Page" /> at a time.
    /// </summary>
    public abstract class PageDevice : Device
    {
        /// <summary>
        /// Converts a PDF page and saves it into a stream.
        /// </summary>
        /// <param name="page">Page, which has to be converted.</param>
        /// <param name="output">A stream to save the image to.</param>
        public abstract void Process(Page page, Stream output);

        /// <summary>
        /// Converts a <see cref="Page"/> and saves the result into a file.
        /// </summary>
        /// <param name="page">Page that has to be processed.</param>
        /// <param name="outputFileName">Output file.</param>
        /// <seealso cref="Page"/>
        public void Process(Page page, string outputFileName)
        {
            // FileMode.Create replaces any existing file, and a partly written file remains if
            // Process throws.
            var fs = new FileStream(outputFileName, FileMode.Create);
            try
            {
                this.Process(page, fs);
            }
            finally
            {
                // Runs on failure too, so the file handle is released even when conversion throws.
                fs.Dispose();
            }
        }

        /// <summary>
        /// Empty default hook; subclasses may override it to draw on the Graphics.
        /// </summary>
        virtual internal void OnRenderPage(Page page, System.Drawing.Graphics gr)
        {
        }
    }
}
