using System;
using System.Drawing;

internal class ImageElement : CacheEntry
{
    private float width;
    private float height;
    private Lazy<byte[]> data;
    private float resolutionX;
    private float resolutionY;
    private ImageOptions options;

    protected void Setup(Lazy<byte[]> data, ImageOptions options, SizeF size, float resolutionX, float resolutionY)
    {
        this.data = data;
        width = size.Width;
        height = size.Height;
        // A zero height gives an infinite ratio rather than NaN when width is also zero; 200 by
        // 100 gives 2.
        SetAspectRatio(height != 0f ? width / height : float.PositiveInfinity);
        this.resolutionX = resolutionX;
        this.resolutionY = resolutionY;
        this.options = options;
    }

    public override Tuple<float?, float?> GetIntrinsicSize(float available)
    {
        // The available space is ignored; the natural size is always returned.
        return Tuple.Create<float?, float?>(width, height);
    }

    public override void Draw(RenderTarget target, ImageSurface surface, float targetWidth, float targetHeight, RenderPen pen)
    {
        // The lazy bytes are produced on first access and reused by later draws.
        using (ImageSurface image = target.GetContext().CreateSurface(data.Value))
        {
            Rectangle source = new Rectangle(0, 0, image.GetWidth(), image.GetHeight());
            int pixelWidth = LengthValue.FromValue(targetWidth).ToInt32();
            int pixelHeight = LengthValue.FromValue(targetHeight).ToInt32();
            surface.DrawImage(source, new Rectangle(0, 0, pixelWidth, pixelHeight), image);
        }
    }

    public override void Draw(RenderTarget target, PathSurface surface, float targetWidth, float targetHeight, RenderPen pen)
    {
        // Zero or negative sizes draw nothing.
        if (targetWidth > 0f && targetHeight > 0f && width > 0f && height > 0f)
        {
            // 96 is the baseline resolution; 192 by 192 scales both axes by 2.
            if (resolutionX != 96f || resolutionY != 96f)
            {
                surface.GetTransform().Multiply(((RenderContext)target.GetContext()).CreateMatrix(resolutionX / 96f, 0f, 0f, resolutionY / 96f, 0f, 0f));
            }
            target.DrawImage(data.Value, options, new RectangleF(0f, 0f, targetWidth, targetHeight));
        }
    }
}
