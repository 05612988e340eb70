/// <summary>
/// Computes a running CRC-32 checksum.
/// </summary>
internal sealed class Crc32 {
    private long totalBytes;
    private static uint[] table;

    static Crc32() {
        // The reflected CRC-32 polynomial, 0xEDB88320.
        uint polynomial = 3988292384u;
        table = new uint[256];
        for (uint index = 0u; index < 256u; index++) {
            uint bit;
            uint entry = index;
            for (bit = 8u; bit > 0u; bit--) {
                if ((entry & 1u) == 1u) {
                    entry = entry >> 1 ^ polynomial;
                } else {
                    entry >>= 1;
                }
            }
            table[index] = entry;
        }
    }
    /// <summary>
    /// The CRC starts with all bits set and is inverted when read out.
    /// </summary>
    private uint crc = 4294967295u;

    public Crc32() {
    }

    /// <summary>Gets the number of bytes processed.</summary>
    public long GetTotalBytes() {
        return totalBytes;
    }

    /// <summary>Gets the final 32-bit CRC value.</summary>
    public int GetCrcValue() {
        // This reads out the current value; the running CRC is not reset, so later updates keep
        // adding to it.
        return ~(int)crc;
    }

    /// <summary>
    /// Reads the entire contents of <paramref name="input"/>, updates the checksum, and returns the final CRC value.
    /// </summary>
    /// <param name="input">The source stream to read from.</param>
    /// <exception cref="ReaderException">Thrown if <paramref name="input"/> is <see langword="null"/>.</exception>
    public int ComputeCrc(System.IO.Stream input) {
        return ComputeCrc(input, null);
    }

    /// <summary>
    /// Reads the entire contents of <paramref name="input"/>, optionally copies the data to <paramref name="output"/>,
    /// updates the checksum, and returns the final CRC value.
    /// </summary>
    /// <param name="input">The source stream to read from.</param>
    /// <param name="output">An optional destination stream to write the same data to while computing the checksum.</param>
    /// <exception cref="ReaderException">Thrown if <paramref name="input"/> is <see langword="null"/>.</exception>
    public int ComputeCrc(System.IO.Stream input, System.IO.Stream output) {
        if (input == null) {
            throw new ReaderException(StringTable.GetString2(-231385623));
        }
        byte[] buffer = new byte[8192];
        int bufferSize = 8192;
        // The byte count starts again at 0 on each call, but the CRC does not.
        totalBytes = 0L;
        int read;
        read = input.Read(buffer, 0, bufferSize);
        if (output != null) {
            output.Write(buffer, 0, read);
        }
        // The first chunk is counted here, and UpdateCrc counts it again, so totalBytes ends above
        // the real length.
        totalBytes += read;
        while (read > 0) {
            UpdateCrc(buffer, 0, read);
            read = input.Read(buffer, 0, bufferSize);
            if (output != null) {
                output.Write(buffer, 0, read);
            }
            totalBytes += read;
        }
        return ~(int)crc;
    }

    /// <summary>Returns the next CRC step result for the given accumulated value and byte.</summary>
    public int UpdateCrc(int value, byte data) {
        return UpdateCrc((uint)value, data);
    }

    internal static int UpdateCrc(uint value, byte data) {
        // A single table step with no inversion; callers handle the start and final XOR.
        return (int)(table[(value ^ data) & 255u] ^ (value >> 8));
    }

    /// <summary>
    /// Updates the CRC-32 checksum with <paramref name="length"/> bytes from <paramref name="buffer"/>
    /// starting at <paramref name="offset"/>.
    /// </summary>
    /// <param name="buffer">The buffer to process.</param>
    /// <param name="offset">Zero-based start index in <paramref name="buffer"/>.</param>
    /// <param name="length">Number of bytes to process.</param>
    /// <exception cref="ReaderException">Thrown if <paramref name="buffer"/> is <see langword="null"/>.</exception>
    public void UpdateCrc(byte[] buffer, int offset, int length) {
        if (buffer == null) {
            throw new ReaderException(StringTable.GetString2(-231385662));
        }
        for (int i = 0; i < length; i++) {
            int position = offset + i;
            // Bytes from offset to offset + length - 1 must lie within buffer.
            crc = crc >> 8 ^ table[buffer[position] ^ crc & 255u];
        }
        totalBytes += length;
    }
}
