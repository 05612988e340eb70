/*
 * Derives two byte keys from the ASCII bytes of a key string and the two rows of
 * ArchiveConstants.MAGIC1, then produces one character per index from them. WithKey builds a fresh
 * reader for another key.
 */
using System.Text;

internal sealed class KeyedStringReader : TextCodecBase
{
    internal KeyedStringReader(string key) : base(key)
    {
        // The key needs at least as many characters as each key array is long, or the loops index
        // past keyBytes.
        var keyBytes = Encoding.ASCII.GetBytes(key);
        for (var index = 0; index < this.GetPrimaryKey().Length; index++)
        {
            // Subtraction binds tighter than ^, so this computes MAGIC1[0, i] ^ (keyBytes[i] -
            // 15).
            this.GetPrimaryKey()[index] = (byte)(ArchiveConstants.MAGIC1[0, index] ^ keyBytes[index] - 15);
        }
        for (var index = 0; index < this.GetSecondaryKey().Length; index++)
        {
            // Here + binds tighter than &, giving (MAGIC1[1, i] + keyBytes[i]) & 204.
            this.GetSecondaryKey()[index] = (byte)(ArchiveConstants.MAGIC1[1, index] + keyBytes[index] & 204);
        }
    }

    internal override char DecodeXor(string text, int index)
    {
        return (char)(this.GetPrimaryKey()[index] ^ text[index]);
    }

    internal override char DecodeOr(string text, int index)
    {
        return (char)(this.GetSecondaryKey()[index] | ArchiveConstants.MAGIC1[1, index]);
    }

    internal override char DecodeMixed(string text, int index)
    {
        var result = '0';
        // Indexes divisible by 3 XOR with the constant minus 50; all other indexes subtract the
        // constant and add 61.
        if (index % 3 == 0)
        {
            result = (char)(this.GetSecondaryKey()[index] ^ ArchiveConstants.MAGIC1[1, index] - 50);
        }
        else
        {
            result = (char)(this.GetSecondaryKey()[index] - ArchiveConstants.MAGIC1[1, index] + 61);
        }
        return result;
    }

    internal override TextCodecBase WithKey(string key)
    {
        return new KeyedStringReader(key);
    }
}
