/*
 * Pairs an image with the region of it to paint, image attributes and a wrap mode. Every public
 * constructor chains into the private one, filling in defaults: Tile wrapping, a rectangle from
 * the origin with int.MaxValue extents, and a fresh ImageAttributes. The private constructor clips
 * the requested rectangle to the image size, rejects a result with no width or height, and then
 * stores the image, the clipped region and the attributes.
 */
#region Using Directives

using System.Runtime.CompilerServices;
using System;

#endregion

#pragma warning disable CA1062 // Проверить открытые аргументы метода.

namespace Aspose.Presentation.Graphics.Visual.Brushes
{
    [Serializable]
    internal sealed class TextureBrush : TransformBrush
    {
        private readonly Image image;
        private readonly RectangleF imageRectangle;
        private readonly ImageAttributes imageAttributes;

        public TextureBrush(Image image) : this(image, WrapMode.Tile) { }

        /// <summary>
        /// The huge default rectangle starts at the origin, so clipping it to the image size leaves
        /// the whole image.
        /// </summary>
        public TextureBrush(Image image, WrapMode wrapMode) : this(image, wrapMode, new RectangleF(0, 0, int.MaxValue, int.MaxValue)) { }

        public TextureBrush(Image image, WrapMode wrapMode, RectangleF rectangle) : this(image, rectangle, wrapMode, new ImageAttributes()) { }

        /// <summary>
        /// Turns the integer rectangle into a RectangleF and reuses the float overload.
        /// </summary>
        public TextureBrush(Image image, WrapMode wrapMode, Rectangle rectangle) : this(image, wrapMode, RectangleConverter.ToRectangleF(rectangle)) { }

        public TextureBrush(Image image, RectangleF rectangle) : this(image, WrapMode.Tile, rectangle) { }

        public TextureBrush(Image image, RectangleF rectangle, ImageAttributes imageAttributes) : this(image, rectangle, WrapMode.Tile, imageAttributes) { }

        private TextureBrush(Image image, RectangleF rectangle, WrapMode wrapMode, ImageAttributes imageAttributes)
        {
            if (image == null)
                throw (new ArgumentNullException(nameof(image)));

            if (imageAttributes == null)
                throw (new ArgumentNullException(nameof(imageAttributes)));

            // For an image of 100 by 50 and a rectangle at (80,40) of size 50 by 50, the region
            // kept is (80,40) with size 20 by 10.
            RectangleF effective = RectangleF.Intersection((RectangleF)image.GetSize(), rectangle);

            // A rectangle lying wholly outside the image leaves a zero Max_width or Max_height and
            // throws.
            if (effective.Max_width() == 0 || effective.Max_height() == 0)
                throw (new ArgumentException("rectangle is empty"));

            this.image = image;
            imageRectangle = effective;
            this.imageAttributes = imageAttributes;

            // Runs last, after every check has passed and every field is set.
            SetWrapMode(wrapMode);
        }

        #region Not published to users members

        public Image BufferedImage()
        {
            return image;
        }

        public ImageAttributes GetImageAttributes()
        {
            return imageAttributes;
        }

        public RectangleF GetImageRectangle()
        {
            return imageRectangle;
        }
        
        #endregion
    }
}
