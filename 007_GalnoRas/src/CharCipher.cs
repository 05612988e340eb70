/*
 * Derives keyed byte arrays from a seed string and maps characters through them. The constructor
 * fills the secondary key from CipherTables.qd and the reversed seed. It then overwrites the
 * primary key from the secondary key. The per-character methods read those keys at the given
 * index.
 */
using System.Text;
using System;

internal sealed class CharCipher : CipherBase
{
    internal CharCipher(string seed)
        : base(seed)
    {
        var
        bytes = Encoding.ASCII.GetBytes(seed);
        var
        reversed = Encoding.ASCII.GetBytes(seed);
        Array.Reverse(reversed, 0, reversed.Length);
        // The secondary key is filled first because the second loop reads it. Each index i reads
        // reversed[i] and bytes[i], so the seed needs at least as many ASCII bytes as the key
        // arrays have.
        for (var
            i = 0; i < this.GetPrimaryKey().Length; i++)
        {
            this.GetSecondaryKey()[i] =
                (byte)
                    ((int) CipherTables.qd[0, i] & (int) reversed[i] ^
                     (int) CipherTables.qd[1, i]);
        }
        for (var
            i = 0; i < this.GetSecondaryKey().Length; i++)
        {
            this.GetPrimaryKey()[i] =
                (byte)
                    ((int) this.GetSecondaryKey()[i] ^
                     (int) (CipherTables.qd[1, i]/(int) bytes[i] | (int) reversed[i]));
        }
    }

    /// <summary>
    /// Operator precedence makes this primary ^ (text + secondary - tertiary). For example, primary
    /// 5, 'A' (65), secondary 3 and tertiary 1 give 5 ^ 67 = 70, which is 'F'.
    /// </summary>
    internal override char XorChar(string text, int index)
    {
        return
            (char)
                ((int) this.GetPrimaryKey()[index] ^ (int) text[index] +
                 (int) this.GetSecondaryKey()[index] - (int) this.GetTertiaryKey()[index]);
    }

    /// <summary>
    /// Uses only the index; the text argument is not read.
    /// </summary>
    internal override char OrChar(string text, int index)
    {
        return
            (char)
                ((int) this.GetSecondaryKey()[index] | (int) CipherTables.qd[1, index]);
    }

    internal override char ModChar(string text, int index)
    {
        var
        result = '0';
        if (index%3 == 0)
        {
            result = (char) ((int) this.GetSecondaryKey()[index] | (int) CipherTables.qd[1, index]);
        }
        else
        {
            result = (char) ((int) this.GetSecondaryKey()[index] | (int) CipherTables.qd[1, index]);
        }
        return result;
    }

    internal override CipherBase CreateCipher(string seed)
    {
        return new
            CharCipher(seed);
    }
}
