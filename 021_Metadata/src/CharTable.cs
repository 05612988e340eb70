using System;

internal sealed class CharTable : StringCipher
{
    internal CharTable(string source)
        : base(source)
    {
        var byte1 = System.Text.Encoding.ASCII.GetBytes(source);
        var byte2 = System.Text.Encoding.ASCII.GetBytes(source);

        Array.Reverse(byte2, 0, byte2.Length);

        // Source must yield at least KeyBytes().Length ASCII bytes or indexing throws; Mask reads
        // the reversed copy, so it draws from the end of the text.
        for (int i = 0; i < KeyBytes().Length; i++)
        {
            KeyBytes()[i] = (byte)(LookupTables.dis[0, i] + byte1[i] / 2);
            Mask()[i] = (byte)(LookupTables.dis[1, i] | byte2[i] / 3);
            Buffer()[i] = (byte)(LookupTables.dis[2, i] | byte1[i] / 4);
        }
    }

    /// <summary>
    /// XOR with the position's key byte, so applying it twice restores the character.
    /// </summary>
    internal override char DecodeChar(string data, int index)
        => (char)((ushort)(KeyBytes()[index] ^ data[index]));

    internal override char MaskChar(string data, int index)
        => (char)((ushort)(Mask()[index] | LookupTables.dis[1, index] - 15));

    internal override char LookupCharAt(string data, int index)
    {
        char result = '0';

        if (index % 3 == 0)
        {
            result = (char)(Buffer()[index] * LookupTables.dis[0, index] / 2);
        }
        else
        {
            result = (char)(Buffer()[index] | LookupTables.dis[1, index] / 3);
        }

        return result;
    }

    internal override StringCipher EncodeText(string source)
        => new CharTable(source);
}
