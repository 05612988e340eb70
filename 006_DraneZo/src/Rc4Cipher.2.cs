// File: Rc4Cipher.cs
internal sealed class Rc4Cipher
{
    /// <summary>
    /// Standard RC4: key scheduling shuffles a 256-byte state, then each data byte is XORed with
    /// the next keystream byte, so running it twice with the same key gives back the input. Null or
    /// empty data returns an empty array. The key must not be empty, because n % key.Length divides
    /// by its length.
    /// </summary>
    public static byte[] Apply(byte[] data, byte[] key)
    {
        if (data == null || data.Length == 0)
        {
            return new byte[0];
        }

        byte[] state = new byte[256];
        for (int n = 0; n < 256; n++)
        {
            state[n] = (byte)n;
        }

        int j = 0;
        byte swap;
        for (int n = 0; n < 256; n++)
        {
            // Key bytes repeat in a cycle, so a 5-byte key supplies key[n % 5].
            j = (j + key[n % key.Length] + state[n]) & 255;
            swap = state[n];
            state[n] = state[j];
            state[j] = swap;
        }

        byte[] output = new byte[data.Length];
        int x = 0;
        int y = 0;
        for (int n = 0; n < data.Length; n++)
        {
            x = (x + 1) & 255;
            y = (y + state[x]) & 255;
            swap = state[y];
            state[y] = state[x];
            state[x] = swap;
            output[n] = (byte)(state[(state[x] + state[y]) & 255] ^ data[n]);
        }

        return output;
    }

    /// <summary>
    /// Same call as Apply, because the XOR keystream undoes itself.
    /// </summary>
    public static byte[] Decrypt(byte[] data, byte[] key)
    {
        return Apply(data, key);
    }
}
