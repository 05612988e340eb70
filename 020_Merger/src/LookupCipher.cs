/*
 * Derives three per-position key arrays from a password and a fixed template table, then produces
 * characters one position at a time from those keys.
 */
using System;
using System.Text;

internal sealed class LookupCipher : CipherBase
{
    /// <summary>
    /// Position i of each key reads password byte i, forward or reversed. The password therefore
    /// needs at least as many ASCII bytes as the key arrays hold, and none of those bytes may be
    /// zero, since a zero would be a divisor.
    /// </summary>
    internal LookupCipher(string password) : base(password)
    {
        byte[] first = Encoding.ASCII.GetBytes(password);
        byte[] backward = Encoding.ASCII.GetBytes(password);
        Array.Reverse(backward, 0, backward.Length);
        for (int i = 0; i < this._encoded.Length; i++)
        {
            this._encoded[i] = (byte) (CipherTables.Template[0, i] / first[i]);
            this._encodedAdditional[i] = (byte) (CipherTables.Template[1, i] ^ backward[i]);
            this._decodingValue[i] = (byte) (CipherTables.Template[2, i] | first[i]);
        }
    }

    internal override char Decode(string encodedString, int index)
    {
        return (char) (this._encoded[index] ^ encodedString[index]);
    }

    internal override char ComputeOrChar(string encodedString, int index)
    {
        return (char) (this._encodedAdditional[index] | CipherTables.Template[1, index]);
    }

    /// <summary>
    /// Positions divisible by three mix in template row 0 masked with 100, and the others mix in
    /// row 1 masked with 26. Because &amp; binds tighter than |, each mask is applied before the
    /// OR.
    /// </summary>
    internal override char SelectFallbackChar(string word, int index)
    {
        char result = '0';
        if (index % 3 == 0)
        {
            result = (char) (this._decodingValue[index] | CipherTables.Template[0, index] & 100);
        }
        else
        {
            result = (char) (this._decodingValue[index] | CipherTables.Template[1, index] & 26);
        }

        return result;
    }

    internal override CipherBase GetEncoder(string password)
    {
        return new LookupCipher(password);
    }
}
