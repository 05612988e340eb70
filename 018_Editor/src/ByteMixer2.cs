using System;
using System.Text;

using Aspose;

internal sealed class ByteMixer2 : EncodedTextBase
{
    internal ByteMixer2(string text)
        : base(text)
    {
        byte[] original = Encoding.ASCII.GetBytes(text);
        byte[] reversed = Encoding.ASCII.GetBytes(text);
        Array.Reverse(reversed, 0, reversed.Length);
        for (int i = 0; i < jka().Length; i++)
        {
            jkb()[i] = (byte)(CipherTables.ebg[0, i] & reversed[i] ^ CipherTables.ebg[1, i]);
        }
        for (int j = 0; j < jkb().Length; j++)
        {
            jka()[j] = (byte)(jkb()[j] ^ (CipherTables.ebg[1, j] / original[j] | reversed[j]));
        }
    }
}
