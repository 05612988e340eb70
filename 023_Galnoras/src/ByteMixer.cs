/// <summary>
/// Each data byte is XORed in place with a keystream, and the same array is returned. The keystream
/// comes from a linear congruential generator seeded from seed bytes 0 and 2, plus seed byte 1 and
/// a key chained from the previous input byte.
/// </summary>
internal static class ByteMixer
{
    // Mixes the data bytes in place using the seed bytes
    public static byte[] MixBytes(byte[] seedBytes, byte[] data)
    {
        byte[] sourceBytes = seedBytes;
        int kl = data.Length;
        byte k = (byte)((kl + 11) ^ (sourceBytes[1] + 7));
        uint rnd = (uint)((sourceBytes[0] | (sourceBytes[2] << 8)) + (k << 3));
        ushort value = 0;
        for (int x = 0; x < kl; x++)
        {
            if ((x & 1) == 0)
            {
                // Each generator step yields 16 bits: the low byte masks an even index and the
                // high byte masks the next odd index.
                rnd = unchecked(rnd * 214013u + 2531011u);
                value = (ushort)(rnd >> 16);
            }
            byte output = (byte)value;
            value >>= 8;
            byte temp = data[x];
            data[x] = (byte)((temp) ^ sourceBytes[1] ^ (k + 3) ^ output);
            k = temp;
        }

        return data;
    }
}
