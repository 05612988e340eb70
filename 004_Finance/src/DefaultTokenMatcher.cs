/*
 * Matches tokens in a char array at a given index, for parsing numbers and dates written in a
 * culture's format. Each method tests whether one kind of token starts at index i, or, for the
 * percent symbol in reverse mode, ends there. It returns how many characters that token covers,
 * with 0 meaning no match. Separators come from a LocaleFormat, and the currency and percent
 * symbols come from the CultureInfo. Only the two AM/PM methods write output, into the caller's
 * StringBuilder. ReadUnknown matches English month names case-insensitively and packs a per-branch
 * constant together with the matched length into one int.
 */
using System.Globalization;
using System.Text;

internal sealed class DefaultTokenMatcher : ICharScanner
{
    /// <summary>
    /// Supplies the decimal, group, date and time separators that the single-character and
    /// separator matchers compare against.
    /// </summary>
    private readonly LocaleFormat format;

    /// <summary>
    /// The culture's currency symbol held as chars so it can be compared one position at a time.
    /// Its length is the count returned on a full match.
    /// </summary>
    private readonly char[] currencySymbol;

    /// <summary>
    /// The culture's percent symbol as chars. ReadTokenOrSkip returns its length on a match and
    /// uses that length to move its start index backwards in reverse mode.
    /// </summary>
    private readonly char[] percentSymbol;

    /// <summary>
    /// Builds a new LocaleFormat from the culture, so the separators and the symbols all reflect
    /// the same culture.
    /// </summary>
    public DefaultTokenMatcher(CultureInfo culture)
    {
        format = new LocaleFormat(culture);
        currencySymbol = culture.NumberFormat.CurrencySymbol.ToCharArray();
        percentSymbol = culture.NumberFormat.PercentSymbol.ToCharArray();
    }

    /// <summary>
    /// Uses a LocaleFormat the caller has already built, which could come from another culture. The
    /// currency and percent symbols are still read from the culture argument.
    /// </summary>
    internal DefaultTokenMatcher(CultureInfo culture, LocaleFormat dateTimeSymbols)
    {
        format = dateTimeSymbols;
        currencySymbol = culture.NumberFormat.CurrencySymbol.ToCharArray();
        percentSymbol = culture.NumberFormat.PercentSymbol.ToCharArray();
    }

    /// <summary>
    /// Returns 1 when chArr[i] is the decimal separator and 0 otherwise. The caller must pass an i
    /// inside the array, because no bounds check is made.
    /// </summary>
    public int ReadToken(char[] chArr, int i)
    {
        if (chArr[i] != format.GetDecimalSeparator())
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Same single-character test as ReadToken, but against the group separator.
    /// </summary>
    public int PeekToken(char[] chArr, int i)
    {
        if (chArr[i] != format.GetGroupSeparator())
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Matches the whole percent symbol. When z is false, i is the symbol's first character; when z
    /// is true, i is its last character. It returns the symbol length on a match and 0 otherwise.
    /// </summary>
    public int ReadTokenOrSkip(char[] chArr, int i, bool z)
    {
        if (z)
        {
            // Reverse mode: moves i back to where a symbol ending at the original i would start.
            // For example, a two-character symbol with i = 5 is compared against chArr[4] and
            // chArr[5]. A start before index 0 means the symbol cannot fit.
            i -= percentSymbol.Length - 1;
            if (i < 0)
            {
                return 0;
            }
        }
        else
        {
            // Forward mode: the symbol must fit completely between i and the end of the array
            // before any character is read.
            if (i + percentSymbol.Length > chArr.Length)
            {
                return 0;
            }
        }
        // Compares character by character, so a partial match still returns 0.
        for (int i2 = 0; i2 < percentSymbol.Length; i2++)
        {
            if (chArr[i2 + i] != percentSymbol[i2])
            {
                return 0;
            }
        }
        return percentSymbol.Length;
    }

    /// <summary>
    /// Matches a currency symbol at i and returns the number of characters it covers. When z is
    /// true, only the single fixed code point tested below counts, and no culture symbol is
    /// considered.
    /// </summary>
    public int PeekTokenOrSkip(char[] chArr, int i, bool z)
    {
        if (z)
        {
            char c = chArr[i];
            if (c == 8364)
            {
                return 1;
            }
            return 0;
        }
        // In forward mode, a few fixed symbols are accepted as one character whatever the culture.
        // Any other character must begin the culture's full currency symbol.
        switch (chArr[i])
        {
            case '$':
            case '€':
            case '￡':
            case '￥':
                return 1;
            default:
                // Guards the loop below so it never reads past the end of the array. For example,
                // a two-character symbol starting at the last index returns 0.
                if (i + currencySymbol.Length > chArr.Length)
                {
                    return 0;
                }
                for (int i3 = 0; i3 < currencySymbol.Length; i3++)
                {
                    if (chArr[i3 + i] != currencySymbol[i3])
                    {
                        return 0;
                    }
                }
                return currencySymbol.Length;
        }
    }

    /// <summary>
    /// Matches a date separator with optional spaces around it: leading spaces, then '-', '/' or
    /// the culture's date separator, then trailing spaces. The count returned includes the leading
    /// spaces from i. For example, " / " at i = 0 returns 3.
    /// </summary>
    public int ReadNumber(char[] chArr, int i)
    {
        int i2 = i;
        // Running into the end of the array while only spaces have been seen means there is no
        // separator, so the method returns 0 rather than counting those spaces.
        while (chArr[i2] == ' ')
        {
            i2++;
            if (i2 >= chArr.Length)
            {
                return 0;
            }
        }
        if (chArr[i2] != '-' && chArr[i2] != '/' && chArr[i2] != format.GetDateSeparator())
        {
            return 0;
        }
        i2++;
        // Trailing spaces are optional and may run to the end of the array. Here the bound is
        // checked before each read, unlike the leading loop.
        while (i2 < chArr.Length && chArr[i2] == ' ')
        {
            i2++;
        }
        return i2 - i;
    }

    /// <summary>
    /// Same pattern as ReadNumber, but the only separator accepted is the culture's time separator.
    /// For example, "  : " at i = 0 returns 4.
    /// </summary>
    public int ReadString(char[] chArr, int i)
    {
        int i2 = i;
        while (chArr[i2] == ' ')
        {
            i2++;
            if (i2 >= chArr.Length)
            {
                return 0;
            }
        }
        if (chArr[i2] != format.GetTimeSeparator())
        {
            return 0;
        }
        i2++;
        while (i2 < chArr.Length && chArr[i2] == ' ')
        {
            i2++;
        }
        return i2 - i;
    }

    public int ReadName(char[] chArr, int i)
    {
        return 0;
    }

    /// <summary>
    /// Consumes exactly one character when chArr[i] equals one fixed code point. The readers below
    /// that compare against a constant follow the same pattern, each with its own code point. i
    /// must be a valid index.
    /// </summary>
    public int ReadComment(char[] chArr, int i)
    {
        char c = chArr[i];
        if (c == 24180)
        {
            return 1;
        }
        return 0;
    }

    public int ReadSymbol(char[] chArr, int i)
    {
        return 0;
    }

    public int ReadKeyword(char[] chArr, int i)
    {
        char c = chArr[i];
        if (c == 26376)
        {
            return 1;
        }
        return 0;
    }

    public int ReadSpace(char[] chArr, int i)
    {
        return 0;
    }

    public int ReadLiteral(char[] chArr, int i)
    {
        char c = chArr[i];
        if (c == 26085)
        {
            return 1;
        }
        return 0;
    }

    public int ReadOperator(char[] chArr, int i)
    {
        return 0;
    }

    public int ReadDelimiter(char[] chArr, int i)
    {
        char c = chArr[i];
        if (c == 26102)
        {
            return 1;
        }
        return 0;
    }

    public int ReadEscape(char[] chArr, int i)
    {
        return 0;
    }

    public int ReadHex(char[] chArr, int i)
    {
        char c = chArr[i];
        if (c == 20998)
        {
            return 1;
        }
        return 0;
    }

    public int ReadBinary(char[] chArr, int i)
    {
        return 0;
    }

    public int ReadOctal(char[] chArr, int i)
    {
        char c = chArr[i];
        if (c == 31186)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Matches an AM marker at i and appends the matching AM/PM pair to stringBuilder. It returns
    /// the number of input characters consumed, or 0 with nothing appended.
    /// </summary>
    public int ReadTokenInto(char[] chArr, int i, StringBuilder stringBuilder)
    {
        // The configured AmMarker is tried first. On a match, "AmMarker/PmMarker" is appended and
        // the marker's length is consumed.
        if (MatchesAt(chArr, i, OfficeConstants.AmMarker))
        {
            stringBuilder.Append(OfficeConstants.AmMarker);
            stringBuilder.Append('/');
            stringBuilder.Append(OfficeConstants.PmMarker);
            return OfficeConstants.AmMarker.Length;
        }
        // Otherwise it falls back to a Latin "A" or "AM" token, in either case. The token must be
        // followed by a space or the end of the array, and the output keeps the input's letter
        // case.
        char c = chArr[i];
        if (c == 'A' || c == 'a')
        {
            i++;
            // A lone 'A' or 'a' followed by a space appends "A/P" or "a/p" and consumes 1.
            if (i != chArr.Length)
            {
                char c2 = chArr[i];
                switch (c2)
                {
                    case ' ':
                        stringBuilder.Append(chArr[i - 1]);
                        stringBuilder.Append('/');
                        stringBuilder.Append(((chArr[i - 1] == 'A') ? 'P' : 'p'));
                        return 1;

                    case 'M':
                    case 'm':
                        i++;
                        // "AM" followed by a space or the end of the array appends both input
                        // chars, '/', then 'P' or 'p' chosen by the first char's case, then the
                        // second input char. For example, "am" gives "am/pm" and "Am" gives
                        // "Am/Pm", with 2 consumed. Any other following character gives 0.
                        if (i == chArr.Length || chArr[i] == ' ')
                        {
                            stringBuilder.Append(chArr, i - 2, 2);
                            stringBuilder.Append('/');
                            stringBuilder.Append(((chArr[i - 2] == 'A') ? 'P' : 'p'));
                            stringBuilder.Append(chArr[i - 1]);
                            return 2;
                        }
                        return 0;
                    default:
                        break;
                }
            }
            else
            {
                // An 'A' at the very end of the array is accepted the same way as one followed by
                // a space.
                stringBuilder.Append(chArr[i - 1]);
                stringBuilder.Append('/');
                stringBuilder.Append(((chArr[i - 1] == 'A') ? 'P' : 'p'));
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Mirror of ReadTokenInto for a PM marker. It still appends the pair AM first, so a PM match
    /// yields the same pair format as an AM match.
    /// </summary>
    public int PeekTokenInto(char[] chArr, int i, StringBuilder stringBuilder)
    {
        if (MatchesAt(chArr, i, OfficeConstants.PmMarker))
        {
            stringBuilder.Append(OfficeConstants.AmMarker);
            stringBuilder.Append('/');
            stringBuilder.Append(OfficeConstants.PmMarker);
            return OfficeConstants.PmMarker.Length;
        }
        char c = chArr[i];
        if (c == 'P' || c == 'p')
        {
            i++;
            if (i != chArr.Length)
            {
                char c2 = chArr[i];
                switch (c2)
                {
                    // For example, "P " appends "A/P" and "p " appends "a/p", consuming 1.
                    case ' ':
                        stringBuilder.Append(((chArr[i - 1] == 'P') ? 'A' : 'a'));
                        stringBuilder.Append('/');
                        stringBuilder.Append(chArr[i - 1]);
                        return 1;

                    case 'M':
                    case 'm':
                        i++;
                        if (i == chArr.Length || chArr[i] == ' ')
                        {
                            // The A/a letter is chosen from the case of the input's first char.
                            // For example, "pm" gives "am/pm" and "PM" gives "AM/PM", with 2
                            // consumed.
                            stringBuilder.Append(((chArr[i - 2] == 'P') ? 'A' : 'a'));
                            stringBuilder.Append(chArr[i - 1]);
                            stringBuilder.Append('/');
                            stringBuilder.Append(chArr, i - 2, 2);
                            return 2;
                        }
                        return 0;
                    default:
                        break;
                }
            }
            else
            {
                stringBuilder.Append(((chArr[i - 1] == 'P') ? 'A' : 'a'));
                stringBuilder.Append('/');
                stringBuilder.Append(chArr[i - 1]);
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns false for a null pattern, or for one that would run past the end of chArr. Otherwise
    /// it compares each character exactly, so the match is case-sensitive.
    /// </summary>
    private bool MatchesAt(char[] chArr, int i, char[] pattern)
    {
        if (pattern == null)
        {
            return false;
        }
        if (i + pattern.Length > chArr.Length)
        {
            return false;
        }
        for (int i2 = 0; i2 < pattern.Length; i2++)
        {
            if (chArr[i + i2] != pattern[i2])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Matches an English month abbreviation, or its full name, case-insensitively at i. The result
    /// ORs a constant into the upper bits, with a different constant for each branch. The low bits
    /// hold the number of characters matched: 3 for the abbreviation, or the full name's length.
    /// The method returns 0 when nothing matches.
    /// </summary>
    public int ReadUnknown(char[] chArr, int i)
    {
        // At least three characters must remain, which is why the checks below read i + 1 and i +
        // 2 with no further bounds test.
        if (i + 3 > chArr.Length)
        {
            return 0;
        }
        char c = chArr[i];
        switch (c)
        {
            case 'J':
            case 'j':
                {
                    char c2 = chArr[i + 1];
                    switch (c2)
                    {
                        case 'u':
                        case 'U':
                            switch (chArr[i + 2])
                            {
                                case 'L':
                                case 'l':
                                    {
                                        // For example, "July" gives this mask | 4, and "Jul"
                                        // followed by any other character gives mask | 3.
                                        int LocaleMask9 = 1879048192;
                                        if (i + 3 < chArr.Length && (chArr[i + 3] == 'y' || chArr[i + 3] == 'Y'))
                                        {
                                            return LocaleMask9 | 4;
                                        }
                                        return LocaleMask9 | 3;
                                    }
                                case 'N':
                                case 'n':
                                    {
                                        int LocaleMask10 = 1610612736;
                                        if (i + 3 < chArr.Length && (chArr[i + 3] == 'e' || chArr[i + 3] == 'E'))
                                        {
                                            return LocaleMask10 | 4;
                                        }
                                        return LocaleMask10 | 3;
                                    }
                            }
                            break;
                        case 'a':
                        case 'A':
                            {
                                int LocaleMask = 268435456;
                                if (i + 2 >= chArr.Length || (chArr[i + 2] != 'n' && chArr[i + 2] != 'N'))
                                {
                                    break;
                                }
                                // The full name is accepted only if its last index fits in the
                                // array. For example, "January" at i = 0 needs a length of at
                                // least 7 and returns the mask | 7. A shorter array still matches
                                // "Jan" as mask | 3.
                                if (i + 6 < chArr.Length && (chArr[i + 3] == 'u' || chArr[i + 3] == 'U') && (chArr[i + 4] == 'a' || chArr[i + 4] == 'A') && (chArr[i + 5] == 'r' || chArr[i + 5] == 'R') && (chArr[i + 6] == 'y' || chArr[i + 6] == 'Y'))
                                {
                                    return LocaleMask | 7;
                                }
                                return LocaleMask | 3;
                            }
                    }
                    break;
                }
            case 'F':
            case 'f':
                if (chArr[i + 1] != 'e' && chArr[i + 1] != 'E')
                {
                    break;
                }
                if (chArr[i + 2] != 'b' && chArr[i + 2] != 'B')
                {
                    break;
                }
                int LocaleMask2 = 536870912;
                if (i + 7 < chArr.Length && (chArr[i + 3] == 'r' || chArr[i + 3] == 'R') && (chArr[i + 4] == 'u' || chArr[i + 4] == 'U') && (chArr[i + 5] == 'a' || chArr[i + 5] == 'A') && (chArr[i + 6] == 'r' || chArr[i + 6] == 'R') && (chArr[i + 7] == 'y' || chArr[i + 7] == 'Y'))
                {
                    return LocaleMask2 | 8;
                }
                return LocaleMask2 | 3;
            case 'M':
            case 'm':
                if (chArr[i + 1] != 'a' && chArr[i + 1] != 'A')
                {
                    break;
                }
                switch (chArr[i + 2])
                {
                    case 'R':
                    case 'r':
                        {
                            int LocaleMask7 = 805306368;
                            if (i + 4 < chArr.Length && (chArr[i + 3] == 'c' || chArr[i + 3] == 'C') && (chArr[i + 4] == 'h' || chArr[i + 4] == 'H'))
                            {
                                return LocaleMask7 | 5;
                            }
                            return LocaleMask7 | 3;
                        }
                    case 'Y':
                    case 'y':
                        // Unlike the other branches, "May" returns one fixed value and does not
                        // check for a longer form.
                        return 1342177283;
                }
                break;
            case 'A':
            case 'a':
                {
                    char c3 = chArr[i + 1];
                    switch (c3)
                    {
                        case 'P':
                        case 'p':
                            {
                                if (chArr[i + 2] != 'r' && chArr[i + 2] != 'R')
                                {
                                    break;
                                }
                                int LocaleMask8 = 1073741824;
                                if (i + 4 < chArr.Length && (chArr[i + 3] == 'i' || chArr[i + 3] == 'I') && (chArr[i + 4] == 'l' || chArr[i + 4] == 'L'))
                                {
                                    return LocaleMask8 | 5;
                                }
                                return LocaleMask8 | 3;
                            }
                        case 'U':
                        case 'u':
                            {
                                if (chArr[i + 2] != 'g' && chArr[i + 2] != 'G')
                                {
                                    break;
                                }
                                int LocaleMask11 = int.MinValue;
                                if (i + 5 < chArr.Length && (chArr[i + 3] == 'u' || chArr[i + 3] == 'U') && (chArr[i + 4] == 's' || chArr[i + 4] == 'S') && (chArr[i + 5] == 't' || chArr[i + 5] == 'T'))
                                {
                                    return LocaleMask11 | 6;
                                }
                                return LocaleMask11 | 3;
                            }
                    }
                    break;
                }
            case 'S':
            case 's':
                if (chArr[i + 1] != 'e' && chArr[i + 1] != 'E')
                {
                    break;
                }
                if (chArr[i + 2] != 'p' && chArr[i + 2] != 'P')
                {
                    break;
                }
                int LocaleMask3 = -1879048192;
                // For example, "september" at i = 0 in an array of length 9 passes i + 8 < 9 and
                // returns the mask | 9. "Sept" returns the mask | 3, because only three characters
                // are treated as matched.
                if (i + 8 < chArr.Length && (chArr[i + 3] == 't' || chArr[i + 3] == 'T') && (chArr[i + 4] == 'e' || chArr[i + 4] == 'E') && (chArr[i + 5] == 'm' || chArr[i + 5] == 'M') && (chArr[i + 6] == 'b' || chArr[i + 6] == 'B') && (chArr[i + 7] == 'e' || chArr[i + 7] == 'E') && (chArr[i + 8] == 'r' || chArr[i + 8] == 'R'))
                {
                    return LocaleMask3 | 9;
                }
                return LocaleMask3 | 3;
            case 'O':
            case 'o':
                if (chArr[i + 1] != 'c' && chArr[i + 1] != 'C')
                {
                    break;
                }
                if (chArr[i + 2] != 't' && chArr[i + 2] != 'T')
                {
                    break;
                }
                int LocaleMask4 = -1610612736;
                if (i + 6 < chArr.Length && (chArr[i + 3] == 'o' || chArr[i + 3] == 'O') && (chArr[i + 4] == 'b' || chArr[i + 4] == 'B') && (chArr[i + 5] == 'e' || chArr[i + 5] == 'E') && (chArr[i + 6] == 'r' || chArr[i + 6] == 'R'))
                {
                    return LocaleMask4 | 7;
                }
                return LocaleMask4 | 3;
            case 'N':
            case 'n':
                if (chArr[i + 1] != 'o' && chArr[i + 1] != 'O')
                {
                    break;
                }
                if (chArr[i + 2] != 'v' && chArr[i + 2] != 'V')
                {
                    break;
                }
                int LocaleMask5 = -1342177280;
                if (i + 7 < chArr.Length && (chArr[i + 3] == 'e' || chArr[i + 3] == 'E') && (chArr[i + 4] == 'm' || chArr[i + 4] == 'M') && (chArr[i + 5] == 'b' || chArr[i + 5] == 'B') && (chArr[i + 6] == 'e' || chArr[i + 6] == 'E') && (chArr[i + 7] == 'r' || chArr[i + 7] == 'R'))
                {
                    return LocaleMask5 | 8;
                }
                return LocaleMask5 | 3;
            case 'D':
            case 'd':
                if (chArr[i + 1] == 'e' || chArr[i + 1] == 'E')
                {
                    if (chArr[i + 2] != 'c' && chArr[i + 2] != 'C')
                    {
                        break;
                    }
                    int LocaleMask6 = -1073741824;
                    if (i + 7 < chArr.Length && (chArr[i + 3] == 'e' || chArr[i + 3] == 'E') && (chArr[i + 4] == 'm' || chArr[i + 4] == 'M') && (chArr[i + 5] == 'b' || chArr[i + 5] == 'B') && (chArr[i + 6] == 'e' || chArr[i + 6] == 'E') && (chArr[i + 7] == 'r' || chArr[i + 7] == 'R'))
                    {
                        return LocaleMask6 | 8;
                    }
                    return LocaleMask6 | 3;
                }
                break;
        }
        // This is reached through any break: a letter that starts no month, or a second or third
        // character that does not fit one.
        return 0;
    }
}
