/// <summary>
/// Returns the byte stored for an index, from a byte array in one of two layouts: format 0 indexes
/// the array directly and format 3 scans run records. The bounds and value of the last matched run
/// are kept in the public Cache fields, so repeated lookups inside the same run skip the scan.
/// </summary>
internal sealed class RunLengthTable {
    private byte[] data;
    private byte format;
    public uint CacheStart;
    public uint CacheLength;
    public byte CacheValue;
    private ArchiveModel owner;
    internal RunLengthTable(ArchiveModel owner) {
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
    internal ArchiveModel GetOwner() {
        return owner;
    }
    /// <summary>
    /// Any format other than 0 or 3 leaves the result at 0.
    /// </summary>
    public byte Lookup(int index) {
        byte result = 0;
        switch (format) {
        case 0:
            result = data[index];
            break;
        case 3:
            // The unsigned subtraction turns indexes below CacheStart into large values, so one
            // comparison checks both bounds. A CacheLength of 0 always misses.
            if ((uint)(index - (long)CacheStart) < CacheLength) {
                result = CacheValue;
            } else {
                int length = data.Length;
                // Records begin after a two-byte header. Each record is a value byte followed by a
                // big-endian 16-bit exclusive end index, so bytes 7, 0x01, 0x00 map indexes below
                // 256 to 7.
                int position = 2;
                uint start = 0u;
                do {
                    if (index < start) {
                        break;
                    }
                    byte value = data[position];
                    position++;
                    uint limit = (uint)((data[position] << 8) | data[position + 1]);
                    position += 2;
                    if (index < limit) {
                        result = value;
                        CacheStart = start;
                        CacheLength = limit - start;
                        CacheValue = value;
                        break;
                    }
                    // Each run starts where the previous one ended. If no run covers the index,
                    // the result stays 0.
                    start = limit;
                } while (position < length);
            }
            break;
        }
        return result;
    }
}
