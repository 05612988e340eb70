/*
 * Emits one image as a command sequence into a BinaryPropertyWriter: a begin command describing
 * the pixels, a single segment command, the embedded pixel bytes and an end command. The
 * constructor only stores the bytes, sizes and compression mode. WriteImageSegments does all of
 * the output and can be called again for another writer.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class ImageSegmentWriter
{
    private byte[] data;

    private int width;

    private int height;

    private float destinationWidth;

    private float destinationHeight;

    private jbd compression;

    internal ImageSegmentWriter(byte[] imageData, int imageW, int imageH, float destW, float destH, jbd compressMode)
    {
        data = imageData;
        width = imageW;
        height = imageH;
        destinationWidth = destW;
        destinationHeight = destH;
        compression = compressMode;
    }

    internal void WriteImageSegments(BinaryPropertyWriter destination)
    {
        DeferredItems header = new DeferredItems(CommandKind.BeginImage, new List<CommandArgument>());
        header.AddItem(new CommandArgument(ArgumentKind.ColorMapping, axe.DirectPixel));
        header.AddItem(new CommandArgument(ArgumentKind.ColorDepth, eed.EightBit));
        header.AddItem(new CommandArgument(ArgumentKind.SourceWidth, width));
        header.AddItem(new CommandArgument(ArgumentKind.SourceHeight, height));
        // The float destination size is truncated to int, so 99.7 becomes 99.
        header.AddItem(new CommandArgument(ArgumentKind.DestinationSize, new Point((int)destinationWidth, (int)destinationHeight)));
        header.ApplyTo(destination);
        DeferredItems segment = new DeferredItems(CommandKind.ImageSegment, new List<CommandArgument>());
        segment.AddItem(new CommandArgument(ArgumentKind.CompressMode, compression));
        segment.AddItem(new CommandArgument(ArgumentKind.StartLine, 0));
        segment.AddItem(new CommandArgument(ArgumentKind.BlockHeight, height));
        segment.ApplyTo(destination);
        new DataBlock2(data).WriteEmbeddedData(destination);
        // The end command carries a null argument list rather than an empty one.
        DeferredItems end = new DeferredItems(CommandKind.EndImage, null);
        end.ApplyTo(destination);
    }
}
