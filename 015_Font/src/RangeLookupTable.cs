/// <summary>
/// Returns a byte for an index in one of two formats. Format 0 reads the byte at that index
/// directly. Format 3 scans ranges and caches the last match in the public range fields. Any other
/// format yields 0.
/// </summary>
internal sealed class RangeLookupTable {
    private byte[] data;
    private byte format;
    public uint rangeStart;
    public uint rangeLength;
    public byte rangeValue;
    private CffFontFace owner;
    internal RangeLookupTable(CffFontFace owner) {
        this.owner = owner;
    }
    public byte[] GetData() {
        return data;
    }
    public void SetData(byte[] value) {
        data = value;
    }
    public byte GetFormat() {
        return format;
    }
    public void SetFormat(byte value) {
        format = value;
    }
    internal CffFontFace GetOwner() {
        return owner;
    }
    public byte Lookup(int index) {
        int offset = 0;
        byte result = 0;
        if (format == 0) {
            result = data[index];
        } else if (format == 3) {
            // The unsigned subtraction makes an index below rangeStart wrap to a large value, so
            // one compare checks both bounds. rangeLength starts at 0, so the first call always
            // scans.
            if ((uint)(index - rangeStart) < rangeLength) {
                result = rangeValue;
            } else {
                int length = data.Length;
                byte value;
                uint first = 0u;
                uint next;
                // After two skipped bytes, each record is one value byte followed by a big-endian
                // 16-bit bound. Ranges start at 0, and each bound starts the next range. With
                // records 7,0x000A and 9,0x0014, index 12 passes bound 10 and returns 9, caching
                // start 10 and length 10.
                offset += 2;
                do {
                    // After the first pass, first is never above index, so only a negative index
                    // stops here, and the result is 0.
                    if (index < first) {
                        break;
                    }
                    value = data[offset];
                    offset++;
                    next = (uint)((data[offset] << 8) | data[offset + 1]);
                    offset += 2;
                    if (index < next) {
                        result = value;
                        rangeStart = first;
                        rangeLength = next - first;
                        rangeValue = value;
                        break;
                    }
                    first = next;
                } while (offset < length);
            }
        }
        return result;
    }
}
