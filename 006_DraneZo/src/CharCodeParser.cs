/*
 * Turns glyph names into character codes. The constructor scans the names in the parent encoding's
 * table once and caches whether they follow a symbolic, hex-coded naming scheme. ReadChar then
 * tests the name against a fixed order of patterns and parses the digits of the first one that
 * matches. It returns char 0 when no pattern matches or when parsing fails.
 */
using System;
using System.Collections.Generic;

internal sealed class CharCodeParser : ICharReader
{
    // the purpose of this field is caching, so don't worry about multithread operations
    private bool? symbolicEncoding;

    public CharCodeParser(EncodingData parent)
    {
        symbolicEncoding = DetectSymbolicEncoding(parent);
    }

    public char ReadChar(string charName)
    {
        bool symbolicFontEncodingNeeded;
        int result = 0;
        try
        {
            // A 5-character name starting with 'u' (code 117) is read as four hex digits, so
            // "u0041" gives 0x41 = 65.
            if (charName.Length == 5 && charName[0] == 117)
            {
                result = Convert.ToInt32(charName.Substring(1), 16);
            }
            else if (charName.Length == 7 && charName.StartsWith(StringTable5.Lookup(-844143505)))
            {
                // A 7-character name with the looked-up prefix is read as hex from index 3 onward.
                result = Convert.ToInt32(charName.Substring(3), 16);
            }
            else
            {
                symbolicFontEncodingNeeded = this.symbolicEncoding ?? (charName.Length == 3 && MathHelper.IsLetter(charName.Substring(0, 1)) && MathHelper.IsHex(charName.Substring(1, 2)) && !(charName.ToUpper()[0] == 'C'));
                // A two-character all-hex name forces symbolic handling whatever the cached
                // detection says.
                symbolicFontEncodingNeeded = symbolicFontEncodingNeeded || (charName.Length == 2 && MathHelper.IsHex(charName));

                // First case - Symbol type font - using hexadecimal codes for preset set
                if (symbolicFontEncodingNeeded && charName.Length == 3 && MathHelper.IsLetter(charName.Substring(0, 1)) && MathHelper.IsHex(charName.Substring(1, 2)))
                {
                    // A letter followed by two hex digits is read as hex, so "gAF" gives 0xAF =
                    // 175.
                    result = Convert.ToInt32(charName.Substring(1, 2), 16);
                }
                // Second case - Symbol type font - using mask codes for preset set
                else if (symbolicFontEncodingNeeded && charName.Length == 2 && MathHelper.IsHex(charName.Substring(0, 1)) && MathHelper.IsHex(charName.Substring(1, 1)))
                {
                    // For example "F3" gives 243.
                    result = Convert.ToInt32(charName, 16);
                }
                // Third case - cid name or valid code
                else if (!symbolicFontEncodingNeeded && charName.Length >= 2 && charName.Length <= 4 && MathHelper.IsNumeric(charName.Substring(0, 1)) && MathHelper.IsNumeric(charName.Substring(1, 1)))
                {
                    // The whole name is parsed as a decimal number, so "65" gives 65. A name such
                    // as "12x" throws FormatException, which is caught, and the result stays 0.
                    result = Int32.Parse(charName);
                }
                // Next case - for ZapfDingbats and Symbol names
                else if (charName.Length >= 3 && charName.Length <= 5 && charName[0] != 'g' && MathHelper.IsNumeric(charName.Substring(1, charName.Length - 1)))
                {
                    result = Int32.Parse(charName.Substring(1, charName.Length - 1));
                }
                // Next case - for ZapfDingbats fonts only 
                else if (charName.Length >= 4 && charName.Length <= 6 && MathHelper.IsNumeric(charName.Substring(2, 2)))
                {
                    // Everything from index 2 onward is parsed, so "ab12" gives 12. A name whose
                    // later characters are not digits fails parsing and returns 0.
                    result = Int32.Parse(charName.Substring(2));
                }
            }
        }
        catch (FormatException)
        {
        }

        // The cast keeps the low 16 bits of the parsed integer.
        return (char)result;
    }

    /// <summary>
    /// Only 3 to 5 character names that start with a letter are considered. Any longer name of a
    /// letter followed by digits, such as "a145", makes the result false. Otherwise the result is
    /// true if a name has a letter and two hex digits that are not both decimal, such as "gAF", or
    /// a letter and two decimal digits that map back to themselves.
    /// </summary>
    private bool DetectSymbolicEncoding(EncodingData parent)
    {
        List<string> zapfDingbatsCodeList = new List<string>(parent.GetTable().GetNames());
        bool useCoding = false;
        bool useNames = false;
        bool useMask = false;

        foreach (string glyphName in zapfDingbatsCodeList)
        {
            if (glyphName.Length < 3 || glyphName.Length > 5)
            {
                continue;
            }

            if (!MathHelper.IsLetter(glyphName.Substring(0, 1)))
            {
                continue;
            }

            // Names [u]XXX are self sufficient
            if (glyphName.Length == 3 && MathHelper.IsHex(glyphName.Substring(1, 2)) && !MathHelper.IsNumeric(glyphName.Substring(1, 2)))
            {
                useCoding = true;
            }

            // Names like a145 are self sufficient
            if (glyphName.Length > 3 && MathHelper.IsNumeric(glyphName.Substring(1, glyphName.Length - 1)))
            {
                useNames = true;
            }

            // Names with hexadecimal mask need to be checked
            if (glyphName.Length == 3 && MathHelper.IsNumeric(glyphName.Substring(1, 2)) && !useMask)
            {
                // The decimal-looking digits are read as hex: "g41" gives 0x41 = 65, and the
                // table's name at code 65 must be "g41" itself.
                int trialCode = Convert.ToInt32(glyphName.Substring(1, 2), 16);
                string trialName = parent.GetTable().GetName(trialCode);
                if (glyphName == trialName)
                {
                    useMask = true;
                }
            }
        }

        if (useNames)
        {
            return false;
        }

        return useCoding || useMask ? true : false;
    }
}
