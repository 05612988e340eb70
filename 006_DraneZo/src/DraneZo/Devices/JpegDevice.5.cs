using DraneZo.Drawing;

namespace DraneZo.Devices;

/// <summary>
/// Represents instrument for PDF-document to Jpeg-image conversion.
/// </summary>
public sealed class JpegDevice : ImageDevice
{
    #region Fields

    /// <summary>
    /// Quality defaults to 100. It is cast to byte when encoding, so values outside 0 to 255 wrap
    /// instead of raising an error.
    /// </summary>
    private int _quality = 100;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    public JpegDevice()
    {
    }

    /// <summary>
    /// Creates instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    public JpegDevice(Resolution resolution) : base(resolution)
    {
    }
    
    /// <summary>
    /// Creates instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    public JpegDevice(int quality)
    {
        // Only quality is set here; resolution keeps the base default of 150 dpi.
        _quality = quality;
    }

    /// <summary>
    /// Creates instance of the <see cref="JpegDevice"/> class.
    /// </summary>
    public JpegDevice(Resolution resolution, int quality) : base(resolution)
    {
        _quality = quality;
    }

    /// <summary>
    /// Creates instance of the <see cref="JpegDevice"/> class with specified dimensions.
    /// </summary>
    /// <param name="width">Width of the output image.</param>
    /// <param name="height">Height of the output image.</param>
    public JpegDevice(int width, int height) : base(width, height)
    {
    }

    /// <summary>
    /// Creates instance of the <see cref="JpegDevice"/> class with specified <see cref="PageSize" />.
    /// </summary>
    /// <param name="pageSize">Size of the output image.</param>
    public JpegDevice(PageSize pageSize) : base(pageSize)
    {
    }

    /// <summary>
    /// Creates instance of the <see cref="JpegDevice"/> class with specified dimensions and <see cref="Resolution"/>.
    /// </summary>
    /// <param name="width">Width of the output image.</param>
    /// <param name="height">Height of the output image.</param>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    /// <param name="quality"> Quality </param>
    public JpegDevice(int width, int height, Resolution resolution, int quality) : base(width, height, resolution)
    {
        // Size and resolution are fixed by the base constructor before quality is stored.
        _quality = quality;
    }

    /// <summary>
    /// Calculates dimensions of the output image according to specified <see cref="PageSize"/> and <see cref="Resolution"/>
    /// and creates instance of the <see cref="JpegDevice"/> class with resulting dimensions.
    /// </summary>
    /// <param name="pageSize"><see cref="PageSize"/> of the page for conversion.</param>
    /// <param name="resolution"><see cref="Resolution"/> for the output image.</param>
    /// <param name="quality"> Quality </param>
    public JpegDevice(PageSize pageSize, Resolution resolution, int quality) : base(pageSize, resolution)
    {
        _quality = quality;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Converts page of the PDF-document to Jpeg-image.
    /// </summary>
    /// <param name="page">Page for conversion.</param>
    /// <param name="output">Stream that receives Jpeg-image. </param>
    public override void Process(Page page, System.IO.Stream output)
    {
        // The render result is released by using, and its path state is disposed after encoding.
        using var image = CreateRenderResult(page);
        
        var imageConverter = new ImageEncoder(image.GetPathState());
        // The unchecked byte cast applies here. For example, a quality of 300 reaches the encoder
        // as 44.
        imageConverter.Save(output, new FormatEncoderOptions(DraneZo.Drawing.ImageFormat.Jpeg, (byte)_quality));
        image.GetPathState().Dispose();
    }

    #endregion
}
