/*
 * Renders a page with the base device's painting node and writes it to the stream as GIF.
 */
namespace DraneZo.Devices;

using System.IO;

public sealed class GifDevice : ImageDevice
{
    public override void Process(Page page, Stream output)
    {
        using var renderer = CreatePaintingNode(page);
        var saver = new ImageSaver(renderer.CurrentImage());
        saver.SaveToStreamWithOptions(
            output,
            new ImageFormatSetting(DraneZo.Drawing.ImageFormat.Gif));
        // Releases the rendered image once saved.
        renderer.CurrentImage().Dispose();
    }
}
