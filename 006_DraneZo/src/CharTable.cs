/// <summary>
/// Builds a 256-entry table of CharClass flags, indexed by byte value, once in the static
/// constructor. It answers one query, HasCharFlag, which tests the Delimiter flag. Range rules set
/// the base flags first. String-driven passes then add, spread or clear flags, so later steps
/// override earlier ones and the order of the steps decides the final table.
/// </summary>
internal static class CharTable
{
    private static readonly CharClass[] charFlags;

    static CharTable()
    {
        charFlags = new CharClass[256];
        for (int i = 0; i < 256; i++)
        {
            if (i < 127)
            {
                if (i < 32)
                {
                    charFlags[i] |= CharClass.Control;
                }
                if (i > 32)
                {
                    charFlags[i] |= CharClass.Visible;
                }
                // Codes 32 through 126 get QuotableChar and ValueChar, except 61, which gets
                // neither.
                if (i >= 33 && i <= 60 || i >= 62 && i <= 126 || i == 32)
                {
                    charFlags[i] |= CharClass.QuotableChar | CharClass.ValueChar;
                }
                if (i >= 48 && i <= 57 || i >= 97 && i <= 122 || i >= 65 && i <= 90)
                {
                    charFlags[i] |= CharClass.TokenChar | CharClass.Alphanumeric | CharClass.NameChar;
                }
                if (i >= 48 && i <= 57 || i >= 97 && i <= 102 || i >= 65 && i <= 70)
                {
                    charFlags[i] |= CharClass.HexDigit;
                }
                charFlags[i] |= CharClass.Ascii;
            }
            else
            {
                // Codes 127 to 255 all get Control. Only 127 also gets Ascii, while 128 to 255 get
                // TokenChar and NameChar but never Ascii.
                if (i == 127)
                {
                    charFlags[i] |= CharClass.Ascii;
                }
                else
                {
                    charFlags[i] |= CharClass.TokenChar | CharClass.NameChar;
                }
                charFlags[i] |= CharClass.Control;
            }
        }
        charFlags[9] |= CharClass.ValueChar | CharClass.Blank;
        charFlags[32] |= CharClass.Space | CharClass.Blank;
        ApplyFlag(StringTable5.Lookup(-843809442), CharClass.Delimiter, 0, invert: false);
        ApplyFlag(StringTable5.Lookup(-843809437), CharClass.TokenChar | CharClass.NameChar, 0, invert: false);
        // With Control as the source flag, Special also spreads to every entry already marked
        // Control, which covers 0 to 31 and 127 to 255.
        ApplyFlag(StringTable5.Lookup(-843809415), CharClass.Special, CharClass.Control, invert: false);
        ApplyFlag(StringTable5.Lookup(-843809517), CharClass.Separator, 0, invert: false);
        // Inverted pass: Unreserved is set on all of 0 to 127 and then removed from the listed
        // characters, so 128 to 255 never receive it.
        ApplyFlag(StringTable5.Lookup(-843809489), CharClass.Unreserved, 0, invert: true);
        // Runs after the TokenChar/NameChar pass above, so the characters marked Separator lose
        // those two flags even when an earlier step gave them.
        ClearFlag(StringTable5.Lookup(-843809517), CharClass.TokenChar | CharClass.NameChar);
        ClearFlag(StringTable5.Lookup(-843809486), CharClass.QuotableChar);
        ClearFlag(StringTable5.Lookup(-843809333), CharClass.Visible);
        ApplyFlag(StringTable5.Lookup(-843809310), CharClass.Alphanumeric, 0, invert: false);
        charFlags[91] |= CharClass.TokenChar;
        charFlags[93] |= CharClass.TokenChar;
    }

    /// <summary>
    /// Each char is cast to byte, so only its low eight bits pick the entry.
    /// </summary>
    private static void ClearFlag(string chars, CharClass flag)
    {
        for (int i = 0; i < chars.Length; i++)
        {
            charFlags[(byte)chars[i]] &= ~flag;
        }
    }

    /// <summary>
    /// Adds flag to each listed character and then, when sourceFlag is non-zero, to every entry
    /// already holding any bit of sourceFlag. With invert set, it instead sets flag on 0 to 127 and
    /// clears it on the listed characters, ignoring sourceFlag. Chars index the table directly, so
    /// each must be below 256.
    /// </summary>
    private static void ApplyFlag(string chars, CharClass flag, CharClass sourceFlag, bool invert)
    {
        int num;
        if (invert)
        {
            num = 0;
            while (num < 128)
            {
                charFlags[num] |= flag;
                num++;
            }
            num = 0;
            while (num < chars.Length)
            {
                charFlags[chars[num]] &= ~flag;
                num++;
            }
            return;
        }
        num = 0;
        while (num < chars.Length)
        {
            charFlags[chars[num]] |= flag;
            num++;
        }
        if (sourceFlag == 0)
        {
            return;
        }
        for (num = 0; num < 256; num++)
        {
            if ((charFlags[num] & sourceFlag) != 0)
            {
                charFlags[num] |= flag;
            }
        }
    }

    /// <summary>
    /// Any byte is a valid index into the 256-entry table, so no range check is needed.
    /// </summary>
    public static bool HasCharFlag(this byte c)
    {
        return (charFlags[c] & CharClass.Delimiter) != 0;
    }
}
