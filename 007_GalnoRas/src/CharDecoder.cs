using System;
using System.Text;

/// <summary>
/// Represents a cipher that derives its keys from the given text and the cipher tables.
/// </summary>
internal sealed class CharDecoder : CipherBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CharDecoder"/> class.
    /// </summary>
    /// <param name="text">The text to derive the keys from.</param>
    internal CharDecoder(string text)
        : base(text)
    {
        // The text must be ASCII and at least as long as the primary key, because forward is
        // indexed by key position. Encoding.ASCII turns non-ASCII characters into '?'.
        byte[] forward = Encoding.ASCII.GetBytes(text);
        byte[] reversed = Encoding.ASCII.GetBytes(text);
        // Reversed, so secondary key byte i comes from the i-th character counted from the end.
        Array.Reverse(reversed, 0, reversed.Length);
        for (int i = 0; i < this.GetPrimaryKey().Length; i++)
        {
            this.GetPrimaryKey()[i] = (byte)(CipherTables.Table[0, i] & forward[i]);
            this.GetSecondaryKey()[i] = (byte)(CipherTables.Table[1, i] ^ reversed[i]);
            this.GetTertiaryKey()[i] = (byte)(CipherTables.Table[2, i] | forward[i]);
        }
    }

    /// <inheritdoc />
    internal override char XorChar(string text, int index)
    {
        // Subtraction binds tighter than ^, so this is key ^ (text[index] - 10).
        return (char)(this.GetPrimaryKey()[index] ^ text[index] - 10);
    }

    /// <inheritdoc />
    internal override char OrChar(string text, int index)
    {
        // Likewise evaluated as key | (table value - 20).
        return (char)(this.GetSecondaryKey()[index] | CipherTables.Table[1, index] - 20);
    }

    /// <inheritdoc />
    internal override char ModChar(string text, int index)
    {
        char result;
        // Indices 0, 3, 6 and so on use XOR; all others use AND.
        if (index % 3 == 0)
        {
            result = (char)(this.GetTertiaryKey()[index] ^ CipherTables.Table[0, index]);
        }
        else
        {
            result = (char)(this.GetTertiaryKey()[index] & CipherTables.Table[1, index]);
        }

        return result;
    }

    /// <inheritdoc />
    internal override CipherBase CreateCipher(string text)
    {
        return new CharDecoder(text);
    }
}
