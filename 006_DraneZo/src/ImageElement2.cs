/*
 * Represents an image whose bytes load lazily, and sizes it inside a layout box. Initialize must
 * run first: it records the natural size, resolution and format. It also caches the
 * width-to-height ratio that the fit modes use. ComputeBounds works out the display size once and
 * keeps it. The two Draw overloads paint the bytes onto a bitmap target or a print session.
 */
using System;
using System.Drawing;

internal class ImageElement2 : PointScaler {
    private float originalWidth;
    private float originalHeight;
    private float? resizedWidth;
    private float? resizedHeight;
    private Lazy<byte[]> getImageBytes;
    private float imageResolutionX;
    private float imageResolutionY;
    private ImageFormat3 format;

    protected void Initialize(Lazy<byte[]> imageBytes, ImageFormat3 format, SizeF originalDimensions, float resolutionX, float resolutionY) {
        getImageBytes = imageBytes;
        originalWidth = originalDimensions.Width;
        originalHeight = originalDimensions.Height;
        // Caches width divided by height, so 200 by 100 gives 2. A zero height stores positive
        // infinity instead of dividing.
        this.SetCachedValue(originalHeight != 0 ? originalWidth / originalHeight : float.PositiveInfinity);
        this.imageResolutionX = resolutionX;
        this.imageResolutionY = resolutionY;
        this.format = format;
    }

    /// <inheritdoc />
    public override Tuple<float?, float?> ResolveRange(float objectWidth) {
        // Ignores objectWidth and reports the natural size for both bounds.
        return Tuple.Create<float?, float?>(this.originalWidth, this.originalHeight);
    }

    /// <inheritdoc />
    public override Tuple<float, float> ComputeBounds(float width, float height, Blend2 fitMode) {
        // The first computed size is kept, and later calls return it whatever box or mode they
        // pass.
        if ((this.resizedWidth != null) && (this.resizedHeight != null)) {
            return new Tuple<float, float>((float)this.resizedWidth, (float)this.resizedHeight);
        }

        float width1 = width;
        float height1 = height;
        float boxRatio = width / height;
        float? aspectRatio;
        switch (fitMode) {
            case Blend2.None:
                width1 = this.originalWidth;
                height1 = this.originalHeight;
                break;
            case Blend2.FitHeight:
                aspectRatio = this.GetCachedValue();
                // For a 100 by 100 box and ratio 2, boxRatio 1 is smaller, so width becomes 200
                // and height stays 100.
                if (boxRatio < aspectRatio) {
                    width1 = (float)(height1 * aspectRatio);
                } else {
                    height1 = (float)(width1 / aspectRatio);
                }

                break;
            case Blend2.FitWidth:
                aspectRatio = this.GetCachedValue();
                // For the same box and ratio, width stays 100 and height becomes 50.
                if (boxRatio > aspectRatio) {
                    width1 = (float)(height1 * aspectRatio);
                } else {
                    height1 = (float)(width1 / aspectRatio);
                }

                break;
            case Blend2.Stretch:
                // Uses the natural size when it fits inside the box, and FitWidth otherwise. The
                // nested call also stores its own result before this call does.
                Tuple<float, float> nullableTuple = this.originalWidth <= width && this.originalHeight <= height
                    ? this.ComputeBounds(width, height, Blend2.None)
                    : this.ComputeBounds(width, height, Blend2.FitWidth);
                if (nullableTuple != null) {
                    width1 = nullableTuple.Item1;
                    height1 = nullableTuple.Item2;
                }

                break;
        }

        this.resizedWidth = width1;
        this.resizedHeight = height1;
        return new Tuple<float, float>(width1, height1);
    }

    /// <inheritdoc />
    public override void Draw(PageRenderer4 renderer, IBitmapContext target, float width, float height, RenderOptions9 options) {
        // The bitmap is built from the lazily cached bytes and disposed after each draw.
        using (IBitmapContext source = renderer.GetFactory().LoadBitmap(this.getImageBytes.Value)) {
            var clip = new Rectangle(0, 0, source.GetWidth(), source.GetHeight());
            int left = 0, top = 0;
            int clipWidth = CssValue.FromPercent(width).ToInt32(), clipHeight = CssValue.FromPercent(height).ToInt32();
            target.DrawBitmap(clip,
                new Rectangle(left, top, clipWidth, clipHeight),
                source);
        }
    }

    /// <inheritdoc />
    public override void Draw(PageRenderer4 renderer, IPrintSession session, float width, float height, RenderOptions9 options) {
        // Draws nothing unless both the requested size and the natural size are positive.
        if (width > 0 && height > 0 && this.originalWidth > 0 && this.originalHeight > 0) {
            // A resolution other than 96 scales that axis by resolution divided by 96, so 192
            // gives a factor of 2. The transform is multiplied into the session graphics and not
            // restored here.
            if ((this.imageResolutionX != 96) || (this.imageResolutionY != 96)) {
                session.GetGraphics().MultiplyTransform(((IGraphicsFactory)renderer.GetFactory()).SetMatrix(this.imageResolutionX / 96, 0, 0, this.imageResolutionY / 96, 0, 0));
            }

            renderer.DrawImage(this.getImageBytes.Value, this.format, new RectangleF(0, 0, width, height));
        }
    }
}
