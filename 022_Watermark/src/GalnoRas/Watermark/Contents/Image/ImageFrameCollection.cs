/*
 * Builds a read-only list of ImageFrame objects, one per supplied image and in the same order.
 * Each frame wraps its image in a new ImageSource and is tied to the given parent content and
 * context. ImageContent passes a single image, and TiffImageContent passes the TIFF frame list.
 */
using System.Collections.Generic;
using SelneNo;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Internal;

namespace GalnoRas.Watermark.Contents.Image
{
    using System.Runtime.CompilerServices;
    using SelneNo.FileFormats.Tiff;
    using GalnoRas.Watermark.Common;
    using GalnoRas.Watermark.Contents.Image;
    using GalnoRas.Watermark.Internal;
    using GalnoRas.Watermark.Options.Image;

    /// <summary>
    /// Represents collection image frames.
    /// </summary>
    /// <seealso cref="ReadOnlyListBase{ImageFrame}" />
    public class ImageFrameCollection : ReadOnlyListBase<ImageFrame>
    {
        internal ImageFrameCollection(ImageContent parent, IEnumerable<SelneNo.Image> images, ContentContext<ScopeItem> context)
        {
            foreach (var image in images)
            {
                GetItems().Add(new ImageFrame(parent, context, new ImageSource(image)));
            }
        }
    }
}
