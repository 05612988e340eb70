/*
 * Collects a fixed-length run of input bytes and exposes part of them as output. The constructor
 * registers the start and stop byte sequences with the base parser and marks the filter optional.
 * PopState makes a buffer from the current buffer size and starts collecting. AdvanceIndex passes
 * each collected byte through the cipher into that buffer. NotifyObserver then copies the buffered
 * bytes past the descriptor limit into output, so it relies on the buffer that PopState created.
 */
using System;
using System.Text;

internal sealed class AsciiFilter : ParentBase, IIntPairAccessor
{
    private byte[] output;

    private ByteBuffer3 buffer;

    private StreamCipher3 cipher;

    private byte[] allowedTrailingBytes;

    private int bufferSize;

    private int offset;

    private bool collecting;

    public AsciiFilter(BufferState state, ParentBase parent)
        : base(state, parent)
    {
        SetOptional(true);
        stopSequences = new byte[4][]
        {
            Encoding.ASCII.GetBytes("Length"),
            Encoding.ASCII.GetBytes("CloudQuota"),
            Encoding.ASCII.GetBytes("Blocks"),
            Encoding.ASCII.GetBytes("ASPOSE15.14.0.0")
        };
        startSequences = new byte[10][]
        {
            Encoding.ASCII.GetBytes("Size"),
            Encoding.ASCII.GetBytes("Params"),
            Encoding.ASCII.GetBytes("Filter"),
            Encoding.ASCII.GetBytes("DecodeParms"),
            Encoding.ASCII.GetBytes("Title"),
            Encoding.ASCII.GetBytes("Contents"),
            Encoding.ASCII.GetBytes("Description"),
            Encoding.ASCII.GetBytes("Name"),
            Encoding.ASCII.GetBytes("ProductionSettings"),
            Encoding.ASCII.GetBytes("Subtype")
        };
        // ASCII space and line feed are the only byte values accepted straight after the collected
        // run ends.
        allowedTrailingBytes = new byte[2] { 32, 10 };
    }

    public byte[] GetOutput()
    {
        return output;
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public int GetBufferSize()
    {
        return bufferSize;
    }

    public void SetBufferSize(int value)
    {
        bufferSize = value;
    }

    public override void ResetState()
    {
        output = null;
        buffer = null;
        // The cipher is replaced on each reset, so the next run starts with a newly built cipher.
        cipher = new StreamCipher3(StreamCipher3.CipherVariant.Base85);
        base.ResetState();
    }

    protected override void AdvanceIndex(int index)
    {
        int size = ((IIntPairAccessor)this).GetBufferSize();
        // Collection lasts for size bytes counted from startIndex. For example, with startIndex
        // 100 and size 4, indices 100 to 103 are collected; index 104 gives 5 > 4, which ends
        // collection and requires that byte to be a space or line feed.
        if (collecting && index - startIndex + 1 > size)
        {
            collecting = false;
            if (Array.IndexOf(allowedTrailingBytes, input[index]) == -1)
            {
                throw new ComponentException(string.Format("Invalid data at position {0}. Not ASCII85 data", index));
            }
        }
        if (collecting)
        {
            byte value = cipher.Encrypt(input[index]);
            buffer.WriteByte(value);
        }
        base.AdvanceIndex(index);
    }

    protected override void PopState()
    {
        base.PopState();
        buffer = new ByteBuffer3(((IIntPairAccessor)this).GetBufferSize());
        collecting = true;
    }

    protected override void NotifyObserver()
    {
        // Output is the slice of the buffer from the descriptor limit up to the write position;
        // with position 50 and limit 10 it holds the 40 bytes starting at buffer index 10.
        output = new byte[buffer.GetPosition() - GetDescriptor().GetLimit()];
        Array.Copy(buffer.GetBuffer(), GetDescriptor().GetLimit(), output, 0, buffer.GetPosition() - GetDescriptor().GetLimit());
        base.NotifyObserver();
    }
}
