internal sealed partial class SignatureScanner
{
    private int position;
    private bool hasHighBytes;
    private byte[] data;
    private int[] offsets = new int[] { 13, 44, 21, 76, 54, 92, 34, 23, 34, 15, 87, 129, 13, 58, 45 };

    /// <summary>
    /// With inspect set and data not null, data is stored, and it is flagged if any byte lies
    /// strictly between 128 and 192; the values 128 and 192 do not count.
    /// </summary>
    internal SignatureScanner(byte[] data, bool inspect)
    {
        if (inspect && data != null)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] > 128 && data[i] < 192)
                {
                    hasHighBytes = true;
                    break;
                }
            }
            this.data = data;
            return;
        }
        // Otherwise data is not stored, and only arrays of at least 15 bytes reach blc, which
        // receives the length and a false flag.
        if (data != null && data.Length >= 15)
        {
            hasHighBytes = false;
            blc(data.Length, hasHighBytes);
        }
    }
}
