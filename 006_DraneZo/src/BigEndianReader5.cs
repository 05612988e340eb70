/// <summary>
/// Reads big-endian integers and raw bytes from an in-memory byte array, moving a single int cursor
/// forward by one for every byte it consumes. Each read indexes the array directly, so reading past
/// the end throws IndexOutOfRangeException instead of returning a sentinel. SetPosition truncates
/// its long argument to int.
/// </summary>
internal sealed class BigEndianReader5 : FlagHelper {
    private byte[] data;

    private int position;

    public BigEndianReader5(byte[] buffer) {
        data = buffer;
    }

    public override void SetPosition(long value) {
        position = (int)value;
    }

    internal override long GetPosition() {
        return position;
    }

    public override byte ReadByte() {
        return data[position++];
    }

    public override int ReadByteAsInt() {
        return data[position++] & 255;
    }

    public override int ReadUnsignedByte() {
        return data[position++] & 255;
    }

    public override short ReadInt16() {
        // The first byte is the high byte, so 0x12 0x34 gives 0x1234, and the short cast turns
        // 0xFF 0xFE into -2.
        int high = data[position++] << 8;
        return (short)(high | data[position++]);
    }

    public override int ReadUInt16() {
        int high = data[position++] << 8;
        // Unlike ReadInt16, this result is not cast, so 0xFF 0xFE yields 65534.
        return high | data[position++];
    }

    public override int ReadInt32() {
        // Bytes are combined most significant first, so a first byte of 0x80 or above makes the
        // result negative.
        int value = data[position++] << 24;
        value = value | data[position++] << 16;
        value = value | data[position++] << 8;
        value = value | data[position++];
        return value;
    }

    public override long ReadInt64() {
        return ReadInt32();
    }

    public override void ReadBytes(byte[] buffer) {
        for (int index = 0; index < buffer.Length; index++) {
            buffer[index] = data[position++];
        }
    }
}
