/*
 * Recognises pieces of locale-dependent date, time, number and currency text inside a char array,
 * working at a caller-given index and reporting how many characters matched, with 0 or null
 * meaning no match. The culture and separators come from the FormatSettings passed in, and month
 * names for that culture are built on first need. Month matches return an int that packs the month
 * number, a whole-name flag and the match length, which the static GetTokenType, GetTokenValue and
 * HasSuffixFlag helpers unpack. One instance carries state between calls: a successful Japanese
 * era-year match sets a flag that later lets Skip accept '.' as a date separator, and
 * ResetDateSeen clears it before a new input.
 */
using System;
using System.Text;

internal sealed class LocaleDateTokenMatcher : ConnectionHandler
{
    [FieldFlag]
    private readonly SessionOptions2 sessionOptions;

    [FieldFlag]
    private readonly FormatSettings formatSettings;

    /// <summary>
    /// Copied from the culture's NumberFormat when the object is built, and matched as a whole by
    /// MatchCurrencySymbol after its fixed single-character symbols fail.
    /// </summary>
    private readonly char[] currencySymbol;

    private readonly char[] percentSymbol;

    /// <summary>
    /// Stays null until Consume first gets past the English-month checks, and is then filled with
    /// twelve entries, January first. monthAbbreviations is filled in the same loop.
    /// </summary>
    private ife[] monthNames;

    /// <summary>
    /// An entry is left null when the culture's short form is exactly three characters and starts
    /// the full name; Consume then accepts any three-or-more-character prefix of the full name.
    /// </summary>
    private ife[] monthAbbreviations;

    /// <summary>
    /// When set, Consume tries the built-in English month spellings before the culture's own names.
    /// </summary>
    private readonly bool tryEnglishMonths;

    /// <summary>
    /// When set, Consume stops after the English attempt and never builds or reads the culture
    /// tables.
    /// </summary>
    private readonly bool englishMonthsOnly;

    /// <summary>
    /// Set by Token after an era year is read, and cleared only by ResetDateSeen. Skip reads it to
    /// decide whether '.' counts as a separator.
    /// </summary>
    private bool dateSeen;

    internal LocaleDateTokenMatcher(SessionOptions2 options, FormatSettings settings)
    {
        this.sessionOptions = options;
        this.formatSettings = settings;
        System.Globalization.CultureInfo culture = settings.wgj();
        this.currencySymbol = culture.NumberFormat.CurrencySymbol.ToCharArray();
        this.percentSymbol = culture.NumberFormat.PercentSymbol.ToCharArray();
        // The first list of LCIDs turns English matching off, the second uses only English names,
        // and any other culture tries English first and then its own names.
        switch (culture.LCID)
        {
        case 7:
        case 16:
        case 1031:
        case 1040:
        case 2055:
        case 2064:
        case 3079:
        case 4103:
        case 5127:
            this.tryEnglishMonths = false;
            this.englishMonthsOnly = false;
            break;
        case 9:
        case 1033:
        case 2057:
        case 3081:
        case 4105:
        case 5129:
        case 6153:
        case 7177:
        case 8201:
        case 9225:
        case 10249:
        case 11273:
        case 12297:
        case 13321:
        case 16393:
        case 18441:
            this.tryEnglishMonths = true;
            this.englishMonthsOnly = true;
            break;
        default:
            this.tryEnglishMonths = true;
            this.englishMonthsOnly = false;
            break;
        }
    }

    /// <summary>
    /// Returns the month number kept in the top four bits. Masking off the sign after the shift
    /// lets months 8 to 12, whose tokens are negative, come out right: for December, -939524088
    /// gives 12.
    /// </summary>
    internal static int GetTokenType(int token)
    {
        return (token >> 1 & int.MaxValue) >> 27;
    }

    /// <summary>
    /// Returns the low 26 bits, which hold the count of characters matched; for example, 1207959557
    /// gives 5.
    /// </summary>
    internal static int GetTokenValue(int token)
    {
        return token & 67108863;
    }

    /// <summary>
    /// Bit 27 is set when the whole month name matched, not just a prefix; for example, 1207959557
    /// has it and 1073741827 does not.
    /// </summary>
    internal static bool HasSuffixFlag(int token)
    {
        return (token & 134217728) != 0;
    }

    public void ResetDateSeen()
    {
        this.dateSeen = false;
    }

    public int MatchPositiveSign(char[] chars, int index)
    {
        // Compares a single character with the settings' positive sign. The caller must pass an
        // index inside the array.
        return (chars[index] == this.formatSettings.wgm()) ? 1 : 0;
    }

    public int MatchNegativeSign(char[] chars, int index)
    {
        return (chars[index] == this.formatSettings.wgn()) ? 1 : 0;
    }

    /// <summary>
    /// With endsAtIndex set, index points at the last character of the symbol, so the start is
    /// moved back by its length minus one. Otherwise index is the first character. The result is
    /// the symbol length, or 0.
    /// </summary>
    public int MatchPercentSymbol(char[] chars, int index, bool endsAtIndex)
    {
        if (endsAtIndex)
        {
            // For a two-character symbol ending at index 5, the comparison starts at index 4. A
            // start before 0 means no match.
            index -= this.percentSymbol.Length - 1;
            if (index < 0)
            {
                return 0;
            }
        }
        else if (index + this.percentSymbol.Length > chars.Length)
        {
            return 0;
        }
        for (int i = 0; i < this.percentSymbol.Length; i++)
        {
            if (chars[i + index] != this.percentSymbol[i])
            {
                return 0;
            }
        }
        return this.percentSymbol.Length;
    }

    public int MatchCurrencySymbol(char[] chars, int index, bool euroOnly)
    {
        if (euroOnly)
        {
            return (chars[index] == '€') ? 1 : 0;
        }
        // '$', '€', '￡' and '￥' always match as one character, whatever the culture. Only other
        // characters are compared with the culture's own currency symbol.
        switch (chars[index])
        {
        case '$':
        case '€':
        case '￡':
        case '￥':
            return 1;
        default:
            if (index + this.currencySymbol.Length > chars.Length)
            {
                return 0;
            }
            for (int i = 0; i < this.currencySymbol.Length; i++)
            {
                if (chars[i + index] != this.currencySymbol[i])
                {
                    return 0;
                }
            }
            return this.currencySymbol.Length;
        }
    }

    /// <summary>
    /// Reads spaces, one date separator and then spaces, and returns the total characters used. The
    /// result is 0 when no separator is found or the text runs out in the first run of spaces.
    /// index must be inside the array.
    /// </summary>
    public int Skip(char[] chars, int index)
    {
        int i = index;
        while (chars[i] == ' ')
        {
            i++;
            if (i >= chars.Length)
            {
                return 0;
            }
        }
        char separator = chars[i];
        // '.' is accepted only after Token has read an era year, or when the settings' separator
        // is itself '.'. Before that, a dot is left for other readers, such as a decimal point.
        if (separator == '.')
        {
            if (!this.dateSeen && this.formatSettings.wgp() != '.')
            {
                return 0;
            }
        }
        else if (separator != '-' && separator != '/' && separator != this.formatSettings.wgp())
        {
            return 0;
        }
        i++;
        while (i < chars.Length && chars[i] == ' ')
        {
            i++;
        }
        // For " / 5" read from index 0, one space, the slash and one space are used, so the result
        // is 3.
        return i - index;
    }

    /// <summary>
    /// Works like Skip, but the only accepted middle character is the one returned by the settings'
    /// wgq().
    /// </summary>
    public int Count(char[] chars, int index)
    {
        int i = index;
        while (chars[i] == ' ')
        {
            i++;
            if (i >= chars.Length)
            {
                return 0;
            }
        }
        if (chars[i] != this.formatSettings.wgq())
        {
            return 0;
        }
        i++;
        while (i < chars.Length && chars[i] == ' ')
        {
            i++;
        }
        return i - index;
    }

    /// <summary>
    /// Reads a Japanese era year, either as a Latin initial (M, T, S, H, R) or a two-character
    /// kanji era name, followed by digits. It returns null unless the culture's primary language is
    /// 17 and at least four characters remain from index.
    /// </summary>
    public krm Token(char[] chars, int index)
    {
        // The length check lets the era prefix and the first digit be read without further bounds
        // tests.
        if (!LocaleCodeMapper.MatchesPrimaryLanguage(17, this.formatSettings.wgj().LCID) || index + 3 >= chars.Length)
        {
            return null;
        }
        int num;
        char charToHold = '0';
        // num holds the year just before the era's first year, so era year n becomes the calendar
        // year num + n.
        switch (chars[index])
        {
        case 'M':
            num = 1867;
            break;
        case '明':
            num = 1867;
            charToHold = '治';
            break;
        case 'T':
            num = 1911;
            break;
        case '大':
            num = 1911;
            charToHold = '正';
            break;
        case 'S':
            num = 1925;
            break;
        case '昭':
            num = 1925;
            charToHold = '和';
            break;
        case 'H':
            num = 1988;
            break;
        case '平':
            num = 1988;
            charToHold = '成';
            break;
        case 'R':
            num = 2018;
            break;
        case '令':
            num = 2018;
            charToHold = '和';
            break;
        default:
            return null;
        }
        index++;
        string text;
        // A Latin initial, a full two-character kanji name and a lone first kanji each pick a
        // different format text. Only the full kanji name moves index past the second character.
        if (charToHold == '0')
        {
            text = StringTable.xjd(-301415989);
        }
        else if (chars[index] != charToHold)
        {
            text = StringTable.xjd(-301415998);
        }
        else
        {
            text = StringTable.xjd(-301416136);
            index++;
        }
        charToHold = chars[index];
        if (charToHold < '0' || charToHold > '9')
        {
            return null;
        }
        int num2 = charToHold - '0';
        krm element = new krm();
        element.calj = RecordFlag.EraYear;
        element.calm = index;
        // A leading zero digit adds extra text to the format so that the zero-padded form is kept.
        if (num2 == 0)
        {
            text += StringTable.xjd(-301416139);
        }
        index++;
        if (index < chars.Length)
        {
            // num is turned into the largest era year allowed, so that the calendar year stays at
            // or below 9999. For Heisei that is 9999 - 1988 = 8011, and any run of digits going
            // above it returns null. num is restored after the loop.
            num = 9999 - num;
            do
            {
                charToHold = chars[index];
                if (charToHold < '0' || charToHold > '9')
                {
                    break;
                }
                num2 *= 10;
                num2 += charToHold - '0';
                if (num2 > num)
                {
                    return null;
                }
                index++;
            }
            while (index != chars.Length);
            num = 9999 - num;
        }
        // For "H31/" the digits give 31 and 31 + 1988 = 2019. calm is 1, the first digit; caln is
        // 3, after the digits; and calo is 4, past the slash.
        element.calk = num2 + num;
        element.caln = index;
        // Records that a date has started, so later Skip calls accept '.'.
        this.dateSeen = true;
        if (index < chars.Length)
        {
            // A following '-', '.', '/' or '年' is used up and added to the format text between two
            // copies of the same fixed string. Any other character stays for the caller.
            switch (chars[index])
            {
            case '-':
            case '.':
            case '/':
            case '年':
                element.call = text + StringTable.xjd(-301352431) + chars[index].ToString() + StringTable.xjd(-301352431);
                element.calo = index + 1;
                return element;
            }
        }
        element.call = text;
        element.calo = index;
        return element;
    }

    /// <summary>
    /// Maps a single date or time unit character to its RecordFlag and sets calo one past it. Any
    /// other character gives null. index must be inside the array.
    /// </summary>
    public krm MatchCjkDateUnit(char[] chars, int index, int limit)
    {
        switch (chars[index])
        {
        case '年':
            return new krm
            {
                calj = RecordFlag.Year,
                calo = index + 1
            };
        case '月':
            return new krm
            {
                calj = RecordFlag.Month,
                calo = index + 1
            };
        case '日':
            return new krm
            {
                calj = RecordFlag.Day,
                calo = index + 1
            };
        case '时':
            return new krm
            {
                calj = RecordFlag.Hour,
                calo = index + 1
            };
        case '分':
            return new krm
            {
                calj = RecordFlag.Minute,
                calo = index + 1
            };
        case '秒':
            return new krm
            {
                calj = RecordFlag.Second,
                calo = index + 1
            };
        default:
            return null;
        }
    }

    /// <summary>
    /// Matches either the AmMarkers text or a standalone "a"/"am" in any case, and adds a paired
    /// AM/PM designator pattern to the builder. The return value is the number of characters used,
    /// or 0, in which case the builder is left untouched.
    /// </summary>
    public int MatchAmDesignator(char[] chars, int index, StringBuilder builder)
    {
        if (this.MatchesAt(chars, index, WorkbookConstants.AmMarkers))
        {
            builder.Append(WorkbookConstants.AmMarkers);
            builder.Append('/');
            builder.Append(WorkbookConstants.PmMarkers);
            return WorkbookConstants.AmMarkers.Length;
        }
        // OR-ing with a space turns an ASCII capital into lower case, so 'A' and 'a' both compare
        // equal to 97.
        if ((chars[index] | ' ') == 97)
        {
            index++;
            if (index == chars.Length)
            {
                // A single letter at the end of the text or before a space gives a one-letter
                // pair, such as "a/p" or "A/P", with the case of the input kept.
                builder.Append(chars[index - 1]);
                builder.Append('/');
                builder.Append((chars[index - 1] == 'A') ? 'P' : 'p');
                return 1;
            }
            char next = chars[index];
            if (next == ' ')
            {
                builder.Append(chars[index - 1]);
                builder.Append('/');
                builder.Append((chars[index - 1] == 'A') ? 'P' : 'p');
                return 1;
            }
            if (next != 'M' && next != 'm')
            {
                return 0;
            }
            index++;
            // "am" must be followed by the end of the text or a space; "amx" is rejected.
            if (index != chars.Length && chars[index] != ' ')
            {
                return 0;
            }
            // The pair keeps the case of each letter: "Am" writes "Am/Pm" and "aM" writes "aM/pM".
            builder.Append(chars, index - 2, 2);
            builder.Append('/');
            builder.Append((chars[index - 2] == 'A') ? 'P' : 'p');
            builder.Append(chars[index - 1]);
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// Mirrors MatchAmDesignator for the afternoon marker and writes the same AM-first pair, taking
    /// case from the input. For example, "pM" writes "aM/pM" and returns 2.
    /// </summary>
    public int MatchPmDesignator(char[] chars, int index, StringBuilder builder)
    {
        if (this.MatchesAt(chars, index, WorkbookConstants.PmMarkers))
        {
            builder.Append(WorkbookConstants.AmMarkers);
            builder.Append('/');
            builder.Append(WorkbookConstants.PmMarkers);
            return WorkbookConstants.PmMarkers.Length;
        }
        if ((chars[index] | ' ') == 112)
        {
            index++;
            if (index == chars.Length)
            {
                builder.Append((chars[index - 1] == 'P') ? 'A' : 'a');
                builder.Append('/');
                builder.Append(chars[index - 1]);
                return 1;
            }
            char next = chars[index];
            if (next == ' ')
            {
                builder.Append((chars[index - 1] == 'P') ? 'A' : 'a');
                builder.Append('/');
                builder.Append(chars[index - 1]);
                return 1;
            }
            if (next != 'M' && next != 'm')
            {
                return 0;
            }
            index++;
            if (index != chars.Length && chars[index] != ' ')
            {
                return 0;
            }
            builder.Append((chars[index - 2] == 'P') ? 'A' : 'a');
            builder.Append(chars[index - 1]);
            builder.Append('/');
            builder.Append(chars, index - 2, 2);
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// Returns false for a null pattern or one that would run past the end. Otherwise it makes an
    /// exact, case-sensitive comparison.
    /// </summary>
    private bool MatchesAt(char[] chars, int index, char[] pattern)
    {
        if (pattern == null)
        {
            return false;
        }
        if (index + pattern.Length > chars.Length)
        {
            return false;
        }
        for (int i = 0; i < pattern.Length; i++)
        {
            if (chars[index + i] != pattern[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Matches a month name at index and returns a packed token, or 0 if nothing matches. At least
    /// three characters must remain, which also makes the unchecked reads of index+1 and index+2 in
    /// MatchEnglishMonth safe.
    /// </summary>
    public int Consume(char[] chars, int index)
    {
        if (index + 3 > chars.Length)
        {
            return 0;
        }
        if (this.tryEnglishMonths)
        {
            int num = this.MatchEnglishMonth(chars, index);
            if (num != 0)
            {
                return num;
            }
        }
        if (this.englishMonthsOnly)
        {
            return 0;
        }
        if (this.monthNames == null)
        {
            this.monthNames = new ife[12];
            this.monthAbbreviations = new ife[12];
            System.Globalization.CultureInfo cultureInfo = this.formatSettings.wgj();
            // The tenth day of the month is used, and AddMonths then steps through the year,
            // giving each month's names in the culture's calendar.
            System.DateTime d = new System.DateTime(2000, 1, 10);
            for (int i = 0; i < 12; i++)
            {
                string text = d.ToString(StringTable.xjd(-301416208), cultureInfo);
                this.monthNames[i] = bqe.abgt(text, true);
                string text2 = d.ToString(StringTable.xjd(-301416211), cultureInfo);
                // A short form is stored only when it is not a plain three-character prefix of the
                // full name.
                if (text2.Length != 3 || !text.StartsWith(text2))
                {
                    this.monthAbbreviations[i] = bqe.abgt(text2, true);
                }
                d = d.AddMonths(1);
            }
        }
        // Months are tried in order and the first that qualifies wins. A match as long as the
        // parameterless abgv() value of the full name is a whole-name match and gets bit 27.
        for (int i = 0; i < 12; i++)
        {
            int num2 = this.monthNames[i].abgv(chars, index);
            int num3 = this.monthNames[i].abgv();
            if (num2 == num3)
            {
                return i + 1 << 28 | num2 | 134217728;
            }
            if (this.monthAbbreviations[i] != null)
            {
                num3 = this.monthAbbreviations[i].abgv();
                // A partial full-name match at least as long as the stored short form is accepted.
                // Otherwise the short form is tried alone and must match completely.
                if (num2 >= num3)
                {
                    return i + 1 << 28 | num2;
                }
                num2 = this.monthAbbreviations[i].abgv(chars, index);
                if (num2 == num3)
                {
                    return i + 1 << 28 | num2;
                }
            }
            else if (num2 >= 3)
            {
                return i + 1 << 28 | num2;
            }
        }
        return 0;
    }

    /// <summary>
    /// Matches English month names in any case, character by character. Each step returns the
    /// longest prefix read so far, so "Sept" gives a length of 4 for month 9. Bit 27 is set only
    /// when the last letter of the name is reached.
    /// </summary>
    private int MatchEnglishMonth(char[] chars, int index)
    {
        char c2 = chars[index];
        switch (c2)
        {
        case 'A':
        case 'a':
        {
            char c3 = chars[index + 1];
            switch (c3)
            {
            case 'P':
            case 'p':
                // "apr" gives 1073741827 (month 4, length 3) and "april" gives 1207959557 (month
                // 4, length 5, whole-name bit).
                return (index + 2 < chars.Length && (chars[index + 2] | ' ') == 114) ? ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 105) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 108) ? 1207959557 : 1073741828) : 1073741827) : 0;
            case 'U':
            case 'u':
                return (index + 2 < chars.Length && (chars[index + 2] | ' ') == 103) ? ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 117) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 115) ? ((index + 5 < chars.Length && (chars[index + 5] | ' ') == 116) ? (-2013265914) : (-2147483643)) : (-2147483644)) : (-2147483645)) : 0;
            default:
                return 0;
            }
        }
        case 'D':
        case 'd':
            return ((chars[index + 1] | ' ') == 101 && (chars[index + 2] | ' ') == 99) ? ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 101) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 109) ? ((index + 5 < chars.Length && (chars[index + 5] | ' ') == 98) ? ((index + 6 < chars.Length && (chars[index + 6] | ' ') == 101) ? ((index + 7 < chars.Length && (chars[index + 7] | ' ') == 114) ? (-939524088) : (-1073741817)) : (-1073741818)) : (-1073741819)) : (-1073741820)) : (-1073741821)) : 0;
        case 'F':
        case 'f':
            return ((chars[index + 1] | ' ') == 101 && (chars[index + 2] | ' ') == 98) ? ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 114) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 117) ? ((index + 5 < chars.Length && (chars[index + 5] | ' ') == 97) ? ((index + 6 < chars.Length && (chars[index + 6] | ' ') == 114) ? ((index + 7 < chars.Length && (chars[index + 7] | ' ') == 121) ? 671088648 : 536870919) : 536870918) : 536870917) : 536870916) : 536870915) : 0;
        case 'J':
        case 'j':
        {
            char c3 = chars[index + 1];
            switch (c3)
            {
            case 'A':
            case 'a':
                return ((chars[index + 2] | ' ') == 110) ? ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 117) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 97) ? ((index + 5 < chars.Length && (chars[index + 5] | ' ') == 114) ? ((index + 6 < chars.Length && (chars[index + 6] | ' ') == 121) ? 402653191 : 268435462) : 268435461) : 268435460) : 268435459) : 0;
            case 'U':
            case 'u':
            {
                char c4 = chars[index + 2];
                switch (c4)
                {
                case 'L':
                case 'l':
                {
                    int num = 1879048192;
                    // The fourth character decides between length 4 with the whole-name bit
                    // ("july") and a three-letter prefix ("jul").
                    return ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 121) ? (num | 134217732) : (num | 3));
                }
                case 'N':
                case 'n':
                {
                    int num = 1610612736;
                    return ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 101) ? (num | 134217732) : (num | 3));
                }
                default:
                    return 0;
                }
            }
            default:
                return 0;
            }
        }
        case 'M':
        case 'm':
        {
            char c3 = chars[index + 1];
            switch (c3)
            {
            case 'A':
            case 'a':
            {
                char c4 = chars[index + 2];
                switch (c4)
                {
                case 'R':
                case 'r':
                    return ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 99) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 104) ? 939524101 : 805306372) : 805306371);
                case 'Y':
                case 'y':
                    // "may" returns month 5 with length 3 and does not look at any further
                    // characters.
                    return 1342177283;
                default:
                    return 0;
                }
            }
            default:
                return 0;
            }
        }
        case 'N':
        case 'n':
            return ((chars[index + 1] | ' ') == 111 && (chars[index + 2] | ' ') == 118) ? ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 101) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 109) ? ((index + 5 < chars.Length && (chars[index + 5] | ' ') == 98) ? ((index + 6 < chars.Length && (chars[index + 6] | ' ') == 101) ? ((index + 7 < chars.Length && (chars[index + 7] | ' ') == 114) ? (-1207959544) : (-1342177273)) : (-1342177274)) : (-1342177275)) : (-1342177276)) : (-1342177277)) : 0;
        case 'O':
        case 'o':
            return ((chars[index + 1] | ' ') == 99 && (chars[index + 2] | ' ') == 116) ? ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 111) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 98) ? ((index + 5 < chars.Length && (chars[index + 5] | ' ') == 101) ? ((index + 6 < chars.Length && (chars[index + 6] | ' ') == 114) ? (-1476395001) : (-1610612730)) : (-1610612731)) : (-1610612732)) : (-1610612733)) : 0;
        case 'S':
        case 's':
            // September allows prefixes from three up to nine characters, so "sep", "sept" and
            // "september" all map to month 9, and only the full nine letters carry bit 27.
            return ((chars[index + 1] | ' ') == 101 && (chars[index + 2] | ' ') == 112) ? ((index + 3 < chars.Length && (chars[index + 3] | ' ') == 116) ? ((index + 4 < chars.Length && (chars[index + 4] | ' ') == 101) ? ((index + 5 < chars.Length && (chars[index + 5] | ' ') == 109) ? ((index + 6 < chars.Length && (chars[index + 6] | ' ') == 98) ? ((index + 7 < chars.Length && (chars[index + 7] | ' ') == 101) ? ((index + 8 < chars.Length && (chars[index + 8] | ' ') == 114) ? (-1744830455) : (-1879048184)) : (-1879048185)) : (-1879048186)) : (-1879048187)) : (-1879048188)) : (-1879048189)) : 0;
        }
        return 0;
    }
}
