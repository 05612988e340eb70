using System;
using System.Drawing;

/// <summary>
/// An image that is taken from a canvas element and sized in points.
/// </summary>
internal sealed partial class SizedImage : ImageElement2
{
    /// <summary>
    /// Wraps the given canvas element as an image at 96 dpi.
    /// </summary>
    /// <param name="canvas">the canvas element</param>
    /// <param name="resolution">the resolution; 96 is always used</param>
    public SizedImage(CanvasElement2 canvas, int resolution)
    {
        ImageHolder holder = new ImageHolder();
        holder.image = canvas;
        // The argument is always overwritten, so any value passed in is ignored.
        resolution = 96;
        // The bytes are produced lazily through the holder, while the size is fixed now from the
        // canvas dimensions in points.
        Func<byte[]> loader = new Func<byte[]>(holder.GetBytes);
        Initialize(new Lazy<byte[]>(loader), ImageFormat3.Png, new SizeF(ToPoints(holder.image.Width, resolution), ToPoints(holder.image.Height, resolution)), 96f, 96f);
    }

    private sealed partial class ImageHolder
    {
        public CanvasElement2 image;
    }
}
