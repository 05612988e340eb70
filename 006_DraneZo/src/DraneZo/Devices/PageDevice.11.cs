namespace DraneZo.Devices
{
    using System.IO;

    // Abstract Base Class PageDevice
    public abstract class PageDevice : Devices.Device
    {
        /// <summary>
        /// Processes the specified page and renders it into the specified stream
        /// </summary>
        /// <param name="page">Instance of <see cref="DraneZo.Page"/> page to render </param>
        /// <param name="output">Instance of <see cref="System.IO.Stream"/> class, which will be used by current device to write rendering output</param>
        public abstract void Process(Page page, Stream output);

        /// <summary>
        /// Processes the specified page and renders it into the specified file
        /// </summary>
        /// <param name="page">Instance of <see cref="DraneZo.Page"/> class, to render</param>
        /// <param name="outputFileName">File name in which to write rendering output</param>
        public void Process(DraneZo.Page page, System.String outputFileName)
        {
            // FileMode.Create overwrites an existing file; the stream is closed after the page is
            // processed, even if rendering throws.
            using (System.IO.FileStream output =
                new System.IO.FileStream(outputFileName, System.IO.FileMode.Create))
            {
                // Dispatches to the derived device's stream overload.
                this.Process(page, output);
            }
        }

        /// <summary>
        /// Renders the page onto the specified graphics; does nothing by default.
        /// </summary>
        internal virtual void RenderPage(Page page, System.Drawing.Graphics graph)
        {
        }
    }
}
