/*
 * Runs every input byte through a StreamCipher3 in its Eexec variant and collects the output,
 * keeping everything past a leading count of bytes as the result. The ParentBase base drives the
 * order of calls. ResetState drops the old result and buffer and makes a fresh cipher. PopState
 * then allocates the buffer from the size given through SetBufferSize, and AdvanceIndex encrypts
 * and stores one byte per index. NotifyObserver trims the output and copies it into result.
 */
using System;
using System.Text;

internal sealed class CipherStreamTransform : ParentBase, IIntPairAccessor {
    private byte[] result;
    private ByteBuffer3 buffer;
    private StreamCipher3 cipher;
    private int bufferSize;
    private int offset;
    /// <summary>
    /// Marks the transform optional and fills aoid with four and startSequences with ten ASCII byte
    /// arrays taken from StringDecoder2.
    /// </summary>
    public CipherStreamTransform(BufferState state, ParentBase parent) : base(state, parent) {
        SetOptional(true);
        aoid = new byte[][]{Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470917)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470943)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470087)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580470092))};
        startSequences = new byte[][]{Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580473646)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580473635)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580473652)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580473806)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471151)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471125)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471106)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580471115)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580473792)), Encoding.ASCII.GetBytes(StringDecoder2.GetString(1580473836))};
    }
    public byte[] GetResult() {
        return result;
    }
    public int GetOffset() {
        return offset;
    }
    public void SetOffset(int value) {
        offset = value;
    }
    public int GetBufferSize() {
        return bufferSize;
    }
    public void SetBufferSize(int value) {
        bufferSize = value;
    }
    public override void ResetState() {
        result = null;
        buffer = null;
        cipher = new StreamCipher3(StreamCipher3.CipherVariant.Eexec);
        base.ResetState();
    }
    /// <summary>
    /// PopState must have run after ResetState, since buffer stays null until then and WriteByte
    /// would throw.
    /// </summary>
    protected override void AdvanceIndex(int index) {
        byte value = cipher.Encrypt(input[index]);
        buffer.WriteByte(value);
        base.AdvanceIndex(index);
    }
    protected override void PopState() {
        base.PopState();
        buffer = new ByteBuffer3(((IIntPairAccessor)this).GetBufferSize());
    }
    protected override void NotifyObserver() {
        // Skips the first GetLimit bytes of the output: with position 100 and limit 4, result
        // holds the 96 bytes starting at index 4.
        result = new byte[buffer.GetPosition() - GetDescriptor().GetLimit()];
        Array.Copy((Array)buffer.GetBuffer(), GetDescriptor().GetLimit(), (Array)result, 0, buffer.GetPosition() - GetDescriptor().GetLimit());
        base.NotifyObserver();
    }
}
