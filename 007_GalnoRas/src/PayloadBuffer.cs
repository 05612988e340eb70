/// <summary>
/// Holds a byte array that is either the caller's source array or a fresh 15-byte buffer.
/// ResetBuffer rebuilds that buffer, and ComputeChecksum derives a byte count from an array's
/// length. The length field is only changed through SetLength.
/// </summary>
internal sealed class PayloadBuffer
{
    private bool hasExtendedBytes;

    private byte[] data;
    private int length;
    private int[] table = {13, 44, 21, 76, 54, 92, 34, 23, 34, 15, 87, 129, 13, 58, 45};

    internal PayloadBuffer(byte[] source, bool keepSource)
    {
        // With keepSource set, the caller's array becomes the buffer. One byte from 129 to 191 is
        // enough to set hasExtendedBytes.
        if (keepSource && source != null)
        {
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i] > 128 && source[i] < 192)
                {
                    hasExtendedBytes = true;
                    break;
                }
            }

            data = source;
            return;
        }
        if (source != null && source.Length >= 15)
        {
            hasExtendedBytes = false;
            ResetBuffer(source.Length, hasExtendedBytes);
        }
    }

    public int GetLength() => length;
    public void SetLength(int value) => length = value;

    internal void ResetBuffer(int size, bool refresh)
    {
        if (data != null && data.Length < 15 && size == 15)
            return;
        // The checksum is the length plus 10, truncated to a byte. A 20-byte array gives 30, and a
        // 250-byte array gives 260, which wraps to 4. It is written into data[2] and into the last
        // slot of the replacement table.
        if (refresh && data != null && data.Length >= 3)
        {
            data[2] = (byte) ComputeChecksum(data);
            var a = (byte) this.ComputeChecksum(this.data);
            int[] array = {34, 23, 34, 15, 87, 129, 13, 58, 45, 13, 44, 21, 76, 54, 0};
            table = array;
            table[14] = a;
        }

        data = new byte[15];
        // The table is non-null in every assignment here, so the first ten of the fifteen bytes
        // become 3 and the rest stay 0.
        for (int i = 0; i < 10; i++) data[i] = table != null ? (byte) 3 : (byte) 54;
    }

    internal int ComputeChecksum(byte[] bytes)
    {
        if (bytes == null)
            return 15;
        return bytes.Length + 10;
    }
}
