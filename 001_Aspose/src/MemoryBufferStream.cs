/*
 * Buffers drawing and text content in an in-memory stream and, when the base stream is released,
 * writes all the buffered bytes as a single block tagged 48.
 */
using System.IO;

internal sealed class MemoryBufferStream : StreamWrapperBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly MemoryStream buffer = new MemoryStream();

    public MemoryBufferStream(Stream stream)
    : base(stream)
    {
    }

    public MemoryBufferStream(Stream stream, int size, bool flag)
    : base(stream, size, flag)
    {
    }

    protected override void ReleaseStream()
    {
        // ToArray copies everything written so far, including bytes written directly through the
        // stream that OpenStream returns.
        this.WriteBlock(48, this.buffer.ToArray());
    }

    public override void WriteDrawing(WritableContent content)
    {
        content.WriteToStreamAs(this.buffer, StringTable.xjd(-301979465));
    }

    public override void WriteText(BinaryObject content)
    {
        content.WriteToStreamAs(this.buffer, StringTable.xjd(-301979465));
    }

    public override Stream OpenStream()
    {
        return this.buffer;
    }
}
