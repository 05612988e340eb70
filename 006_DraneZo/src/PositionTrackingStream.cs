/*
 * Counts how many bytes would be written without keeping them: each write only advances a counter,
 * and Position reports that counter. SetMark records the current count along with a size value,
 * and RestorePosition sets the count back to the mark, so anything written after the mark is no
 * longer counted.
 */
using System.IO;

//Stream data wrapper capture size of the data stored in the stream
internal sealed class PositionTrackingStream : StreamBase
{
    private readonly PostScriptDocument document;
    private long startResourcesRegion;
    private int resourceNeedSize;
    private long countWrittenBytes;

    public PositionTrackingStream(PostScriptDocument document) : base(new MemoryStream())
    {
        this.document = document;
    }

    /// <summary>
    /// Bytes are counted but never stored; these overrides pass nothing to the wrapped
    /// MemoryStream.
    /// </summary>
    public override void WriteByte(int value)
    {
        ++countWrittenBytes;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {

        countWrittenBytes += count;
    }

    public override void Flush()
    {
    }

    public override void Close()
    {
    }

    public long GetByteCount()
    {
        return countWrittenBytes;
    }

    public override long Position
    {
        get => this.countWrittenBytes;
    }

    public override void SetMark(int value)
    {
        startResourcesRegion = Position;
        resourceNeedSize = value;
    }

    public override void RestorePosition()
    {
        // A negative mark raises an IOException, and the count is left unchanged.
        bool valIsNegative = startResourcesRegion < 0 ? true : false;

        if (valIsNegative)
        {
            throw new System.IO.IOException(StringDecoder2.DecodeString(1581234250));
        }

        countWrittenBytes = startResourcesRegion;

    }
}
