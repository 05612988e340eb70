/*
 * Builds two key byte arrays in the constructor by mixing the ASCII bytes of the key with two rows
 * of CipherTables.Table. The per-character methods then combine those keys with the text or with
 * the table.
 */
using System.Text;

internal sealed class KeyedStringTransform : CipherBase
{
    internal KeyedStringTransform(string key) : base(key)
    {
        byte[] array = Encoding.ASCII.GetBytes(key);
        for (int i = 0; i < this.GetPrimaryKey().Length; i++)
        {
            // Subtraction binds tighter than XOR, so this is Table[0, i] ^ (array[i] - 15). The
            // key must have at least as many ASCII bytes as each key array has entries.
            this.GetPrimaryKey()[i] = (byte)(CipherTables.Table[0, i] ^ array[i] - 15);
        }
        for (int j = 0; j < this.GetSecondaryKey().Length; j++)
        {
            this.GetSecondaryKey()[j] = (byte)((CipherTables.Table[1, j] + array[j]) & 204);
        }
    }

    internal override char XorChar(string text, int index)
    {
        return (char)((int)this.GetPrimaryKey()[index] ^ (int)text[index]);
    }

    internal override char OrChar(string text, int index)
    {
        return (char)((int)this.GetSecondaryKey()[index] | (int)CipherTables.Table[1, index]);
    }

    internal override char ModChar(string text, int index)
    {
        char result = '0';
        if (index % 3 == 0)
        {
            // This branch runs when index is a multiple of three, e.g. 0, 3 or 6. Index 4 takes
            // the subtraction branch below, and here the 50 is subtracted before the XOR.
            result = (char)((int)this.GetSecondaryKey()[index] ^ (int)CipherTables.Table[1, index] - 50);
        }
        else
        {
            result = (char)((int)this.GetSecondaryKey()[index] - (int)CipherTables.Table[1, index] + 61);
        }

        return result;
    }

    internal override CipherBase CreateCipher(string key)
    {
        return new KeyedStringTransform(key);
    }
}
