/*
 * The base for devices that write one page to a stream. Subclasses implement the stream overload,
 * and the file-name overload wraps it.
 */
using System.Drawing;
using System.IO;

namespace DraneZo.Devices
{
    public abstract class PageDevice : Device
    {
        public abstract void Process(Page page, Stream output);

        internal virtual void RenderGraphics(Page page, Graphics graphics)
        {
        }

        /// <summary>
        /// FileMode.Create makes a new file or truncates an existing one, and the using block
        /// closes the file even when Process throws.
        /// </summary>
        public void Process(Page page, string outputFileName)
        {
            using (FileStream output = new FileStream(outputFileName, FileMode.Create))
            {
                Process(page, output);
            }
        }
    }
}
