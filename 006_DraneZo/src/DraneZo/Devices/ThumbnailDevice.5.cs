using System;
using System.Drawing.Imaging;

namespace DraneZo.Devices;

/// <summary>
/// Represents instrument for PDF-document to thumbnail conversion.
/// </summary>
public sealed class ThumbnailDevice : ImageDevice
{
    #region Fields

    private readonly int _thumbnailWidth;

    private readonly int _thumbnailHeight;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates instance of the <see cref="ThumbnailDevice"/> class with default dimensions of the output image. 
    /// </summary>
    public ThumbnailDevice()
    {
        // The default limit is 200 × 200. Rendering uses the base defaults of 150 dpi and zero
        // width and height.
        _thumbnailWidth = 200;
        _thumbnailHeight = 200;
    }

    /// <summary>
    /// Creates instance of the <see cref="ThumbnailDevice"/> class with specified dimensions of the output image.
    /// </summary>
    /// <param name="width">Width of the output image.</param>
    /// <param name="height">Height of the output image.</param>
    public ThumbnailDevice(int width, int height)
    {
        _thumbnailWidth = width;
        _thumbnailHeight = height;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Converts page to thumbnail.
    /// </summary>
    /// <param name="page">A page for conversion.</param>
    /// <param name="output">Stream that receives output.</param>
    public override void Process(Page page, System.IO.Stream output)
    {
        using var image = CreateRenderResult(page);
        using var originImage = image.GetPathState().GetBitmap();

        // Each side is clamped on its own, so the aspect ratio can change. For example, a 1275 ×
        // 1650 render becomes 200 × 200, and a 150 × 300 render becomes 150 × 200.
        var width = (originImage.Width > _thumbnailWidth) ? _thumbnailWidth : originImage.Width;
        var height = (originImage.Height > _thumbnailHeight) ? _thumbnailHeight : originImage.Height;
        using var thumbnailImage = originImage.GetThumbnailImage(width, height, null, IntPtr.Zero);

        // Output is always PNG, whatever the device name suggests.
        thumbnailImage.Save(output, ImageFormat.Png);
        image.GetPathState().Dispose();
    }

    #endregion
}
