/*
 * Acts as a write sink that keeps only a byte count. Writes never touch the MemoryStream passed to
 * the base. Position reports the running count, and Flush and Close do nothing. Mark saves the
 * current count and Reset restores it.
 */
using System.IO;

internal sealed class CountingStream2 : BufferedStreamBase
{
    private readonly DocumentExporter exporter;
    private long markPosition;
    private int readLimit;
    private long writtenCount;

    public CountingStream2(DocumentExporter strategy) : base(new MemoryStream())
    {
        exporter = strategy;
    }

    public override void CountByte(int value)
    {
        this.writtenCount++;
    }

    public override void Write(byte[] array, int offset, int count)
    {
        this.writtenCount += count;
    }

    public override void Flush()
    {
    }

    public override void Close()
    {
    }

    public long GetWrittenCount() { return this.writtenCount; }

    public override long Position
    {
        get { return this.writtenCount; }
    }

    public override void Mark(int ch)
    {
        markPosition = Position;
        readLimit = ch;
    }

    public override void Reset()
    {
        // Reset without a prior Mark restores the field default of 0, because markPosition starts
        // at 0.
        if (markPosition < 0)
            throw new IOException(StringTable5.Lookup(-844229684));
        writtenCount = markPosition;
    }
}
