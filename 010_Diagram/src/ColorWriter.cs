using System.Drawing;
using Aspose.Diagram;

/// <summary>
/// Writes a color entry collection.
/// </summary>
internal sealed class ColorWriter
{
    /// <summary>
    /// The collection
    /// </summary>
    private ColorEntryCollection colorEntries;

    /// <summary>
    /// The stream
    /// </summary>
    private RecordWriter2 stream;

    /// <summary>
    /// Initializes a new instance of the <see cref="ColorWriter"/> class.
    /// </summary>
    /// <param name="colorEntries">The color entries.</param>
    /// <param name="stream">The stream.</param>
    public ColorWriter(ColorEntryCollection colorEntries, RecordWriter2 stream)
    {
        this.colorEntries = colorEntries;
        this.stream = stream;
    }

    /// <summary>
    /// Writes this instance.
    /// </summary>
    internal void WriteColorTable()
    {
        // create buffer
        int count = colorEntries.Count;
        // The layout is two header bytes 0 and 3, a 2-byte count, then 4 bytes per color, so 3
        // colors make 16 bytes.
        byte[] buffer = new byte[(count * 4) + 4];

        // add header data
        buffer[0] = 0;
        buffer[1] = 3;

        // entries
        int offset = 2;
        // Only the first two bytes of the count are kept, so counts above 65535 do not fit.
        System.Array.Copy(System.BitConverter.GetBytes(count), 0, buffer, offset, 2);
        offset += 2;
        for (int b = 0; b < count; b++)
        {
            Color color = colorEntries[b].Color;
            // ToWin32 puts red in the low byte, then green and blue, and drops alpha.
            int value = ColorTranslator.ToWin32(color);
            System.Array.Copy(System.BitConverter.GetBytes(value), 0, buffer, offset, 4);
            offset += 4;
        }

        // output
        stream.Write(buffer, 0, buffer.Length);
        stream.Reset();
    }
}
