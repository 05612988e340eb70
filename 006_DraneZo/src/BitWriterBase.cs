/// <summary>
/// Packs variable-width codes into bytes, least significant bit first, and collects them in a
/// buffer. The buffer holds prefixLength reserved bytes followed by up to 255 data bytes. When the
/// buffer fills, FlushBlock writes the data count into byte 0 and sends count + 1 bytes to the
/// sink. FinishBlock emits the end code, flushes any partial byte and block, writes the end marker
/// and then completes the sink. WriteBits relies on the base class's GetCodeMask and GetCodeSize
/// agreeing with each other.
/// </summary>
internal class BitWriterBase : EncoderBase {
    private int prefixLength;
    private int capacity;
    private byte[] buffer;
    private int bitCount;
    private int bitAccumulator;
    private int position;
    private IStreamSink sink;

    protected BitWriterBase(IStreamSink sink, int codeSize, int prefixLength, ExtraParams extraParams, int imageWidth, EncoderOptions options, int imageHeight) : base(codeSize, extraParams, imageWidth, options, imageHeight) {
        this.prefixLength = 1;
        if (sink == null) {
            throw new System.ArgumentNullException(ResourceStrings.GetString(1901152052));
        }
        this.sink = sink;
        this.prefixLength = prefixLength;
        // Data bytes start after the reserved header bytes, so position == prefixLength means the
        // buffer holds no data yet.
        buffer = new byte[255 + this.prefixLength];
        position = this.prefixLength;
        capacity = buffer.Length;
    }
    protected byte[] GetBuffer() {
        return buffer;
    }
    protected IStreamSink GetStream() {
        return sink;
    }
    public override void FinishBlock(int value) {
        base.FinishBlock(value);
        OutputCode(GetEndCode());
        if (position != prefixLength) {
            if (bitCount != 0) {
                // A leftover partial byte goes into the current block if there is room. Otherwise
                // the full block is flushed first and the partial byte is sent on its own by
                // WriteRemainder.
                if (position < capacity) {
                    buffer[position++] = (byte)bitAccumulator;
                    FlushBlock(position - prefixLength);
                } else {
                    FlushBlock(position - prefixLength);
                    WriteRemainder();
                }
            } else {
                FlushBlock(position - prefixLength);
            }
        } else if (bitCount != 0) {
            WriteRemainder();
        }
        WriteEndMarker();
        sink.Complete(value);
    }
    protected override void WriteBits(int code) {
        code &= GetCodeMask();
        // Example with code size 9: if bitCount is 3, the code lands in bits 3..11 and bitCount
        // becomes 12. One byte is then emitted, leaving 4 pending bits.
        bitAccumulator |= code << bitCount;
        bitCount += GetCodeSize();
        while (bitCount >= 8) {
            if (position < capacity) {
                buffer[position++] = (byte)bitAccumulator;
                bitAccumulator >>= 8;
                bitCount -= 8;
            } else {
                // On a full buffer, the block is flushed and position is reset, and the loop comes
                // round again to store the same byte.
                FlushBlock(position - prefixLength);
                position = prefixLength;
            }
        }
    }
    protected virtual void FlushBlock(int count) {
        buffer[0] = (byte)count;
        sink.Write(buffer, count + 1);
    }
    protected virtual void WriteEndMarker() {
        sink.Write(new byte[1], 1);
    }
    private void WriteRemainder() {
        byte[] remainder;
        // With a header, the single leftover byte is sent as a one-byte block, a count of 1
        // followed by the byte. Without a header, only the byte is written.
        if (prefixLength > 0) {
            remainder = new byte[2];
            remainder[0] = 1;
            remainder[1] = (byte)bitAccumulator;
        } else {
            remainder = new byte[1];
            remainder[0] = (byte)bitAccumulator;
        }
        sink.Write(remainder, remainder.Length);
    }
}
