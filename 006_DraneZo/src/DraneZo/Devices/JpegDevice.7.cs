namespace DraneZo.Devices;

/// <summary>
/// Writes one page as JPEG. Constructors without a resolution keep the base 150 dpi, and those
/// without a quality keep 100.
/// </summary>
public sealed class JpegDevice : ImageDevice
{
    /// <summary>
    /// The quality is converted to a byte when saving, so only 0 to 255 fit.
    /// </summary>
    private int _quality = 100;

    /// <summary>
    /// Initializes a new instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    public JpegDevice()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    /// <param name="resolution">The resolution.</param>
    public JpegDevice(Resolution resolution)
        : base(resolution)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    /// <param name="quality">The quality.</param>
    public JpegDevice(int quality)
    {
        // Resolution comes from the implicit base constructor, which gives 150 dpi.
        _quality = quality;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    /// <param name="resolution">The resolution.</param>
    /// <param name="quality">The quality.</param>
    public JpegDevice(Resolution resolution, int quality)
        : base(resolution)
    {
        _quality = quality;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    public JpegDevice(int width, int height)
        : base(width, height)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    /// <param name="pageSize">The page size.</param>
    public JpegDevice(PageSize pageSize)
        : base(pageSize)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <param name="resolution">The resolution.</param>
    /// <param name="quality">The quality.</param>
    public JpegDevice(int width, int height, Resolution resolution, int quality)
        : base(width, height, resolution)
    {
        _quality = quality;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    /// <param name="pageSize">The page size.</param>
    /// <param name="resolution">The resolution.</param>
    /// <param name="quality">The quality.</param>
    public JpegDevice(PageSize pageSize, Resolution resolution, int quality)
        : base(pageSize, resolution)
    {
        _quality = quality;
    }

    /// <summary>
    /// Draws the PDF document on the image and saves it to <i>output</i> stream.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <param name="output">The output stream.</param>
    
    public override void Process(DraneZo.Page page, System.IO.Stream output)
    {
        // The rendered page is disposed when the method ends, after the JPEG has been written.
        using var bitmapResult = RenderPage(page);
        var converter = new ImageWriter(bitmapResult.GetBitmap());
        converter.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte)_quality));
        bitmapResult.GetBitmap().Dispose();
    }
}
