/// <summary>
/// Applies the RC4 stream cipher. The key-scheduling loop mixes the key into a 256-byte state, then
/// each input byte is XORed with the next keystream byte, so the same call both encrypts and
/// decrypts. Null or empty data gives an empty array, and Rc4Apply only forwards to Rc4Transform.
/// The key must be non-null and non-empty because its length is used as a modulus.
/// </summary>
internal sealed class Rc4Cipher3
{
    public static byte[] Rc4Transform(byte[] data, byte[] key)
    {
        if (data == null || data.Length == 0)
        {
            return new byte[0];
        }
        byte[] box = new byte[256];
        int n;
        for (n = 0; n < 256; n++)
        {
            box[n] = (byte)n;
        }
        int j = 0;
        byte swap;
        for (n = 0; n < 256; n++)
        {
            j = j + key[n % key.Length] + box[n] & 0xFF;
            swap = box[n];
            box[n] = box[j];
            box[j] = swap;
        }
        byte[] result = new byte[data.Length];
        int x = 0;
        int y = 0;
        for (n = 0; n < data.Length; n++)
        {
            x = x + 1 & 0xFF;
            y = y + box[x] & 0xFF;
            swap = box[y];
            box[y] = box[x];
            box[x] = swap;
            result[n] = (byte)(box[box[x] + box[y] & 0xFF] ^ data[n]);
        }
        return result;
    }

    public static byte[] Rc4Apply(byte[] data, byte[] key)
    {
        return Rc4Transform(data, key);
    }
}
