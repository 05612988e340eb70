/// <summary>
/// Encodes each input byte as two output bytes taken from a 16-entry table, high 4 bits first, so
/// Encode returns twice the input length. Decode reads pairs and rebuilds one byte per pair. A
/// value below 0x61 counts as itself minus 0x30, and any other as itself minus 0x61 plus 10. For
/// example, the pair 0x33, 0x63 gives (3 &lt;&lt; 4) + 12 = 0x3C. An odd trailing input byte is
/// ignored, and input values are not checked. Both methods write at the given output offset and
/// require the output array to be large enough.
/// </summary>
internal sealed class HexCodec : IByteEncoder
{
    private static readonly byte[] HexDigits = new byte[] { 
        0x30, 0x31, 50, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39,
        0x61, 0x62, 0x63, 100, 0x65, 0x66
     };

    public HexCodec()
    {
    }

    public int GetEncodeRatio()
    {
        return 2;
    }

    public int Encode(byte[] input, int inputOffset, int length, byte[] output, int outputOffset)
    {
        int outIndex = 0;
        for (int i = 0; i < length; i++)
        {
            output[outputOffset + outIndex] = HexDigits[(input[inputOffset] >> 4) & 0xf];
            output[(outputOffset + outIndex) + 1] = HexDigits[input[inputOffset] & 15];
            inputOffset++;
            outIndex += 2;
        }
        return (length * 2);
    }

    public int GetDecodeRatio()
    {
        return 1;
    }

    public int Decode(byte[] input, int inputOffset, int length, byte[] output, int outputOffset)
    {
        int count = length / 2;
        for (int i = 0; i < count; i++)
        {
            byte high = input[inputOffset + (i * 2)];
            byte low = input[(inputOffset + (i * 2)) + 1];
            if (high < 0x61)
            {
                output[outputOffset] = (byte) ((high - 0x30) << 4);
            }
            else
            {
                output[outputOffset] = (byte) (((high - 0x61) + 10) << 4);
            }
            if (low < 0x61)
            {
                output[outputOffset] = (byte) (output[outputOffset] + (low - 0x30));
            }
            else
            {
                output[outputOffset] = (byte) (output[outputOffset] + ((low - 0x61) + 10));
            }
            outputOffset++;
        }
        return count;
    }
}
