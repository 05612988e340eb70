using DraneZo.Drawing;

namespace DraneZo.Devices;

/// <summary>
/// Represents instrument for PDF-document to GIF-image conversion.
/// </summary>
public sealed class GifDevice : ImageDevice
{
    /// <summary>
    /// Converts page to GIF-image.
    /// </summary>
    /// <param name="page">PDF page.</param>
    /// <param name="output">Stream that receives GIF-image. </param>
    public override void Process(Page page, System.IO.Stream output)
    {
        // The using declaration releases the render result; its path state is disposed separately
        // after Save has encoded it.
        using var image = CreateRenderResult(page);
        var imageUtils = new ImageEncoder(image.GetPathState());
        imageUtils.Save(output, new FormatEncoderOptions(DraneZo.Drawing.ImageFormat.Gif));
        image.GetPathState().Dispose();
        
    }
}
