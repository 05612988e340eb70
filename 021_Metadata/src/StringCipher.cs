/*
 * Turns a string into formatted groups of three numbers per character, built from per-index bytes
 * of the Mask and KeyBytes arrays and rows of LookupTables.dis. It then sets Position and Step
 * from the length of the result.
 */
using System.Text;

internal class StringCipher
{
    private int position;

    private int step;

    private byte[] keyBytes;

    private byte[] mask;

    private byte[] buffer;

    internal StringCipher(string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        KeyBytes(new byte[bytes.Length]);
        Mask(new byte[bytes.Length]);
        Buffer(new byte[bytes.Length]);
        Position(0);
        Step(0);
    }

    internal int Position()
    {
        return position;
    }

    internal void Position(int value)
    {
        position = value;
    }

    internal int Step()
    {
        return step;
    }

    internal void Step(int value)
    {
        step = value;
    }

    internal byte[] KeyBytes()
    {
        return keyBytes;
    }

    internal void KeyBytes(byte[] value)
    {
        keyBytes = value;
    }

    internal byte[] Mask()
    {
        return mask;
    }

    internal void Mask(byte[] value)
    {
        mask = value;
    }

    internal byte[] Buffer()
    {
        return buffer;
    }

    internal void Buffer(byte[] value)
    {
        buffer = value;
    }

    internal virtual char DecodeChar(string text, int index)
    {
        // The index must fall inside KeyBytes, whose length comes from the constructor's text
        // rather than from the text passed here.
        return (char)(ushort)(KeyBytes()[index] ^ text[index]);
    }

    internal virtual char MaskChar(string text, int index)
    {
        return (char)(ushort)(Mask()[index] | LookupTables.dis[0, index]);
    }

    internal virtual char LookupCharAt(string text, int index)
    {
        char l = default(char);
        // Indexes divisible by 3 take row 1 of LookupTables.dis and all others take row 0, each
        // ORed with the Mask byte at that index; for example, index 3 uses row 1 and index 4 uses
        // row 0.
        if (index % 3 == 0)
        {
            l = (char)(Mask()[index] | LookupTables.dis[1, index]);
        }
        else
        {
            l = (char)(Mask()[index] | LookupTables.dis[0, index]);
        }

        return l;
    }

    internal virtual string EncodeText(string text)
    {
        int index;
        string result = string.Empty;
        foreach (char current in text)
        {
            // IndexOf returns the first occurrence, so a repeated character is encoded with its
            // first position: in "abca" the last 'a' is handled as index 0.
            index = text.IndexOf(current);
            switch (index % 3)
            {
                case 0:
                    result += string.Format(StringLookup.goo(-510275436), (object)(int)DecodeChar(text, index), (object)(int)MaskChar(text, index), (object)(int)LookupCharAt(text, index));
                    continue;
                case 1:
                    result += string.Format(StringLookup.goo(-510275436), (object)(int)MaskChar(text, index), (object)(int)MaskChar(text, index), (object)(int)LookupCharAt(text, index));
                    continue;
                case 2:
                    // Only this case leaves the switch and reaches the line below, which uses a
                    // second format string; cases 0 and 1 skip that line through continue.
                    break;
                default:
                    continue;
            }

            result += string.Format(StringLookup.goo(-510275481), (object)(int)LookupCharAt(text, index), (object)(int)MaskChar(text, index), (object)(int)LookupCharAt(text, index));
        }

        Position(result.Length);
        Step(3);
        // Searches upward from 3 for the first step that divides the result length: a length of 10
        // gives 5, and a length of 0 stays at 3.
        while (Position() % Step() != 0)
        {
            Step(Step() + 1);
        }

        return result;
    }

    internal virtual StringCipher Create(string text)
    {
        return new StringCipher(text);
    }
}
