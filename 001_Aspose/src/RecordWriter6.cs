/// <summary>
/// Frames a record by pushing a header and then the payload into an extended channel, and returns
/// the channel's buffer cut to a payload limit. The header takes one of three layouts, chosen by
/// the context's border fill and by the prefix. The tail variant adds padding blocks, a final
/// padding byte and a flush, with counts driven by BlockSize and OverheadBytes fixed in the
/// constructor.
/// </summary>
internal sealed class RecordWriter6 : ICodec {
    protected readonly ViewAdapter Context;
    protected readonly IExtendedChannel Stream;
    protected readonly int BlockSize;
    protected readonly int OverheadBytes;
    protected readonly int PayloadLength;

    public RecordWriter6(ViewAdapter context, IExtendedChannel channel) {
        Context = context;
        Stream = channel;
        // PayloadLength is the channel position at construction, capped at 10 when the outline is
        // limited, and it later bounds every returned buffer.
        PayloadLength = GetCappedLength(context, channel);
        BlockSize = channel.Capacity();
        // A signature-flagged context at channel position 20 gets 4 overhead bytes; otherwise the
        // overhead is an eighth of the block size, e.g. 16 gives 2.
        if (SignatureVerifier.HasSignatureFlag(context) && ((IBufferedChannel)channel).Position() == 20) {
            OverheadBytes = 4;
            return;
        }

        OverheadBytes = BlockSize / 8;
    }

    protected static int GetCappedLength(ViewAdapter context, IBufferedChannel channel) {
        int length = channel.Position();
        if (context.GetOutline().IsLimited()) {
            length = System.Math.Min(length, 10);
        }

        return length;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int Size() {
        return PayloadLength;
    }

    public byte[] Encode(long sequence, short type, byte[] data, int offset, int length) {
        return WriteRecord(sequence, type, (byte[]) null, data, offset, length);
    }

    public byte[] WriteRecord(long sequence, short type, byte[] prefix, byte[] data, int offset, int length) {
        byte[] extendedHeader, header, shortHeader;
        int prefixLength;
        CellFill fill = Context.GetBorder();
        if (fill.UsesShortHeader()) {
            // Short form, 11 bytes: sequence at 0, type at 8, payload length at 9.
            shortHeader = new byte[11];
            BinaryHelper3.PutInt64(sequence, shortHeader, 0);
            BinaryHelper3.PutValue(type, shortHeader, 8);
            BinaryHelper3.PutUInt16(length, shortHeader, 9);
            ((IBufferedChannel)Stream).Read(shortHeader, 0, shortHeader.Length);
        } else if (!ArrayCopier.IsNullOrEmpty(prefix)) {
            prefixLength = prefix.Length;
            // Extended form: -1 at 0, 25 at 8 and 10, prefix length at 9, fill at 11, the real
            // sequence at 13, the prefix from 21 and the payload length right after it.
            extendedHeader = new byte[23 + prefixLength];
            BinaryHelper3.PutInt64(-1L, extendedHeader, 0);
            BinaryHelper3.PutValue((short) 25, extendedHeader, 8);
            BinaryHelper3.PutValue(prefixLength, extendedHeader, 9);
            BinaryHelper3.PutValue((short) 25, extendedHeader, 10);
            BinaryHelper3.PutValue(fill, extendedHeader, 11);
            BinaryHelper3.PutInt64(sequence, extendedHeader, 13);
            System.Array.Copy(prefix, 0, extendedHeader, 21, prefixLength);
            BinaryHelper3.PutUInt16(length, extendedHeader, 21 + prefixLength);
            ((IBufferedChannel)Stream).Read(extendedHeader, 0, extendedHeader.Length);
        } else {
            // Default form, 13 bytes: sequence at 0, type at 8, fill at 9, payload length at 11.
            header = new byte[13];
            BinaryHelper3.PutInt64(sequence, header, 0);
            BinaryHelper3.PutValue(type, header, 8);
            BinaryHelper3.PutValue(fill, header, 9);
            BinaryHelper3.PutUInt16(length, header, 11);
            ((IBufferedChannel)Stream).Read(header, 0, header.Length);
        }

        ((IBufferedChannel)Stream).Read(data, offset, length);
        return TrimToMaxLength(((IBufferedChannel)Stream).Buffer());
    }

    public byte[] EncodeWith(long sequence, short type, byte[] data, int offset, int length, int paddedLength, byte[] padding) {
        return WriteRecordWithTail(sequence, type, (byte[]) null, data, offset, length, paddedLength, padding);
    }

    public byte[] WriteRecordWithTail(long sequence, short type, byte[] prefix, byte[] data, int offset, int length, int paddedLength, byte[] padding) {
        byte[] result = WriteRecord(sequence, type, prefix, data, offset, length);
        int headerSize = GetHeaderSize(prefix);
        // Example with BlockSize 16, OverheadBytes 2, header 13, length 20 and paddedLength 40:
        // CountBlocks(53) = 55/16 = 3 and CountBlocks(33) = 35/16 = 2, so one padding block is
        // pushed.
        int remaining = CountBlocks(headerSize + paddedLength) - CountBlocks(headerSize + length);
        while ((remaining = remaining - 1) >= 0) {
            ((IBufferedChannel)Stream).Read(padding, 0, BlockSize);
        }

        ((IBufferedChannel)Stream).Read(padding, 0, 1);
        Stream.Flush();
        return result;
    }

    protected int CountBlocks(int length) {
        return (length + OverheadBytes) / BlockSize;
    }

    /// <summary>
    /// Header length used for block counting: 11 with the signature flag, 23 plus the prefix length
    /// with a non-empty prefix, else 13.
    /// </summary>
    protected int GetHeaderSize(byte[] prefix) {
        if (SignatureVerifier.HasSignatureFlag(Context)) {
            return 11;
        }

        if (!ArrayCopier.IsNullOrEmpty(prefix)) {
            return 23 + prefix.Length;
        }

        return 13;
    }

    /// <summary>
    /// A buffer within PayloadLength is returned as is; a longer one is cut to PayloadLength bytes
    /// through ArrayCopier.CopyOf.
    /// </summary>
    protected byte[] TrimToMaxLength(byte[] buffer) {
        if (buffer.Length <= PayloadLength) {
            return buffer;
        }

        return ArrayCopier.CopyOf(buffer, PayloadLength);
    }
}
