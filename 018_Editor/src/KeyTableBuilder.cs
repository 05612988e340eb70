/*
 * Fills three keys from rows 0, 1 and 2 of CipherTables.Table, combining them byte by byte with
 * the password's ASCII bytes.
 */
using System;
using System.Linq;
using System.Text;

internal sealed class KeyTableBuilder : EncodedTextBase
{
    internal KeyTableBuilder(string password) : base(password)
    {
        byte[] bytePassword = Encoding.ASCII.GetBytes(password);
        byte[] byteReversedPassword = Encoding.ASCII.GetBytes(password);
        Array.Reverse(byteReversedPassword, 0, byteReversedPassword.Length);

        // Row 0 is integer-divided by the password byte, row 1 is XORed with the reversed
        // password, and row 2 is ORed with the password. The password needs at least as many
        // characters as the first key is long.
        for (int i = 0; i < GetFirstKey().Length; i++)
        {
            GetFirstKey()[i] = (byte)(CipherTables.Table[0, i] / bytePassword[i]);
            GetSecondKey()[i] = (byte)(CipherTables.Table[1, i] ^ byteReversedPassword[i]);
            GetThirdKey()[i] = (byte)(CipherTables.Table[2, i] | bytePassword[i]);
        }
    }
}
