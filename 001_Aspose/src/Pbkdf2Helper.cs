/// <summary>
/// Derives a key of the requested length by laying fixed-size blocks end to end. DeriveKey passes
/// mask to a StreamCodecBuffer, then ComputeBlock fills each block. For each block, zBuffer
/// followed by the block's 1-based counter, as four big-endian bytes, is passed through
/// digest.Transform counterStart times. Each output feeds the next round and is XORed into an
/// accumulator that starts at zero. The result is trimmed to length when the last block is only
/// partly needed.
/// </summary>
internal sealed class Pbkdf2Helper
{
    [BoolFlag(true)]
    public static byte[] DeriveKey(byte[] mask, byte[] zBuffer, int counterStart, int length)
    {
        StreamCodecBuffer digest = new StreamCodecBuffer(StringTable.xjd(-301405606));

        digest.WriteInput(mask);

        // Example with a 32-byte output and length 40: CeilDiv gives 2 blocks, length2 is 8, so 64
        // bytes are computed and the first 40 returned. With length 64, length2 is 32 and the
        // buffer is returned without copying.
        int digestLength = digest.AvailableOutput();
        int nOfBlocks = CeilDiv(length, digestLength);
        int length2 = length - ((nOfBlocks - 1) * digestLength);
        byte[] hash = new byte[nOfBlocks * digestLength];

        int hashPosition = 0;
        for (uint i = 1; i <= nOfBlocks; i++)
        {
            ComputeBlock(hash, hashPosition, digest, zBuffer, counterStart, (int)i);
            hashPosition += digestLength;
        }

        if (length2 < digestLength)
        {
            byte[] hash2 = new byte[length];
            System.Array.Copy(hash, 0, hash2, 0, length);
            return hash2;
        }
        else
            return hash;
    }

    public static int CeilDiv(int length, int digestLength)
    {
        int ii = 0;
        if (length % digestLength > 0)
        {
            ii = 1;
        }
        int n = length / digestLength + ii;
        return n;
    }

    private static void ComputeBlock(byte[] hash, int outputStart, StreamCodecBuffer digest, byte[] digestZ, int counterStart, int counter)
    {
        int digestLength = digest.AvailableOutput();
        byte[] digestC = new byte[digestLength];

        int keyCounterPLusZLength = digestZ.Length + 4;
        byte[] keyCounterPLusZ = new byte[keyCounterPLusZLength];

        System.Array.Copy(digestZ, 0, keyCounterPLusZ, 0, digestZ.Length);

        // Copy 4 bytes of the counter to the end of createKeyPlusZ
        WriteCounter(keyCounterPLusZ, digestZ.Length, counter);

        // With counterStart 0 the loop never runs and the block stays all zero. XorInto reads
        // digestLength bytes of each output, so Transform must return at least that many.
        for (int i = 0; i < counterStart; ++i)
        {
            keyCounterPLusZ = digest.Transform(keyCounterPLusZ);

            XorInto(digestC, keyCounterPLusZ);
        }

        // Copy the hashed area to hashedarea
        System.Array.Copy(digestC, 0, hash, outputStart, digestLength);
    }

    private static void XorInto(byte[] a, byte[] b)
    {
        for (int i = 0; i < a.Length; i++)
        {
            a[i] ^= b[i];
        }
    }

    private static void WriteCounter(byte[] bytes, int offsetIn, int value)
    {
        bytes[offsetIn] = (byte)(value >> 24);
        bytes[offsetIn + 1] = (byte)(value >> 16);
        bytes[offsetIn + 2] = (byte)(value >> 8);
        bytes[offsetIn + 3] = (byte)value;
    }
}
