internal sealed class SignatureBuffer
{
    private int length;
    private bool hasHighBytes;
    private byte[] buffer;
    private int[] pattern = new int[] { 13, 44, 21, 76, 54, 92, 34, 23, 34, 15, 87, 129, 13, 58, 45 };

    internal SignatureBuffer(byte[] data, bool scan)
    {
        if (scan && data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > 128 && data[i] < 192)
                {
                    hasHighBytes = true;
                    break;
                }
            }
            buffer = data;
            return;
        }
        if (data != null && data.Length >= 15)
        {
            hasHighBytes = false;
            Initialize(data.Length, hasHighBytes);
        }
    }

    public int GetLength()
    {
        return length;
    }

    public void SetLength(int value)
    {
        length = value;
    }

    internal void Initialize(int size, bool rebuildPattern)
    {
        if (buffer != null && buffer.Length < 15 && size == 15)
        {
            return;
        }
        if (rebuildPattern && buffer != null && buffer.Length >= 3)
        {
            buffer[2] = (byte)ComputeSize(buffer);
            pattern = new int[] { 34, 23, 34, 15, 87, 129, 13, 58, 45, 13, 44, 21, 76, 54, buffer[2] };
        }
        buffer = new byte[15];
        for (int i = 0; i < 10; i++)
        {
            buffer[i] = pattern != null ? (byte)3 : (byte)54;
        }
    }

    internal int ComputeSize(byte[] data)
    {
        if (data == null)
        {
            return 15;
        }
        return data.Length + 10;
    }
}
