// ReSharper disable All
/// <summary>
/// Keyed text codec.
/// </summary>
internal sealed class KeyedTextCodec : TextCodecBase
{
    /// <summary>
    /// The key needs at least as many ASCII bytes as the tables have entries, because both loops
    /// index the key bytes by table position.
    /// </summary>
    internal KeyedTextCodec(string key1) : base(key1)
    {
        var asciiKey1 = System.Text.Encoding.ASCII.GetBytes(key1);
        var asciiKey2 = System.Text.Encoding.ASCII.GetBytes(key1);
        // The second copy is reversed, so index 0 holds the key's last byte.
        System.Array.Reverse(asciiKey2, 0, asciiKey2.Length);

        for (var index = 0; index < this.MAGIC1.Length; index++)
        {
            this.MAGIC2[index] = (byte)((ArchiveConstants.MAGIC1[0, index] & asciiKey2[index]) ^ ArchiveConstants.MAGIC1[1, index]);
        }

        for (var index = 0; index < this.MAGIC2.Length; index++)
        {
            // Must run after the first loop, because it reads the MAGIC2 values just built and
            // then overwrites MAGIC1. A zero key byte used as the divisor would throw
            // DivideByZeroException.
            this.MAGIC1[index] = (byte)(this.MAGIC2[index] ^ ((ArchiveConstants.MAGIC1[1, index] / asciiKey1[index]) | asciiKey2[index]));
        }
    }

    internal override char DecodeChar(string input, int i)
    {
        // Addition and subtraction bind tighter than XOR, so MAGIC1[i] is XORed with the whole of
        // input[i] + MAGIC2[i] - MAGIC3[i].
        return (char)(this.MAGIC1[i] ^ input[i] + this.MAGIC2[i] - this.MAGIC3[i]);
    }

    internal override char EncodeChar(string input, int i)
    {
        return (char)(this.MAGIC2[i] | ArchiveConstants.MAGIC1[1, i]);
    }

    internal override char Encode2(string input, int i)
    {
        var encoded = '0';
        if ((i % 3) == 0)
        {
            encoded = (char)(this.MAGIC2[i] | ArchiveConstants.MAGIC1[1, i]);
        }
        else
        {
            encoded = (char)(this.MAGIC2[i] | ArchiveConstants.MAGIC1[1, i]);
        }

        return encoded;
    }

    internal override TextCodecBase Create(string key)
    {
        return new KeyedTextCodec(key);
    }
}
