using System.IO;

namespace DraneZo.Devices
{
    /// <summary>
    /// Device used to convert Pages to PNG images.
    /// </summary>
    public sealed class PngDevice : ImageDevice
    {
        /// <summary>
        /// Gets or sets value which indicates that background must be transparent.
        /// </summary>
        public bool TransparentBackground { get; set; }

        /// <summary>
        /// Converts a PDF page and saves it into a stream.
        /// </summary>
        /// <param name="page">Page, which has to be converted.</param>
        /// <param name="output">A stream to save the image to.</param>
        public override void Process(Page page, Stream output)
        {
            using (IContentRenderer renderer = this.RenderPage(page))
            {
                // A transparent background is only used when the renderer is a RasterImageAdapter.
                // Any other renderer falls back to the normal stroke paint, even with
                // TransparentBackground set.
                var saver = new ImageSaver(TransparentBackground && renderer is RasterImageAdapter
                    ? ((RasterImageAdapter) renderer).GetTransparentImage()
                    : renderer.GetStrokePaint());
                saver.Save(output, new ImageCodecOptions(DraneZo.Drawing.ImageFormat.Png));
                // The stroke paint is disposed even when the transparent image was saved in its
                // place.
                renderer.GetStrokePaint().Dispose();
            }
        }
    }
}
