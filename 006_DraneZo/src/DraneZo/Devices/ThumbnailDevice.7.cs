namespace DraneZo.Devices;

public sealed class ThumbnailDevice : ImageDevice
{
    /// <summary>
    /// These only bound the thumbnail. The base size is not set, so the page first renders at the
    /// default 150 dpi.
    /// </summary>
    private readonly int _width;
    private readonly int _height;

    /// <summary>
    /// Initializes a new instance of the <see cref="ThumbnailDevice"/> class.
    /// </summary>
    public ThumbnailDevice()
    {
        _width = 200;
        _height = 200;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ThumbnailDevice"/> class.
    /// </summary>
    /// <param name="width">
    /// The thumbnail width in pixels. If the width is greater than the image
    /// width, the function returns the full-size image.
    /// </param>
    /// <param name="height">
    /// The thumbnail height in pixels. If the height is greater than the image
    /// height, the function returns the full-size image.
    /// </param>
    public ThumbnailDevice(int width, int height)
    {
        _width = width;
        _height = height;
    }

    /// <summary>
    /// Converts the PDF document to an image thumbnail.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="output">The output stream.</param>
    public override void Process(DraneZo.Page page, System.IO.Stream output)
    {
        using var bitmapResult = RenderPage(page);
        
        var bitmap = bitmapResult.GetBitmap().ToBitmap();
        // Each side is clamped on its own, so the aspect ratio is not kept. For example, a
        // 1275×1650 render becomes 200×200 with the defaults.
        var width = bitmap.Width > _width ? _width : bitmap.Width;
        var height = bitmap.Height > _height ? _height : bitmap.Height;
        // The thumbnail is always saved as PNG, whatever the output stream is for.
        using (var thumbnail = bitmap.GetThumbnailImage(width, height, null, System.IntPtr.Zero))
        {
            thumbnail.Save(output, System.Drawing.Imaging.ImageFormat.Png);
        }
        bitmap.Dispose();
        bitmapResult.GetBitmap().Dispose();
    }
}
