/*
 * A brush that paints from an image keeps the image, the region of it to use, image attributes and
 * a wrap mode. Every public constructor chains down to the private four-argument one and supplies
 * defaults where needed: tile wrapping, a destination rectangle from the origin about 2^31 units
 * on each side, and new ImageAttributes. That constructor rejects null inputs and clips the
 * destination to the image bounds. It stores the clipped area as the source rectangle, which the
 * getters return unchanged.
 */
using System;
using System.Runtime.Serialization;
namespace SelneNo.Brushes
{
    [Serializable]
    internal sealed class TextureBrush : TransformBrush
    {
        private readonly Image image;
        private readonly RectangleF imageRectangle;
        private readonly ImageAttributes imageAttributes;
        public TextureBrush(Image image)
            : this(image, WrapMode.Tile)
        {
        }
        public TextureBrush(Image image, WrapMode wrapMode)
            : this(image, wrapMode, new RectangleF(0f, 0f, 2.1474836e+09f, 2.1474836e+09f))
        {
        }
        public TextureBrush(Image image, WrapMode wrapMode, RectangleF dstRect)
            : this(image, dstRect, wrapMode, new ImageAttributes())
        {
        }
        public TextureBrush(Image image, WrapMode wrapMode, Rectangle dstRect)
            : this(image, wrapMode, (RectangleF)dstRect)
        {
        }
        public TextureBrush(Image image, RectangleF dstRect)
            : this(image, WrapMode.Tile, dstRect)
        {
        }
        public TextureBrush(Image image, RectangleF dstRect, ImageAttributes imageAttributes)
            : this(image, dstRect, WrapMode.Tile, imageAttributes)
        {
        }
        public TextureBrush(Image image, Rectangle dstRect)
            : this(image, (RectangleF)dstRect)
        {
        }
        public TextureBrush(Image image, Rectangle dstRect, ImageAttributes imageAttributes)
            : this(image, (RectangleF)dstRect, imageAttributes)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TextureBrush" /> class
        /// with the specified <see cref="SerializationInfo"/> and <see cref="StreamingContext"/>.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The streaming context.</param>
        private TextureBrush(SerializationInfo info, StreamingContext context)
        {
        }
        private TextureBrush(Image image, RectangleF dstRect, WrapMode wrapMode, ImageAttributes imageAttributes)
        {
            if (image == null)
            {
                throw new ArgumentNullException(nameof(image));
            }
            if (imageAttributes == null)
            {
                throw new ArgumentNullException(nameof(imageAttributes));
            }
            // The stored region is the overlap of image and destination; for bounds 0,0,100,50 and
            // dstRect 80,10,40,40 it is 80,10,20,40.
            RectangleF srcRect = RectangleF.Intersect(image.Bounds, dstRect);
            // A destination that misses the image, or only touches its edge, leaves zero width or
            // height and is rejected here.
            if (srcRect.Width == 0 || srcRect.Height == 0)
            {
                throw new ArgumentException("Source region must be not empty.");
            }
            this.image = image;
            imageRectangle = srcRect;
            this.imageAttributes = imageAttributes;
            // WrapMode belongs to the base brush, so it is set through its setter method.
            this.SetWrapMode(wrapMode);
        }
        public Image GetImage()
        {
            return this.image;
        }
        public ImageAttributes GetImageAttributes()
        {
            return this.imageAttributes;
        }
        public RectangleF GetImageRectangle()
        {
            return this.imageRectangle;
        }
    }
}
