using System.IO;
using Aspose.Drawing;
using DraneZo.Drawing;

namespace DraneZo.Devices;

/// <summary>
/// Represents instrument for PDF-document to PNG-image conversion.
/// </summary>
public sealed class PngDevice : ImageDevice
{
    private bool _transparentBackground;
    /// <summary>
    ///     Gets or sets the transparent background option.
    /// </summary>
    public bool TransparentBackground { get => _transparentBackground; set => _transparentBackground = value; }

    /// <summary>
    /// Converts page to PNG-image.
    /// </summary>
    /// <param name="page">PDF page.</param>
    /// <param name="output">Stream that receives PNG-image.</param>
    public override void Process(Page page, System.IO.Stream output)
    {
        using var image = CreateRenderResult(page);

        // The transparent image is used only when the option is set and the render result is a
        // ThumbnailRenderResult. Otherwise the option has no effect and the opaque path state is
        // encoded.
        var imageUtils = new ImageEncoder(
            TransparentBackground && image is ThumbnailRenderResult
                ? ((ThumbnailRenderResult)image).GetTransparentImage()
                : image.GetPathState());

        imageUtils.Save(output, new FormatEncoderOptions(DraneZo.Drawing.ImageFormat.Png));
        image.GetPathState().Dispose();
    }
}
