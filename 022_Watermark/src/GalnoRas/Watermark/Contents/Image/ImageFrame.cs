using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Internal;

namespace GalnoRas.Watermark.Contents.Image
{
    using GalnoRas.Watermark.Contents.Image;
    using Internal;

    /// <summary>
    /// Represents single image frame.
    /// </summary>
    /// <seealso cref="Content" />
    public class ImageFrame : ContentPart
    {
        private ImageSource adapter;

        /// <summary>
        /// Each frame keeps its own adapter, so Width and Height report the size of this frame
        /// rather than the parent image.
        /// </summary>
        internal ImageFrame(ImageContent parent, ContentContext<ScopeItem> context, ImageSource frameAdapter)
            : base(parent, context)
        {
            SetAdapter(frameAdapter);
        }

        /// <summary>
        /// Gets the height of image in pixels.
        /// </summary>
        public int Height => GetAdapter().GetHeight();

        /// <summary>
        /// Gets the width of image in pixels.
        /// </summary>
        public int Width => GetAdapter().GetWidth();

        internal ImageSource GetAdapter() => adapter;

        private void SetAdapter(ImageSource frameAdapter)
        {
            adapter = frameAdapter;
        }
    }
}
