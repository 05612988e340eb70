/*
 * Builds two per-position byte masks from the text's ASCII bytes and row 0 of KeyTables.tables.
 * The decode methods then combine these masks with table or text values, index by index.
 */
using System.Text;

internal sealed class XorTextDecoder : CharDecoderBase
{
    internal XorTextDecoder(string text) : base(text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        // The text must supply at least as many ASCII bytes as each mask is long, or indexing
        // bytes throws.
        for (int x = 0; x < kke().Length; x++)
        {
            kke()[x] = (byte)(KeyTables.tables[0, x] ^ bytes[x]);
        }
        for (int x2 = 0; x2 < kkf().Length; x2++)
        {
            kkf()[x2] = (byte)((KeyTables.tables[0, x2] & bytes[x2]) | 12);
        }
    }

    internal override char DecodeChar(string text, int index)
    {
        return (char)(kke()[index] ^ text[index]);
    }

    internal override char DecodeAltChar(string text, int index)
    {
        return (char)(kkf()[index] | (int)KeyTables.tables[1, index]);
    }

    internal override char GetSymbol(string text, int index)
    {
        char result = '0';
        // Indices 0, 3, 6 and so on take the first branch. Index 4 takes the else branch and ORs
        // in tables[0,4] % 2, which is 0 or 1.
        if (index % 3 == 0)
        {
            result = (char)(kkf()[index] | (KeyTables.tables[1, index] << 2));
        }
        else
        {
            result = (char)(ccr()[index] | (KeyTables.tables[0, index] % 2));
        }
        return result;
    }

    internal override CharDecoderBase CreateFrom(string text)
    {
        return new XorTextDecoder(text);
    }
}
