/*
 * Derives number and date/time text rules from a CultureInfo. It stores the first characters of
 * the decimal and group separators. Scanning ShortDatePattern and ShortTimePattern one character
 * at a time yields component tokens for year through second, the date component order, date and
 * time separators, and rewritten short date and time patterns. The main constructor parses once
 * into read-only fields. The copying constructor reuses those results and swaps only the
 * separators, recomputing whether each one counts as overridden. Getters return the stored values.
 */
using System.Text;
using System.Globalization;

using Aspose.Cells;

internal sealed class FormatSettings
{
    private readonly CultureInfo culture;
    private readonly char decimalSeparator;
    private readonly char groupSeparator;
    /// <summary>
    /// True when decimalSeparator is meant to differ from the culture's own character; the copying
    /// constructor recomputes it as separators change.
    /// </summary>
    private readonly bool decimalSeparatorOverridden;
    private readonly bool groupSeparatorOverridden;
    /// <summary>
    /// Relative order of day, month and year in the short date pattern. It is set while scanning,
    /// each time a y, M or d run begins.
    /// </summary>
    private readonly DataKind dateOrder;
    /// <summary>
    /// The date pattern's original separator character. When it was found in the pattern,
    /// shortDatePattern carries '/' in its place.
    /// </summary>
    private readonly char dateSeparator;
    /// <summary>
    /// The time pattern's separator character. Unlike the date separator, it is never replaced in
    /// shortTimePattern.
    /// </summary>
    private readonly char timeSeparator;
    private readonly string yearFormat;
    private readonly string monthFormat;
    private readonly string dayFormat;
    private readonly string hourFormat;
    private readonly string minuteFormat;
    private readonly string secondFormat;
    /// <summary>
    /// Short date pattern with single-quoted literals turned into double-quoted ones and matching
    /// date separators replaced by '/'.
    /// </summary>
    private readonly string shortDatePattern;
    private readonly string shortTimePattern;
    /// <summary>
    /// True only when the decimal separator is '.', the group separator is ',' and the date
    /// separator is '/', all at once.
    /// </summary>
    private readonly bool usesStandardSeparators;
    /// <summary>
    /// Set when the short time pattern contains a 't' outside any literal.
    /// </summary>
    private readonly bool uses12HourClock;

    // Clone constructor
    internal FormatSettings(FormatSettings source, char decimalSep, char groupSep)
    {
        // All parsed date and time results are shared with source, so nothing is reparsed; only
        // the separators and their override flags change.
        this.culture = source.culture;
        this.dateOrder = source.dateOrder;
        this.dateSeparator = source.dateSeparator;
        this.timeSeparator = source.timeSeparator;
        this.yearFormat = source.yearFormat;
        this.monthFormat = source.monthFormat;
        this.dayFormat = source.dayFormat;
        this.hourFormat = source.hourFormat;
        this.minuteFormat = source.minuteFormat;
        this.secondFormat = source.secondFormat;
        this.shortDatePattern = source.shortDatePattern;
        this.shortTimePattern = source.shortTimePattern;
        this.uses12HourClock = source.uses12HourClock;
        // A source that was overridden stays overridden if the character is unchanged; otherwise
        // the new character counts as overridden only if it differs from the culture's default. A
        // source that was not overridden becomes overridden whenever the character changes.
        // Example: with culture decimal ',', source overridden to '.', and new ',', the result is
        // false because ',' is the culture's own.
        if (source.decimalSeparatorOverridden)
        {
            if (decimalSep == source.decimalSeparator)
            {
                this.decimalSeparatorOverridden = true;
            }
            else
            {
                this.decimalSeparatorOverridden = decimalSep != GetDecimalSeparatorChar(this.culture);
            }
        }
        else
        {
            this.decimalSeparatorOverridden = (decimalSep != source.decimalSeparator);
        }
        if (source.groupSeparatorOverridden)
        {
            if (groupSep == source.groupSeparator)
            {
                this.groupSeparatorOverridden = true;
            }
            else
            {
                this.groupSeparatorOverridden = groupSep != GetGroupSeparatorChar(this.culture);
            }
        }
        else
        {
            this.groupSeparatorOverridden = (groupSep != source.groupSeparator);
        }
        this.decimalSeparator = decimalSep;
        this.groupSeparator = groupSep;
        // Recomputed rather than copied, because either separator may have changed.
        this.usesStandardSeparators = (this.decimalSeparator == '.' && this.groupSeparator == ',' && this.dateSeparator == '/');
    }

    /// <summary>
    /// Takes the culture's own separators, so neither counts as overridden.
    /// </summary>
    internal FormatSettings(CultureInfo culture) : this(culture, GetDecimalSeparatorChar(culture), GetGroupSeparatorChar(culture), false, false) { }

    internal FormatSettings(CultureInfo culture, char decimalSep, char groupSep,
        bool decimalOverridden, bool groupOverridden)
    {
        // The override flags are taken as given; the caller decides whether decimalSep and
        // groupSep differ from the culture.
        this.culture = culture;
        this.decimalSeparatorOverridden = decimalOverridden;
        this.groupSeparatorOverridden = groupOverridden;
        this.decimalSeparator = decimalSep;
        this.groupSeparator = groupSep;
        char[] chars;

        #region Parse short date string

        string pattern = culture.DateTimeFormat.ShortDatePattern;
        StringBuilder sb = null;

        chars = pattern.ToCharArray();
        // kind is the letter of the open run, starting as 'X' before any run; length is its size,
        // and 0 means no run is open.
        char kind = 'X';
        int length = 0;
        // separatorPos is 0 before any separator, and a positive position after the first one. It
        // becomes -1 once two separators differ. After a second separator matches the first at
        // position p, it is encoded as -p-1. Position 0 never clashes with the 'none' value,
        // because a separator is only handled after at least one letter.
        int separatorPos = 0;
        bool inDoubleQuote = false;
        bool inSingleQuote = false;
        // Once above zero, literalEnd is the index in chars up to which text has already been
        // copied into sb; later text is appended from there.
        int literalEnd = 0;
        int i = 0;
        bool changed = false;

        // Starts as MonthDayYear and is updated each time a y, M or d run begins, based on which
        // components were already closed.
        DataKind order = DataKind.MonthDayYear;
        string year = null;
        string month = null;
        string day = null;
        for (i = 0; i < chars.Length; i++)
        {
            char c = chars[i];
            // Single quotes are rewritten as double quotes in chars, so the result uses only
            // double-quoted literals. A single quote inside a double-quoted literal is left as it
            // is.
            if (c == '\'')
            {
                if (inDoubleQuote) continue;
                chars[i] = '"';
                changed = true;
                if (inSingleQuote)
                {
                    inSingleQuote = false;
                    continue;
                }
                inSingleQuote = true;
            }
            else if (c == '"')
            {
                // A double quote inside a single-quoted literal would end the converted literal
                // early, so from this point the pattern is rebuilt in sb. The first time,
                // everything before it is copied and a StringTable string is appended; later times
                // append the text since literalEnd first. If the preceding character is itself a
                // double quote, the last sb character becomes a backslash and a '"' is appended.
                if (inSingleQuote)
                {
                    if (literalEnd > 0)
                    {
                        if (i > literalEnd)
                        {
                            sb.Append(chars, literalEnd, i - literalEnd);
                            if (chars[i - 1] != '"')
                                sb.Append(StringTable.xjd(-301457241));
                            else
                            {
                                sb[sb.Length - 1] = '\\';
                                sb.Append('"');
                            }
                        }
                        else
                            sb.Append(StringTable.xjd(-301457241));
                    }
                    else
                    {
                        // Three extra characters are reserved because the substituted text can
                        // make sb longer than the source pattern.
                        sb = new StringBuilder(chars.Length + 3);
                        sb.Append(chars, 0, i);
                        sb.Append(StringTable.xjd(-301457241));
                    }
                    literalEnd = i + 1;
                }
                else
                {
                    if (inDoubleQuote)
                    {
                        inDoubleQuote = false;
                        continue;
                    }
                    inDoubleQuote = true;
                }
            }
            else if (c == 'y')
            {
                // A y outside any literal either extends the open y run or closes the previous M
                // or d run. The closed run is recorded only if that component has no value yet, so
                // a later run of the same component is ignored.
                if (inDoubleQuote || inSingleQuote) continue;
                if (length > 0)
                {
                    if (kind == 'y')
                    {
                        length++;
                        continue;
                    }
                    if (kind == 'M')
                    {
                        if (month == null)
                        {
                            // Month runs longer than five letters are cut to four, and the token
                            // is the run text itself. So MMMMMM becomes MMMM, while MMM stays MMM.
                            if (length > 5)
                            {
                                length = 4;
                            }
                            month = new string(chars, i - length, length);
                        }
                    }
                    else if (kind == 'd' && day == null)
                    {
                        // A single d selects one StringTable token for the day; two or more select
                        // another.
                        day = (length == 1) ? StringTable.xjd(-301457252) : StringTable.xjd(-301416365);
                    }
                }

                length = 1;
                kind = 'y';

                // A year run starting after a month but before any day gives MonthYearDay;
                // starting after only a day, it gives DayYearMonth.
                if (month != null)
                {
                    if (day == null) order = DataKind.MonthYearDay;
                }
                else if (day != null)
                {
                    order = DataKind.DayYearMonth;
                }
                continue;
            }
            else if (c == 'M')
            {
                if (inDoubleQuote || inSingleQuote) continue;
                if (length > 0)
                {
                    if (kind == 'M')
                    {
                        length++;
                        continue;
                    }
                    if (kind == 'y')
                    {
                        if (year == null)
                        {
                            // Year runs shorter than three letters select one StringTable token;
                            // longer runs select another.
                            year = (length < 3) ? StringTable.xjd(-301416335) : StringTable.xjd(-301416444);
                        }
                    }
                    else if (kind == 'd' && day == null)
                    {
                        day = (length == 1) ? StringTable.xjd(-301457252) : StringTable.xjd(-301416365);
                    }
                }

                length = 1;
                kind = 'M';

                // Example dd/MM/yyyy: the M run starts with day set and year unset, so the order
                // becomes DayMonthYear. The later y run sees month and day both set and leaves the
                // order alone.
                if (year != null)
                {
                    if (day == null) order = DataKind.YearMonthDay;
                }
                else if (day != null)
                {
                    order = DataKind.DayMonthYear;
                }
                continue;
            }
            else if (c == 'd')
            {
                if (inDoubleQuote || inSingleQuote) continue;
                if (length > 0)
                {
                    if (kind == 'd')
                    {
                        length++;
                        continue;
                    }
                    if (kind == 'M')
                    {
                        if (month == null)
                        {
                            if (length > 5)
                            {
                                length = 4;
                            }
                            month = new string(chars, i - length, length);
                        }
                    }
                    else if (kind == 'y' && year == null)
                    {
                        year = (length < 3) ? StringTable.xjd(-301416335) : StringTable.xjd(-301416444);
                    }
                }

                length = 1;
                kind = 'd';

                // Example yyyy-dd-MM: the d run starts with only year set, so the order becomes
                // YearDayMonth.
                if (month != null)
                {
                    if (year == null) order = DataKind.MonthDayYear;
                }
                else if (year != null)
                {
                    order = DataKind.YearDayMonth;
                }
                continue;
            }
            else if (inDoubleQuote || inSingleQuote)
            {
                continue;
            }

            // Any other character outside a literal closes the open run. If that run completes
            // year, month and day together, the loop stops, and the remaining characters are
            // carried over without further processing.
            if (length > 0)
            {
                bool complete = false;
                if (kind == 'y')
                {
                    if (year == null)
                    {
                        year = (length < 3) ? StringTable.xjd(-301416335) : StringTable.xjd(-301416444);
                        complete = month != null && day != null;
                    }
                }
                else if (kind == 'M')
                {
                    if (month == null)
                    {
                        if (length > 5)
                        {
                            length = 4;
                        }
                        month = new string(chars, i - length, length);
                        complete = year != null && day != null;
                    }
                }
                else if (kind == 'd' && day == null)
                {
                    day = (length == 1) ? StringTable.xjd(-301457252) : StringTable.xjd(-301416365);
                    complete = year != null && month != null;
                }
                if (complete) break;

                // Append this group and add a separator
                if (!inSingleQuote && !inDoubleQuote && separatorPos != -1)
                {
                    // In sb mode, positions refer to sb. Each separator is appended after the text
                    // since literalEnd. Later separators equal to the first are written as '/',
                    // and the first is fixed up after the loop.
                    if (literalEnd > 0)
                    {
                        if (i > literalEnd)
                        {
                            sb.Append(chars, literalEnd, i - literalEnd);
                        }
                        literalEnd = i + 1;
                        if (separatorPos == 0)
                        {
                            separatorPos = sb.Length;
                            sb.Append(chars[i]);
                        }
                        else if (separatorPos > 0)
                        {
                            // The second separator is compared with the first one recorded in sb.
                            // A mismatch sets -1, which switches off all further separator
                            // tracking.
                            if (sb[separatorPos] != chars[i])
                            {
                                separatorPos = -1;
                                sb.Append(chars[i]);
                            }
                            else
                            {
                                sb.Append('/');
                                separatorPos = -separatorPos - 1;
                            }
                        }
                        else
                        {
                            if (sb[-separatorPos - 1] == chars[i])
                                sb.Append('/');
                            else
                                sb.Append(chars[i]);
                        }
                    }
                    else
                    {
                        // Without sb, positions refer to chars and matching separators are
                        // rewritten in place. Example dd.MM.yyyy: the first '.' is recorded at 2,
                        // and the second matches, becomes '/' and turns separatorPos into -3; the
                        // expression -(-3)-1 recovers 2.
                        if (separatorPos == 0)
                            separatorPos = i;
                        else if (separatorPos > 0)
                        {
                            if (chars[separatorPos] != chars[i])
                                separatorPos = -1;
                            else
                            {
                                if (chars[separatorPos] != '/')
                                {
                                    chars[i] = '/';
                                    changed = true;
                                }
                                separatorPos = -separatorPos - 1;
                            }
                        }
                        else if (chars[-separatorPos - 1] == chars[i] && chars[i] != '/')
                        {
                            chars[i] = '/';
                            changed = true;
                        }
                    }
                }
                // Resetting length means the next date letter opens a new run instead of extending
                // this one.
                length = 0;
            }
        }

        // A run still open at the end is closed here. If the loop stopped early, i points at the
        // stopping character, so the run text is taken from just before it.
        if (length > 0)
        {
            if (kind == 'M')
            {
                if (length > 5)
                {
                    length = 4;
                }
                month = new string(chars, i - length, length);
            }
            else if (kind == 'd')
                day = (length == 1) ? StringTable.xjd(-301457252) : StringTable.xjd(-301416365);
            else if (kind == 'y')
            {
                year = (length < 3) ? StringTable.xjd(-301416335) : StringTable.xjd(-301416444);
            }
        }

        // Missing components get defaults. With no month, DayYearMonth becomes MonthDayYear; with
        // no day, MonthYearDay becomes DayMonthYear. The day default is the token a single d
        // produces, and the year default is the one a run of three or more produces.
        if (month == null)
        {
            month = StringTable.xjd(-301457260);
            if (order == DataKind.DayYearMonth)
                order = DataKind.MonthDayYear;
        }
        if (day == null)
        {
            day = StringTable.xjd(-301457252);
            if (order == DataKind.MonthYearDay)
                order = DataKind.DayMonthYear;
        }

        if (year == null)
        {
            year = StringTable.xjd(-301416444);
        }

        this.dateOrder = order;
        this.yearFormat = year;
        this.monthFormat = month;
        this.dayFormat = day;

        // With sb, the remaining tail is appended first. A single separator, or a matched pair
        // encoded below -1, is stored as dateSeparator and replaced by '/' in the pattern. With no
        // separator or mismatched ones, the first character of the culture's DateSeparator, or
        // '/', is used and the pattern keeps its separators.
        if (literalEnd > 0)
        {
            if (chars.Length > literalEnd)
                sb.Append(chars, literalEnd, chars.Length - literalEnd);

            if (separatorPos > 0)
            {
                this.dateSeparator = sb[separatorPos];
                if (this.dateSeparator != '/')
                    sb[separatorPos] = '/';
            }
            else if (separatorPos < -1)
            {
                this.dateSeparator = sb[-separatorPos - 1];
                if (this.dateSeparator != '/')
                    sb[-separatorPos - 1] = '/';
            }
            else
            {
                this.dateSeparator = FirstCharOr(culture.DateTimeFormat.DateSeparator, '/');
            }
            this.shortDatePattern = sb.ToString();
        }
        else
        {
            if (separatorPos > 0)
            {
                this.dateSeparator = chars[separatorPos];
                if (this.dateSeparator != '/')
                {
                    chars[separatorPos] = '/';
                    changed = true;
                }
            }
            else if (separatorPos < -1)
            {
                this.dateSeparator = chars[-separatorPos - 1];
                if (this.dateSeparator != '/')
                {
                    chars[-separatorPos - 1] = '/';
                    changed = true;
                }
            }
            else
            {
                this.dateSeparator = FirstCharOr(culture.DateTimeFormat.DateSeparator, '/');
            }
            // The original pattern string is reused when nothing in chars was rewritten.
            this.shortDatePattern = changed ? new string(chars) : pattern;
        }

        // Computed here because dateSeparator is known only after the date pass.
        this.usesStandardSeparators = (this.decimalSeparator == '.' && this.groupSeparator == ',' && this.dateSeparator == '/');

        #endregion

        string hour = null, minute = null, second = null;

        #region Parse short time string
        // The time pass resets and reuses the same state and the same quote handling. Separators
        // are located but never rewritten, and there is no early stop once all parts are found.
        pattern = culture.DateTimeFormat.ShortTimePattern;

        chars = pattern.ToCharArray();
        kind = 'X';
        length = 0;
        separatorPos = 0;
        inDoubleQuote = false;
        inSingleQuote = false;
        literalEnd = 0;
        changed = false;
        sb = null;

        bool hasAmPm = false;

        for (i = 0; i < chars.Length; i++)
        {
            char c = chars[i];
            if (c == '\'')
            {
                if (inDoubleQuote) continue;
                chars[i] = '"';
                changed = true;
                if (inSingleQuote)
                {
                    inSingleQuote = false;
                    continue;
                }
                inSingleQuote = true;
            }
            else if (c == '"')
            {
                if (inSingleQuote)
                {
                    if (literalEnd > 0)
                    {
                        if (i > literalEnd)
                        {
                            sb.Append(chars, literalEnd, i - literalEnd);
                            if (chars[i - 1] != '"')
                                sb.Append(StringTable.xjd(-301457241));
                            else
                            {
                                sb[sb.Length - 1] = '\\';
                                sb.Append('"');
                            }
                        }
                        else
                            sb.Append(StringTable.xjd(-301457241));
                    }
                    else
                    {
                        sb = new StringBuilder(chars.Length + 3);
                        sb.Append(chars, 0, i);
                        sb.Append(StringTable.xjd(-301457241));
                    }
                    literalEnd = i + 1;
                }
                else
                {
                    if (inDoubleQuote)
                    {
                        inDoubleQuote = false;
                        continue;
                    }
                    inDoubleQuote = true;
                }
            }
            else if (c == 'H' || c == 'h')
            {
                // H and h share a run, so Hh is one run of length two. kind keeps the letter that
                // started the run, and that letter decides which pair of hour tokens is used when
                // the run closes.
                if (inDoubleQuote || inSingleQuote) continue;
                if (length > 0)
                {
                    if (kind == 'H' || kind == 'h')
                    {
                        length++;
                        continue;
                    }
                    else if (kind == 'm')
                    {
                        if (minute == null)
                            minute = (length == 1) ? StringTable.xjd(-301457268) : StringTable.xjd(-301416426);
                    }
                    else if (kind == 's' && second == null)
                    {
                        second = (length == 1) ? StringTable.xjd(-301457276) : StringTable.xjd(-301416435);
                    }
                }

                length = 1;
                kind = c;

                continue;
            }
            else if (c == 'm')
            {
                if (inDoubleQuote || inSingleQuote) continue;
                if (length > 0)
                {
                    if (kind == 'm')
                    {
                        length++;
                        continue;
                    }
                    else if (kind == 'H')
                    {
                        if (hour == null)
                            hour = (length == 1) ? StringTable.xjd(-301457173) : StringTable.xjd(-301457156);
                    }
                    else if (kind == 'h')
                    {
                        if (hour == null)
                            hour = (length == 1) ? StringTable.xjd(-301377944) : StringTable.xjd(-301416417);
                    }
                    else if (kind == 's' && second == null)
                    {
                        second = (length == 1) ? StringTable.xjd(-301457276) : StringTable.xjd(-301416435);
                    }
                }

                length = 1;
                kind = 'm';

                continue;
            }
            else if (c == 's')
            {
                if (inDoubleQuote || inSingleQuote) continue;
                if (length > 0)
                {
                    if (kind == 's')
                    {
                        length++;
                        continue;
                    }
                    else if (kind == 'H')
                    {
                        if (hour == null)
                            hour = (length == 1) ? StringTable.xjd(-301457173) : StringTable.xjd(-301457156);
                    }
                    else if (kind == 'h')
                    {
                        if (hour == null)
                            hour = (length == 1) ? StringTable.xjd(-301377944) : StringTable.xjd(-301416417);
                    }
                    else if (kind == 'm' && minute == null)
                    {
                        minute = (length == 1) ? StringTable.xjd(-301457268) : StringTable.xjd(-301416426);
                    }
                }

                length = 1;
                kind = 's';

                continue;
            }
            else if (c == 't')
            {
                // An unquoted t sets hasAmPm, then falls through to close the open run, but it is
                // excluded from separator tracking below.
                if (inDoubleQuote || inSingleQuote) continue;
                hasAmPm = true;
            }
            else if (inDoubleQuote || inSingleQuote)
            {
                continue;
            }

            if (length > 0)
            {
                if (kind == 'H')
                {
                    if (hour == null)
                        hour = (length == 1) ? StringTable.xjd(-301457173) : StringTable.xjd(-301457156);
                }
                else if (kind == 'h')
                {
                    if (hour == null)
                        hour = (length == 1) ? StringTable.xjd(-301377944) : StringTable.xjd(-301416417);
                }
                else if (kind == 'm')
                {
                    if (minute == null)
                        minute = (length == 1) ? StringTable.xjd(-301457268) : StringTable.xjd(-301416426);
                }
                else if (kind == 's' && second == null)
                {
                    second = (length == 1) ? StringTable.xjd(-301457276) : StringTable.xjd(-301416435);
                }

                // Unlike the date pass, every separator is appended or left exactly as written, so
                // separatorPos only locates the character that becomes timeSeparator.
                if (!inSingleQuote && !inDoubleQuote && separatorPos != -1 && chars[i] != 't')
                {
                    if (literalEnd > 0)
                    {
                        if (i > literalEnd)
                        {
                            sb.Append(chars, literalEnd, i - literalEnd);
                        }
                        literalEnd = i + 1;
                        if (separatorPos == 0)
                        {
                            separatorPos = sb.Length;
                            sb.Append(chars[i]);
                        }
                        else if (separatorPos > 0)
                        {
                            if (sb[separatorPos] != chars[i])
                            {
                                separatorPos = -1;
                                sb.Append(chars[i]);
                            }
                            else
                            {
                                sb.Append(chars[i]);
                                separatorPos = -separatorPos - 1;
                            }
                        }
                        else
                        {
                            sb.Append(chars[i]);
                        }
                    }
                    else
                    {
                        if (separatorPos == 0)
                            separatorPos = i;
                        else if (separatorPos > 0)
                        {
                            if (chars[separatorPos] != chars[i])
                                separatorPos = -1;
                            else
                            {
                                separatorPos = -separatorPos - 1;
                            }
                        }
                    }
                }
                length = 0;
            }
        }

        if (length > 0)
        {
            if (kind == 'H')
            {
                if (hour == null)
                    hour = (length == 1) ? StringTable.xjd(-301457173) : StringTable.xjd(-301457156);
            }
            else if (kind == 'h')
            {
                if (hour == null)
                    hour = (length == 1) ? StringTable.xjd(-301377944) : StringTable.xjd(-301416417);
            }
            else if (kind == 'm')
            {
                if (minute == null)
                    minute = (length == 1) ? StringTable.xjd(-301457268) : StringTable.xjd(-301416426);
            }
            else if (kind == 's' && second == null)
            {
                second = (length == 1) ? StringTable.xjd(-301457276) : StringTable.xjd(-301416435);
            }
        }

        // Set hour pattern and length if not set
        if (hour == null)
        {
            // With no hour run, the default is the token a single h yields when the pattern has an
            // AM/PM designator, and the one a single H yields otherwise.
            if (hasAmPm)
                hour = StringTable.xjd(-301377944);
            else
                hour = StringTable.xjd(-301457173);
        }
        // Missing minutes and seconds default to the tokens that runs longer than one letter
        // produce.
        if (minute == null)
        {
            minute = StringTable.xjd(-301416426);
        }
        if (second == null)
        {
            second = StringTable.xjd(-301416435);
        }

        // The 12-hour flag follows the 't' designator alone, not whether the hour letters were h
        // or H.
        this.uses12HourClock = hasAmPm;
        this.hourFormat = hour;
        this.minuteFormat = minute;
        this.secondFormat = second;

        // A single separator or a matched pair gives the time separator. None, or mismatched ones,
        // fall back to the first character of the culture's TimeSeparator, or ':'.
        if (literalEnd > 0)
        {
            if (chars.Length > literalEnd)
                sb.Append(chars, literalEnd, chars.Length - literalEnd);

            if (separatorPos > 0)
            {
                this.timeSeparator = sb[separatorPos];
            }
            else if (separatorPos < -1)
            {
                this.timeSeparator = sb[-separatorPos - 1];
            }
            else
            {
                this.timeSeparator = FirstCharOr(culture.DateTimeFormat.TimeSeparator, ':');
            }
            this.shortTimePattern = sb.ToString();
        }
        else
        {
            if (separatorPos > 0)
            {
                this.timeSeparator = chars[separatorPos];
            }
            else if (separatorPos < -1)
            {
                this.timeSeparator = chars[-separatorPos - 1];
            }
            else
            {
                this.timeSeparator = FirstCharOr(culture.DateTimeFormat.TimeSeparator, ':');
            }
            this.shortTimePattern = changed ? new string(chars) : pattern;
        }

        #endregion
    }

    internal static char GetDecimalSeparatorChar(CultureInfo culture)
    {
        // Only the first character of a multi-character separator is kept; a null or empty value
        // gives '.'.
        return FirstCharOr(culture.NumberFormat.NumberDecimalSeparator, '.');
    }

    internal static char GetGroupSeparatorChar(CultureInfo culture)
    {
        // As for the decimal separator, only the first character is kept; a null or empty value
        // gives ','.
        return FirstCharOr(culture.NumberFormat.NumberGroupSeparator, ',');
    }

    private static char FirstCharOr(string text, char fallback)
    {
        if (!string.IsNullOrEmpty(text))
        {
            return text[0];
        }
        return fallback;
    }

    internal CultureInfo GetCulture()
    {
        return this.culture;
    }
    public bool GetDecimalSeparatorOverridden()
    {
        return this.decimalSeparatorOverridden;
    }
    public bool GetGroupSeparatorOverridden()
    {
        return this.groupSeparatorOverridden;
    }
    public char GetDecimalSeparator()
    {
        return this.decimalSeparator;
    }
    public char GetGroupSeparator()
    {
        return this.groupSeparator;
    }
    public DataKind GetDateOrder()
    {
        return this.dateOrder;
    }
    public char GetDateSeparator()
    {
        return this.dateSeparator;
    }
    public char GetTimeSeparator()
    {
        return this.timeSeparator;
    }
    public string GetYearFormat()
    {
        return this.yearFormat;
    }
    public string GetMonthFormat()
    {
        return this.monthFormat;
    }
    public string GetDayFormat()
    {
        return this.dayFormat;
    }
    public string GetShortDatePattern()
    {
        return this.shortDatePattern;
    }
    public string GetHourFormat()
    {
        return this.hourFormat;
    }
    public string GetMinuteFormat()
    {
        return this.minuteFormat;
    }
    public string GetSecondFormat()
    {
        return this.secondFormat;
    }
    public string GetShortTimePattern()
    {
        return this.shortTimePattern;
    }
    public bool GetUsesStandardSeparators()
    {
        return this.usesStandardSeparators;
    }
    public bool GetUses12HourClock()
    {
        return this.uses12HourClock;
    }
}
