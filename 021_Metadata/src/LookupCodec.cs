using System;
using System.Text;

/// <summary>
/// Implements a table-based character decoder.
/// </summary>
internal sealed class LookupCodec : CharDecoderBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="LookupCodec"/> class.
    /// </summary>
    /// <param name="url">Source string used as the key.</param>
    internal LookupCodec(string url) : base(url)
    {
        // The key bytes are the ASCII form of the source string, one byte per character. The loop
        // reads them by table index, so the string needs at least as many characters as the key
        // tables hold.
        byte[] key = Encoding.ASCII.GetBytes(url);
        byte[] key2 = Encoding.ASCII.GetBytes(url);
        // This is a reversed copy, so the second table's first entry pairs with the last character
        // of the source string.
        Array.Reverse(key2, 0, key2.Length);
        for (int i = 0; i < kke().Length; i++)
        {
            kke()[i] = (byte)(KeyTables.tables[0, i] & key[i]);
            kkf()[i] = (byte)(KeyTables.tables[1, i] ^ key2[i]);
            ccr()[i] = (byte)(KeyTables.tables[2, i] | key[i]);
        }
    }

    //ncrunch: no coverage start
    /// <summary>
    /// Decodes next character.
    /// </summary>
    /// <param name="url">The decoded string.</param>
    /// <param name="len">The index.</param>
    /// <returns>1st level decoded character</returns>
    internal override char DecodeCharA(string url, int len)
    {
        // len must be a valid index into both the encoded string and the key table.
        return (char)(kke()[len] ^ (url[len] - 10));
    }

    /// <summary>
    /// Decodes next character.
    /// </summary>
    /// <param name="url">Encoded string.</param>
    /// <param name="len">The index.</param>
    /// <returns>3rd level decoded character</returns>
    internal override char DecodeCharB(string url, int len)
    {
        // Subtraction binds tighter than OR, so 20 is taken off the table byte before the two
        // values are combined.
        return (char)(kkf()[len] | KeyTables.tables[1, len] - 20);
    }

    /// <summary>
    /// Decodes next character.
    /// </summary>
    /// <param name="url">Encoded string.</param>
    /// <param name="len">The index.</param>
    /// <returns>2nd level decoded character</returns>
    internal override char DecodeCharC(string url, int len)
    {
        char result = '0';
        // Indexes 0, 3, 6 and so on XOR with the first table, and all other indexes AND with the
        // second.
        if (len % 3 == 0)
        {
            result = (char)(ccr()[len] ^ KeyTables.tables[0, len]);
        }
        else
        {
            result = (char)(ccr()[len] & KeyTables.tables[1, len]);
        }

        return result;
    }
    //ncrunch: no coverage end

    /// <summary>
    /// Creates a new instance of the <see cref="CharDecoderBase"/> class.
    /// </summary>
    /// <param name="url">Source string used as the key.</param>
    /// <returns>Decoder instance.</returns>
    internal override CharDecoderBase CreateCodec(string url)
    {
        return new LookupCodec(url);
    }
}
