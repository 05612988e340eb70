using System;
using System.Text;
/// <summary>
/// Fills three key tables from one string key, position by position.
/// </summary>
internal sealed class StringKeyDeriver : KeyTableBase
{
    internal StringKeyDeriver(string key) : base(key)
    {
        // The key must yield at least ebk().Length ASCII bytes, or the loop indexes past the end.
        // Encoding.ASCII turns non-ASCII characters into '?'.
        byte[] forward = Encoding.ASCII.GetBytes(key);
        // Encoded a second time so that reversing in place leaves forward untouched. For example,
        // with "abc", index 0 pairs 'a' with 'c'.
        byte[] reversed = Encoding.ASCII.GetBytes(key);
        Array.Reverse(reversed, 0, reversed.Length);
        for (int i = 0; i < this.ebk().Length; i++)
        {
            // A key character that encodes to 0 makes this division throw DivideByZeroException.
            // The cast to byte keeps only the low eight bits.
            this.ebk()[i] = (byte)(ConstantTables.KeyTable[0, i] / forward[i]);
            // ebl() and tormenex() share the loop index, so they need at least ebk().Length entries,
            // and KeyTable needs at least that many columns.
            this.ebl()[i] = (byte)(ConstantTables.KeyTable[1, i] ^ reversed[i]);
            this.tormenex()[i] = (byte)(ConstantTables.KeyTable[2, i] | forward[i]);
        }
    }
}
