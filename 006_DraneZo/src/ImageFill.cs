using System.Drawing;
using System.Numerics;
using System.Threading;

internal sealed class ImageFill : ColorSpace6
{
    private float originX;
    private float originY;
    private string imageName;

    internal ImageFill(string imageName, string name, float originX, float originY, bool unused) : base(name, false)
    {
        this.originX = originX;
        this.originY = originY;
        this.imageName = imageName;
    }

    /// <summary>
    /// The result covers the full bounds but is limited to the part that also lies inside the clip.
    /// </summary>
    protected override PixelBuffer BuildResult(RenderContext context, Bounds4 bounds, Bounds4 clip)
    {
        return new ContentBinding2(bounds, Bounds4.Intersect(bounds, clip));
    }

    protected override void OnProcessed(RenderContext context, Bounds4 bounds, PixelBuffer target, CancellationToken token)
    {
        PointF origin = context.ScalePoint(originX, originY);
        // The origin is truncated toward zero, so sub-pixel offsets are dropped.
        int offsetX = (int)origin.X;
        int offsetY = (int)origin.Y;
        PixelBuffer source = context.Resolve(GetIndex(), bounds, imageName, token);
        int[] pixels = source.GetPixels();
        int scale = source.GetSampler().__n35b3d47cb009df0a5620a4df();
        Rectangle sourceRect = new Rectangle(source.GetLeft(), source.GetTop(), source.GetWidth(), source.GetHeight());

        ParallelRegionRunner runner = new ParallelRegionRunner();
        // Each target pixel reads the source shifted by the origin; pixels outside the source area
        // follow the sampler's edge mode.
        runner.ForEachInRectangle(bounds.ToRectangle(), (x, y) =>
        {
            Vector4 color = ColorConverter4.UnpackArgb(EdgeModeSampler.SampleWithEdgeMode(x - offsetX, y - offsetY, sourceRect, pixels, scale));
            target.SetPixel(x, y, ColorConverter4.PackArgb(color));
        }, token);
    }
}
