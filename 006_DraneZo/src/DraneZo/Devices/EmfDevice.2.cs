/*
 * Renders a page to a bitmap with the base device settings and writes it to the stream as EMF.
 */
namespace DraneZo.Devices;

public sealed class EmfDevice : ImageDevice
{
public override void Process(DraneZo.Page page, System.IO.Stream output)
{
    using var bitmapResult = RenderPage(page);
    var converter = new ImageWriter(bitmapResult.GetBitmap());
    converter.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Emf));
    bitmapResult.GetBitmap().Dispose();
}
}
