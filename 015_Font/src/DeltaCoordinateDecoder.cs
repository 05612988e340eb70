/// <summary>
/// Decodes a stream of variable-length deltas that starts with a count into big-endian 16-bit
/// values. Each output value is the running sum of the deltas read so far.
/// </summary>
internal sealed class DeltaCoordinateDecoder {
    public static byte[] DecodeDeltaCoordinates(byte[] data) {
        short value;
        byte code;
        BigEndianReader reader = new BigEndianReader(data);
        int i;
        byte[] result = new byte[reader.ReadUInt16() * 2];
        short previous = 0;
        for (i = 0; i < result.Length; i += 2) {
            code = reader.ReadByte();
            // Codes below 238 are the delta itself. Codes 248 to 255 read a byte and add (code -
            // 247) * 238, so 250 followed by 10 gives 724. Codes 239 to 247 give the negated byte
            // plus (code - 239) * 238. Code 238 reads a signed 16-bit value.
            if (code < 238) {
                value = code;
            } else if (code >= 248 && code <= 255) {
                value = reader.ReadByte();
                value = (short)(value + (code - 248 + 1) * 238);
            } else if (code >= 239 && code <= 247) {
                value = reader.ReadByte();
                value = (short)(-(value + (code - 239) * 238));
            } else {
                value = reader.ReadInt16();
            }
            // The sum wraps within 16 bits.
            value += previous;
            previous = value;
            result[i] = (byte)(value >> 8);
            result[i + 1] = (byte)value;
        }
        return result;
    }
}
