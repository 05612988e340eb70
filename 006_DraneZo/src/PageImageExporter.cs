/*
 * Renders one page to PNG at the given resolution into a memory stream, which is returned to the
 * caller, who then owns and must dispose it.
 */
using System;
using System.IO;
using DraneZo;
using DraneZo.Devices;

internal static class PageImageExporter
{
    internal static MemoryStream RenderToPng(Page page, int resolution)
    {
        if (page == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580951152));
        }
        if (resolution <= 0)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580951045), resolution, StringDecoder2.GetString(1580951070));
        }
        MemoryStream stream = new MemoryStream();
        try
        {
            new PngDevice(new Resolution(resolution)).Process(page, stream);
            // Rewound so the caller reads the image from its start.
            stream.Position = 0L;
            return stream;
        }
        catch
        {
            // On a render failure the stream is disposed and the exception is rethrown with its
            // original stack.
            stream.Dispose();
            throw;
        }
    }
}
