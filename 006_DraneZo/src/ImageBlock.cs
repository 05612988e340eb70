/*
 * Holds an image's lazily loaded bytes with its pixel size, resolutions and codec. It computes the
 * size the image should take in a container under a fit mode, and draws it either onto a bitmap
 * canvas or into a vector context. InitializeImage must run first: it fills the fields the other
 * methods read and passes the width-to-height ratio to eisc, while the fit code compares the
 * container ratio with eisb(). ComputeFitSize remembers its last result together with the
 * container size and mode, and returns it unchanged for an identical call.
 */
using System;
using System.Drawing;

internal class ImageBlock : CachedResource2
{
    private float imageWidth;

    private float imageHeight;
    /// <summary>
    /// Null until the first ComputeFitSize call; together with the three fields below they form a
    /// one-entry cache.
    /// </summary>
    private float? fitWidth;
    private float? fitHeight;
    private float fitContainerWidth;
    private float fitContainerHeight;
    private dao fitType;

    private System.Lazy<byte[]> imageData;
    protected void InitializeImage(System.Lazy<byte[]> imageData, CodecKind imageFormat, SizeF imageSize, float horizontalResolution, float verticalResolution)
    {
        this.imageData = imageData;
        imageWidth = imageSize.Width;
        imageHeight = imageSize.Height;
        // A 200 by 100 image passes 2; zero height passes positive infinity instead of dividing.
        eisc(imageSize.Height != 0 ? imageSize.Width / imageSize.Height : float.PositiveInfinity);
        this.horizontalResolution = horizontalResolution;
        this.verticalResolution = verticalResolution;
        this.imageFormat = imageFormat;
    }

    public override Tuple<float?, float?> GetIntrinsicSize(float padding)
    {
        // The padding argument is not used; the stored pixel size is returned as is.
        return new Tuple<float?, float?>(imageWidth, imageHeight);
    }

    public override Tuple<float, float> ComputeFitSize(float containerWidth, float containerHeight, dao type)
    {
        // Once a size is computed it is cached, and later calls with the same container and mode
        // return it.
        if (fitHeight.HasValue && fitWidth.HasValue && fitContainerWidth == containerWidth && fitContainerHeight == containerHeight && fitType == type)
            return new Tuple<float, float>(fitWidth.Value, fitHeight.Value);

        // Ratio of the container, so 300 by 100 gives 3; it is compared with eisb() to pick which
        // side is kept.
        var heightScale = containerWidth / containerHeight;
        var w = containerWidth;
        var h = containerHeight;
        switch (type)
        {
            // Stretch ignores the container and uses the image's own size.
            case dao.Stretch:
                w = imageWidth;
                h = imageHeight;
                break;
            case dao.ScaleUp:
                // With a 300 by 100 container and eisb() returning 2, 3 is not less than 2, so h =
                // 300 / 2 = 150 and the result is 300 by 150, at least as large as the container.
                if (heightScale < eisb())
                {
                    w = (float)(h * eisb());
                }
                else
                {
                    h = (float)(w / eisb());
                }

                break;
            case dao.Scale:
                // The comparison is reversed here: in the same example 3 > 2, so w = 100 * 2 = 200
                // and the result is 200 by 100, which fits inside the container.
                if (heightScale > eisb())
                {
                    w = (float)(h * eisb());
                }
                else
                {
                    h = (float)(w / eisb());
                }

                break;
            case dao.ScaleDown:
                // An image that fits in both directions keeps its natural size; otherwise it is
                // scaled to fit. The nested call overwrites the cache, and the assignments below
                // then store it again under ScaleDown.
                var tmp = imageWidth <= containerWidth && imageHeight <= containerHeight
                    ? ComputeFitSize(containerWidth, containerHeight, dao.Stretch)
                    : ComputeFitSize(containerWidth, containerHeight, dao.Scale);
                if (tmp != null)
                {
                    w = tmp.Item1;
                    h = tmp.Item2;
                }
                break;
        }
        fitWidth = w;
        fitHeight = h;
        fitContainerWidth = containerWidth;
        fitContainerHeight = containerHeight;
        fitType = type;
        return new Tuple<float, float>(w, h);
    }

    public override void DrawRaster(Painter resources, IBitmapCanvas content, float width, float height, RenderOptions options)
    {
        // Reading imageData.Value loads the bytes on first draw. The decoded frame is drawn whole
        // into a width by height rectangle at the origin and disposed when drawing ends.
        using (var bitmapFrame = resources.gvxc().__n9bc08222b4821a38c04759e4(imageData.Value))
        {
            IBitmapCanvas cb = content;
            Rectangle srcRectangle = new Rectangle(0, 0, bitmapFrame.__n82ebfe51149e986c07e88cc6(), bitmapFrame.__n075407b7edde781406566adf());
            const int dstX = 0, dstY = 0;

            cb.DrawImage(srcRectangle, new Rectangle(dstX, dstY, ComparableValue.bcls(width).bcly(), ComparableValue.bcls(height).bcly()), bitmapFrame);
        }
    }

    public override void DrawVector(Painter resources, IRenderContext content, float width, float height, RenderOptions options)
    {
        // Nothing is drawn when either the target or the image lacks a positive width and height.
        if (!(width > 0 && height > 0 && imageWidth > 0 && imageHeight > 0))
            return;

        // At a resolution other than 96, a transform built from horizontalResolution / 96 and
        // verticalResolution / 96 is applied to the context state before drawing; 144 dpi gives a
        // factor of 1.5.
        if (horizontalResolution != 96 || verticalResolution != 96)
            content.GetState().__n892fece9082bb4022bf7ac5d(((IGraphicsBackend)resources.gvxc()).__nd31ae36acb27250cd87455a7(horizontalResolution / 96f, 0, 0, verticalResolution / 96f, 0, 0));
        resources.gvxm(imageData.Value, imageFormat, new RectangleF(0, 0, width, height));
    }

    /// <summary>
    /// Horizontal resolution of picture.
    /// </summary>
    private float horizontalResolution;

    /// <summary>
    /// Vertical resolution of picture.
    /// </summary>
    private float verticalResolution;

    /// <summary>
    /// Image format of a picture to be embedded.
    /// </summary>
    private CodecKind imageFormat;
}
