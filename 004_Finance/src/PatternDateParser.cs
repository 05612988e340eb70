/*
 * Reads a string as a date, a time, or one of each in either order, and builds alongside the
 * DateTime a pattern string recording how each part was written. GetValue walks the characters
 * once: digit runs become parts (at most three per section), and the ICharScanner is asked at
 * non-digit positions for suffixes, prefixes and designators that tie a part to a role. When a
 * section closes, ResolveDate and ResolveTime assign roles by value ranges, widths and the locale
 * date order, while MatchCultureDate and MatchCultureTime defer to culture parsing when the
 * section contained other separator text. The resolvers call the Append helpers in position order,
 * so each part's letter and the gap after it reach the pattern in input order. The role fields
 * hold part positions while scanning and calendar values after resolution, and every GetValue call
 * resets and reuses all of this shared state, including the result object.
 */
using System;

/// <summary>
/// Each GetValue call either returns null or stores a DateTime and its pattern on the shared
/// result; GetKey reads the format back from that same result.
/// </summary>
internal sealed class PatternDateParser : IValueProvider
{
    /// <summary>
    /// Handed to DateTimeHelper.ParseDateCulture whenever a section contains separator text, and to
    /// the default scanner.
    /// </summary>
    private System.Globalization.CultureInfo culture;
    /// <summary>
    /// Supplies the date order used to break ties between day, month and year, plus the date,
    /// decimal and group separators checked while scanning.
    /// </summary>
    private LocaleFormat localeFormat;
    /// <summary>
    /// The Read and Peek methods are treated as returning the length matched at the given position,
    /// with 0 or less meaning no match; ReadUnknown instead packs a part value and a length into
    /// one int.
    /// </summary>
    private ICharScanner scanner;
    /// <summary>
    /// Provides the scanner and the GetBufferSize amount that GetYear and IsYearValue use for years
    /// written with fewer than three characters.
    /// </summary>
    private LoadOptions2 options;
    /// <summary>
    /// Parts recorded in the current section; the three-slot arrays below cap it, and it is reset
    /// to 0 each time a section closes.
    /// </summary>
    private int partCount = 0;
    /// <summary>
    /// The scanned range of chars, set by GetValue to the whole input; the 20-character text limit
    /// measures from startIndex when no part exists yet.
    /// </summary>
    private int startIndex = 0;
    private int endIndex = 0;
    private int position = 0;
    private char[] chars;
    /// <summary>
    /// One instance is reset and refilled by every GetValue call, so GetResult and GetKey always
    /// see the latest parse.
    /// </summary>
    private CacheEntry2 result = new CacheEntry2();
    /// <summary>
    /// Format text built in input order from part letters, separator gaps, designator text and
    /// fraction digits.
    /// </summary>
    private System.Text.StringBuilder pattern = new System.Text.StringBuilder(50);
    /// <summary>
    /// Filled by the scanner when it matches a designator token and then copied into pattern
    /// unchanged.
    /// </summary>
    private System.Text.StringBuilder designatorText = new System.Text.StringBuilder(10);
    /// <summary>
    /// Value of each part in the current section; partStarts and partEnds hold its [start, end)
    /// offsets in chars, so their difference is the written width, e.g. "07" has width 2 and value
    /// 7.
    /// </summary>
    private readonly int[] partValues = new int[3];
    private readonly int[] partStarts = new int[3];
    private readonly int[] partEnds = new int[3];
    /// <summary>
    /// Role fields: -1 means unplaced; otherwise, during scanning, an index into partValues. The
    /// resolvers overwrite the resolved ones with calendar values, which the final DateTime
    /// construction reads.
    /// </summary>
    private int year = -1;
    private int month = -1;
    private int day = -1;
    private int hour = -1;
    private int minute = -1;
    private int second = -1;
    /// <summary>
    /// Unlike the other role fields this only ever holds a value, the fraction read after a decimal
    /// point in milliseconds.
    /// </summary>
    private int millisecond = -1;
    /// <summary>
    /// Falls back to DefaultTokenMatcher when the options supply no scanner.
    /// </summary>
    internal PatternDateParser(System.Globalization.CultureInfo culture, LocaleFormat format, LoadOptions2 options)
    {
        this.culture = culture;
        localeFormat = format;
        this.options = options;
        scanner = options.GetProvider();
        if (scanner == null)
        {
            scanner = new DefaultTokenMatcher(culture, format);
        }
    }
    internal System.Globalization.CultureInfo GetCulture()
    {
        return this.culture;
    }
    /// <summary>
    /// Returns null unless the text reads as a date section, a time section, or one of each, each
    /// of two or three parts; on success stores the DateTime and the pattern on result and returns
    /// result.GetValue().
    /// </summary>
    public object GetValue(string text)
    {
        // The pattern is emptied and result reset before any early return, so a rejected input
        // never leaves the previous call's pattern in the buffer.
        this.pattern.Length = 0;
        this.result.Reset();
        if (text == null || text == string.Empty)
        {
            return null;
        }
        this.chars = text.ToCharArray();
        // A leading space rejects the input outright.
        if (this.chars[0] == ' ')
        {
            return null;
        }
        // All per-call state is reset because the same instance serves every call.
        this.startIndex = 0;
        this.endIndex = this.chars.Length;
        this.position = 0;
        this.partCount = 0;
        this.year = -1;
        this.month = -1;
        this.day = -1;
        this.hour = -1;
        this.minute = -1;
        this.second = -1;
        this.millisecond = -1;
        this.position = this.startIndex;
        // length is the last scanner match, inTime marks a section being read as a time,
        // sectionStart is where the current section's text begins for culture parsing, number
        // accumulates the current digit run starting at tokenStart, hasText records separator text
        // in the section, dateDone and timeDone each allow one section, kind is the role a suffix
        // assigns, and designator is 0 until a designator is read.
        int length = 0;
        bool inTime = false;
        int sectionStart = 0;
        int number = 0;
        int tokenStart = 0;
        bool hasText = false;
        bool dateDone = false;
        bool timeDone = false;
        byte kind = 0;
        byte designator = 0;
        // Digits accumulate into number; a non-digit ends the run, trying suffixes before
        // recording a part, then spaces may close a section and other characters try prefixes, a
        // designator, a fraction, a comma, ReadUnknown, or count as text.
        while (this.position < this.endIndex)
        {
            char c = this.chars[this.position];
            if (c >= '0' && c <= '9')
            {
                // A digit is refused once both sections are done, when three parts exist, when
                // this part was already claimed as the month by a prefix, or when the run is too
                // long: after the first part, time parts stop at two digits and date parts at
                // four, or at two once the year sits at an earlier part.
                if (dateDone && timeDone || (this.partCount > 2 || (this.partCount > 0 && this.position - tokenStart > ((inTime || this.year > -1 && this.year < this.partCount) ? 1 : 3) || (!dateDone && this.month == this.partCount))))
                {
                    return null;
                }
                // Values stay bounded as digits accumulate: later time parts may not pass 60 and
                // date parts may not pass 9999, so a later time part of 75 returns null at its
                // second digit.
                number = number * 10 + (int)(c - '0');
                if (inTime)
                {
                    if (this.partCount > 0 && number > 60)
                    {
                        return null;
                    }
                }
                else if (number > 9999)
                {
                    return null;
                }
                this.position++;
            }
            else
            {
                // Digits have just ended here, so the scanner first gets a chance to read a suffix
                // that names the number's role.
                if (tokenStart < this.position)
                {
                    // Date suffixes are tried while the date is unfinished; the first scanner
                    // method returning a positive length wins and sets kind 1 for year, 2 for
                    // month or 3 for day.
                    if (!dateDone)
                    {
                        kind = 0;
                        length = this.scanner.ReadComment(this.chars, this.position);
                        if (length > 0)
                        {
                            kind = 1;
                        }
                        else
                        {
                            length = this.scanner.ReadKeyword(this.chars, this.position);
                            if (length > 0)
                            {
                                kind = 2;
                            }
                            else
                            {
                                length = this.scanner.ReadLiteral(this.chars, this.position);
                                if (length > 0)
                                {
                                    kind = 3;
                                }
                                else
                                {
                                    // ReadNumber names no role, so the value decides: above 100 it
                                    // needs at least four digits and becomes the year (150 returns
                                    // null, 1500 is a year), 32 to 100 is a year, 13 to 31 a day
                                    // only if the year is at an earlier part, and 12 or less a
                                    // month only if year and day are both earlier; otherwise kind
                                    // stays 0.
                                    length = this.scanner.ReadNumber(this.chars, this.position);
                                    if (length > 0)
                                    {
                                        if (number > 100)
                                        {
                                            if (this.position - tokenStart < 4)
                                            {
                                                return null;
                                            }
                                            kind = 1;
                                        }
                                        else if (number > 31)
                                        {
                                            kind = 1;
                                        }
                                        else if (number > 12)
                                        {
                                            if (this.year > -1 && this.year < this.partCount)
                                            {
                                                kind = 3;
                                            }
                                        }
                                        else if (this.year > -1 && this.year < this.partCount && this.day > -1 && this.day < this.partCount)
                                        {
                                            kind = 2;
                                        }
                                    }
                                }
                            }
                        }
                        // A date suffix inside a time section ends the time, which must already
                        // have two parts; the number before the suffix then becomes part 0 of the
                        // new date section.
                        if (length > 0)
                        {
                            if (inTime)
                            {
                                if (this.partCount > 1)
                                {
                                    if (hasText)
                                    {
                                        this.MatchCultureTime(sectionStart, tokenStart);
                                    }
                                    else
                                    {
                                        this.ResolveTime(true);
                                    }
                                    if (this.minute < 0)
                                    {
                                        return null;
                                    }
                                    this.AppendLiteral(this.partEnds[this.partCount - 1], tokenStart, false);
                                    inTime = false;
                                    timeDone = true;
                                    this.partCount = 0;
                                    sectionStart = tokenStart;
                                    hasText = false;
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            // Giving a role to a different part than the one it already names
                            // rejects the input; the same part marked twice is accepted.
                            switch (kind)
                            {
                                case 1:
                                    if (this.year < 0)
                                    {
                                        this.year = this.partCount;
                                    }
                                    else if (this.year != this.partCount)
                                    {
                                        return null;
                                    }
                                    break;
                                case 2:
                                    if (this.month < 0)
                                    {
                                        this.month = this.partCount;
                                    }
                                    else if (this.month != this.partCount)
                                    {
                                        return null;
                                    }
                                    break;
                                case 3:
                                    if (this.day < 0)
                                    {
                                        this.day = this.partCount;
                                    }
                                    else if (this.day != this.partCount)
                                    {
                                        return null;
                                    }
                                    break;
                            }
                            // The number is recorded and the cursor jumps past the suffix, so the
                            // next digit run starts after it.
                            this.partValues[this.partCount] = number;
                            this.partStarts[this.partCount] = tokenStart;
                            this.partEnds[this.partCount] = this.position;
                            this.partCount++;
                            this.position += length;
                            tokenStart = this.position;
                            number = 0;
                            continue;
                        }
                    }
                    // Time suffixes set kind 4 for hour, 5 for minute or 6 for second while the
                    // time is unfinished; a ReadString match leaves kind 0, so the number is
                    // recorded without a role but still opens a time section.
                    if (!timeDone)
                    {
                        kind = 0;
                        length = this.scanner.ReadDelimiter(this.chars, this.position);
                        if (length > 0)
                        {
                            kind = 4;
                        }
                        else
                        {
                            length = this.scanner.ReadHex(this.chars, this.position);
                            if (length > 0)
                            {
                                kind = 5;
                            }
                            else
                            {
                                length = this.scanner.ReadOctal(this.chars, this.position);
                                if (length > 0)
                                {
                                    kind = 6;
                                }
                                else
                                {
                                    length = this.scanner.ReadString(this.chars, this.position);
                                }
                            }
                        }
                        if (length > 0)
                        {
                            // A time number of three or more digits that starts with '0', such as
                            // 005, is rejected.
                            if (this.position - tokenStart > 2 && this.chars[tokenStart] == '0')
                            {
                                return null;
                            }
                            // Moving from date to time: a pending date of two or more parts is
                            // resolved and closed, a second date is refused, and a single pending
                            // date part rejects the input.
                            if (!inTime)
                            {
                                if (this.partCount > 1)
                                {
                                    if (dateDone)
                                    {
                                        return null;
                                    }
                                    if (hasText)
                                    {
                                        this.MatchCultureDate(sectionStart, tokenStart);
                                    }
                                    else
                                    {
                                        this.ResolveDate();
                                    }
                                    if (this.month < 0)
                                    {
                                        return null;
                                    }
                                    this.AppendLiteral(this.partEnds[this.partCount - 1], tokenStart, false);
                                    dateDone = true;
                                    this.partCount = 0;
                                    sectionStart = tokenStart;
                                    hasText = false;
                                }
                                else if (this.partCount > 0)
                                {
                                    return null;
                                }
                                inTime = true;
                            }
                            switch (kind)
                            {
                                case 4:
                                    if (this.hour < 0)
                                    {
                                        this.hour = this.partCount;
                                    }
                                    else if (this.hour != this.partCount)
                                    {
                                        return null;
                                    }
                                    break;
                                case 5:
                                    if (this.minute < 0)
                                    {
                                        this.minute = this.partCount;
                                    }
                                    else if (this.minute != this.partCount)
                                    {
                                        return null;
                                    }
                                    break;
                                case 6:
                                    if (this.second < 0)
                                    {
                                        this.second = this.partCount;
                                    }
                                    else if (this.second != this.partCount)
                                    {
                                        return null;
                                    }
                                    break;
                            }
                            this.partValues[this.partCount] = number;
                            this.partStarts[this.partCount] = tokenStart;
                            this.partEnds[this.partCount] = this.position;
                            this.partCount++;
                            this.position += length;
                            tokenStart = this.position;
                            number = 0;
                            continue;
                        }
                    }
                    // No suffix matched, so the digits become a plain part; a fourth part, or
                    // digits after both sections are complete, rejects the input.
                    if (this.partCount > 2 || (dateDone && timeDone))
                    {
                        return null;
                    }
                    this.partValues[this.partCount] = number;
                    this.partStarts[this.partCount] = tokenStart;
                    this.partEnds[this.partCount] = this.position;
                    this.partCount++;
                }
                // A whole run of spaces is consumed at once; what follows depends on how many
                // parts the section holds.
                if (c == ' ')
                {
                    int spaceStart = this.position;
                    this.position++;
                    while (this.position < this.endIndex && this.chars[this.position] == ' ')
                    {
                        this.position++;
                    }
                    bool closeSection = false;
                    switch (this.partCount)
                    {
                        // No parts yet: the spaces go into the pattern as literal text, treated as
                        // date text unless a time section is open.
                        case 0:
                            this.AppendLiteral(spaceStart, this.position, !inTime);
                            break;
                        // One part followed directly by spaces and then a digit is refused, so
                        // with no scanner match "12 34" returns null.
                        case 1:
                            if (spaceStart > tokenStart && this.position < this.endIndex && this.chars[this.position] >= '0' && this.chars[this.position] <= '9')
                            {
                                return null;
                            }
                            break;
                        // Two parts followed directly by spaces and a digit end the section; three
                        // parts always end it.
                        case 2:
                            if (spaceStart > tokenStart && this.position < this.endIndex && this.chars[this.position] >= '0' && this.chars[this.position] <= '9')
                            {
                                closeSection = true;
                            }
                            break;
                        case 3:
                            closeSection = true;
                            break;
                    }
                    // Closing the section: with separator text culture parsing decides, without it
                    // ResolveTime or ResolveDate assigns roles by position and value; a failed
                    // resolution returns null.
                    if (closeSection)
                    {
                        if (hasText)
                        {
                            if (!inTime)
                            {
                                if (dateDone)
                                {
                                    if (timeDone)
                                    {
                                        return null;
                                    }
                                    inTime = true;
                                }
                                else
                                {
                                    // The section is guessed to be a time only when no date role
                                    // was marked and no time section came first; MatchCultureDate
                                    // still runs first, and a month found there makes it a date.
                                    inTime = (!timeDone && this.month < 0 && this.day < 0 && this.year < 0);
                                    this.MatchCultureDate(sectionStart, this.position);
                                    if (this.month >= 0)
                                    {
                                        dateDone = true;
                                        inTime = false;
                                    }
                                    else
                                    {
                                        if (!inTime)
                                        {
                                            return null;
                                        }
                                    }
                                }
                            }
                            if (inTime)
                            {
                                this.MatchCultureTime(sectionStart, this.position);
                                if (this.minute < 0)
                                {
                                    return null;
                                }
                                inTime = false;
                                timeDone = true;
                            }
                        }
                        else if (inTime)
                        {
                            this.ResolveTime(true);
                            if (this.minute < 0)
                            {
                                return null;
                            }
                            inTime = false;
                            timeDone = true;
                        }
                        else
                        {
                            this.ResolveDate();
                            if (this.month < 0)
                            {
                                return null;
                            }
                            dateDone = true;
                        }
                        // The gap between the last part and here joins the pattern, and the next
                        // section starts at the current position.
                        this.AppendLiteral(this.partEnds[this.partCount - 1], this.position, false);
                        this.partCount = 0;
                        sectionStart = this.position;
                        hasText = false;
                    }
                    tokenStart = this.position;
                    number = 0;
                }
                else
                {
                    // Prefix marks: ReadName, ReadSymbol and ReadSpace claim the coming part as
                    // year, month or day; a role claimed twice rejects the input.
                    if (!dateDone)
                    {
                        length = this.scanner.ReadName(this.chars, this.position);
                        if (length > 0)
                        {
                            if (this.year > -1)
                            {
                                return null;
                            }
                            // Inside a time section the claimed part is 0 because the time is
                            // closed just below and the date section restarts with partCount 0.
                            if (inTime)
                            {
                                this.year = 0;
                            }
                            else
                            {
                                this.year = this.partCount;
                            }
                        }
                        else
                        {
                            length = this.scanner.ReadSymbol(this.chars, this.position);
                            if (length > 0)
                            {
                                if (this.month > -1)
                                {
                                    return null;
                                }
                                if (inTime)
                                {
                                    this.month = 0;
                                }
                                else
                                {
                                    this.month = this.partCount;
                                }
                            }
                            else
                            {
                                length = this.scanner.ReadSpace(this.chars, this.position);
                                if (length > 0)
                                {
                                    if (this.day > -1)
                                    {
                                        return null;
                                    }
                                    if (inTime)
                                    {
                                        this.day = 0;
                                    }
                                    else
                                    {
                                        this.day = this.partCount;
                                    }
                                }
                            }
                        }
                        // A date prefix inside a time section ends that time, which needs two or
                        // more parts; the pattern receives the text from the last time part
                        // through the end of the prefix.
                        if (length > 0)
                        {
                            if (inTime)
                            {
                                if (this.partCount > 1)
                                {
                                    if (hasText)
                                    {
                                        this.MatchCultureTime(sectionStart, this.position);
                                    }
                                    else
                                    {
                                        this.ResolveTime(true);
                                    }
                                    if (this.minute < 0)
                                    {
                                        return null;
                                    }
                                    this.AppendLiteral(this.partEnds[this.partCount - 1], this.position + length, false);
                                    inTime = false;
                                    timeDone = true;
                                    this.partCount = 0;
                                    sectionStart = this.position;
                                    hasText = false;
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            this.position += length;
                            tokenStart = this.position;
                            number = 0;
                            continue;
                        }
                    }
                    // Time prefixes: ReadOperator, ReadEscape and ReadBinary claim hour, minute or
                    // second; a role already claimed rejects the input.
                    if (!timeDone)
                    {
                        length = this.scanner.ReadOperator(this.chars, this.position);
                        if (length > 0)
                        {
                            if (this.hour > -1)
                            {
                                return null;
                            }
                            if (!inTime)
                            {
                                this.hour = 0;
                            }
                            else
                            {
                                this.hour = this.partCount;
                            }
                        }
                        else
                        {
                            length = this.scanner.ReadEscape(this.chars, this.position);
                            if (length > 0)
                            {
                                if (this.minute > -1)
                                {
                                    return null;
                                }
                                if (!inTime)
                                {
                                    this.minute = 0;
                                }
                                else
                                {
                                    this.minute = this.partCount;
                                }
                            }
                            else
                            {
                                length = this.scanner.ReadBinary(this.chars, this.position);
                                if (length > 0)
                                {
                                    if (this.second > -1)
                                    {
                                        return null;
                                    }
                                    if (inTime)
                                    {
                                        this.second = 0;
                                    }
                                    else
                                    {
                                        this.second = this.partCount;
                                    }
                                }
                            }
                        }
                        // A time prefix outside a time section closes a pending date of two or
                        // more parts, or with no parts pending adds the prefix text to the
                        // pattern; one pending part is rejected. Scanning then continues in a time
                        // section.
                        if (length > 0)
                        {
                            if (!inTime)
                            {
                                if (this.partCount > 1)
                                {
                                    if (hasText)
                                    {
                                        this.MatchCultureDate(sectionStart, this.position);
                                    }
                                    else
                                    {
                                        this.ResolveDate();
                                    }
                                    if (this.month < 0)
                                    {
                                        return null;
                                    }
                                    this.AppendLiteral(this.partEnds[this.partCount - 1], this.position + length, false);
                                    dateDone = true;
                                    this.partCount = 0;
                                    sectionStart = this.position;
                                    hasText = false;
                                }
                                else
                                {
                                    if (this.partCount > 0)
                                    {
                                        return null;
                                    }
                                    this.AppendLiteral(this.position, this.position + length, false);
                                }
                                inTime = true;
                            }
                            this.position += length;
                            tokenStart = this.position;
                            number = 0;
                            continue;
                        }
                    }
                    // A designator is read at most once per input: ReadTokenInto sets designator 1
                    // and PeekTokenInto sets 2, and either fills designatorText with the text
                    // copied into the pattern.
                    if (designator == 0)
                    {
                        this.designatorText.Length = 0;
                        length = this.scanner.ReadTokenInto(this.chars, this.position, this.designatorText);
                        if (length > 0)
                        {
                            designator = 1;
                        }
                        else
                        {
                            length = this.scanner.PeekTokenInto(this.chars, this.position, this.designatorText);
                            if (length > 0)
                            {
                                designator = 2;
                            }
                        }
                        if (length > 0)
                        {
                            // Two or more pending parts are resolved first, with the same
                            // date-or-time choice made at a space; a single pending part is
                            // rejected.
                            if (this.partCount > 1)
                            {
                                if (hasText)
                                {
                                    if (!dateDone && !inTime)
                                    {
                                        inTime = (!timeDone && this.month < 0 && this.day < 0 && this.year < 0);
                                        this.MatchCultureDate(sectionStart, this.position);
                                        if (this.month >= 0)
                                        {
                                            dateDone = true;
                                            inTime = false;
                                        }
                                        else
                                        {
                                            if (!inTime)
                                            {
                                                return null;
                                            }
                                        }
                                    }
                                    if (inTime)
                                    {
                                        this.MatchCultureTime(sectionStart, this.position);
                                        if (this.minute < 0)
                                        {
                                            return null;
                                        }
                                        inTime = false;
                                        timeDone = true;
                                    }
                                }
                                else if (inTime)
                                {
                                    this.ResolveTime(true);
                                    if (this.minute < 0)
                                    {
                                        return null;
                                    }
                                    inTime = false;
                                    timeDone = true;
                                }
                                else
                                {
                                    this.ResolveDate();
                                    if (this.month < 0)
                                    {
                                        return null;
                                    }
                                    dateDone = true;
                                }
                                this.AppendLiteral(this.partEnds[this.partCount - 1], this.position, false);
                                this.partCount = 0;
                                // The next section begins after the designator text, keeping it
                                // out of culture parsing.
                                sectionStart = this.position + length;
                                hasText = false;
                            }
                            else if (this.partCount > 0)
                            {
                                return null;
                            }
                            this.pattern.Append(this.designatorText);
                            this.position += length;
                            tokenStart = this.position;
                            number = 0;
                            continue;
                        }
                    }
                    // Inside a time section, any character other than '.' or the locale decimal
                    // separator counts as separator text and is skipped.
                    if (inTime)
                    {
                        if (c != '.' && c != this.localeFormat.GetDecimalSeparator())
                        {
                            hasText = true;
                            this.position++;
                            tokenStart = this.position;
                            number = 0;
                            continue;
                        }
                        // A fractional point needs at least two parts, digits directly before it,
                        // and a last value no greater than 60.
                        if (this.partCount < 2 || this.position == tokenStart || number > 60)
                        {
                            return null;
                        }
                        // Without separator text the parts are resolved with hourFirst false, so
                        // two parts read as minute and second; e.g. parts 5 and 30 give 5 minutes
                        // 30 seconds.
                        if (hasText)
                        {
                            this.MatchCultureTime(sectionStart, this.position);
                        }
                        else
                        {
                            this.ResolveTime(false);
                        }
                        if (this.minute < 0)
                        {
                            return null;
                        }
                        inTime = false;
                        timeDone = true;
                        // The pattern gets '.' followed by a single '0' whatever the digit count.
                        this.pattern.Append('.');
                        this.partCount = 0;
                        this.position++;
                        tokenStart = this.position;
                        number = 0;
                        // Up to three digits follow and are scaled to milliseconds: 5 gives 500,
                        // 25 gives 250, 125 stays 125. A fourth digit is left to start a new part.
                        while (this.position < Math.Min(this.endIndex, tokenStart + 3))
                        {
                            c = this.chars[this.position];
                            if (c < '0' || c > '9')
                            {
                                break;
                            }
                            number = number * 10 + (int)(c - '0');
                            this.position++;
                        }
                        if (this.position > tokenStart)
                        {
                            switch (this.position - tokenStart)
                            {
                                case 1:
                                    number *= 100;
                                    this.pattern.Append('0');
                                    break;
                                case 2:
                                    {
                                        number *= 10;
                                        this.pattern.Append('0');
                                        break;
                                    }
                                case 3:
                                    this.pattern.Append('0');
                                    break;
                            }
                            this.millisecond = number;
                            number = 0;
                            tokenStart = this.position;
                        }
                        // The time section is complete, so later characters belong to a new
                        // section.
                        sectionStart = this.position;
                        hasText = false;
                        continue;
                    }
                    // Outside a time section, with the date already done, a character not handled
                    // above rejects the input.
                    if (dateDone)
                    {
                        return null;
                    }
                    // A comma or group separator inside a date fixes month and day: with two parts
                    // the claimed month must be one of them and span at least three characters,
                    // the other becoming the day; with one unclaimed part, that part is the day
                    // and the month is expected next.
                    if (c == ',' || c == this.localeFormat.GetGroupSeparator())
                    {
                        if (this.partCount == 2)
                        {
                            if (this.month < 0)
                            {
                                return null;
                            }
                            if (this.month >= this.partCount || this.partEnds[this.month] - this.partStarts[this.month] < 3)
                            {
                                return null;
                            }
                            this.day = 1 - this.month;
                        }
                        else if (this.partCount == 1)
                        {
                            if (this.month < 0)
                            {
                                this.day = 0;
                                this.month = 1;
                            }
                            else if (this.month != 0)
                            {
                                return null;
                            }
                        }
                        else
                        {
                            return null;
                        }
                        // A sentinel start at the comma lets the loop require that only spaces lie
                        // between consecutive parts and between the last part and the comma.
                        this.partStarts[this.partCount] = this.position;
                        for (int i = 0; i < this.partCount; i++)
                        {
                            for (int j = this.partEnds[i]; j < this.partStarts[i + 1]; j++)
                            {
                                if (this.chars[j] != ' ')
                                {
                                    return null;
                                }
                            }
                        }
                        // A placed day must be 1 to 31.
                        if (this.day > -1 && this.day < this.partCount && (this.partValues[this.day] < 1 || this.partValues[this.day] > 31))
                        {
                            return null;
                        }
                        this.position++;
                        tokenStart = this.position;
                        number = 0;
                        continue;
                    }
                    // ReadUnknown is tried when a part slot is free and the coming part is either
                    // unclaimed or already claimed as the month.
                    if (this.partCount < 3 && (this.month < 0 || this.month == this.partCount))
                    {
                        length = this.scanner.ReadUnknown(this.chars, this.position);
                        if (length != 0)
                        {
                            // Bits 28 to 31 of the return become the part value and the low 28
                            // bits the matched length; a return of (3 << 28) | 5 stores 3 and
                            // advances 5 characters.
                            this.partValues[this.partCount] = ((length >> 1) & int.MaxValue) >> 27;
                            this.partStarts[this.partCount] = this.position;
                            length &= 268435455;
                            this.position += length;
                            this.partEnds[this.partCount] = this.position;
                            // Spaces after the match are skipped; if no separator follows them,
                            // the cursor steps back onto the last space so that space still counts
                            // as one.
                            if (this.position < this.endIndex && this.chars[this.position] == ' ')
                            {
                                this.position++;
                                while (this.position < this.endIndex && this.chars[this.position] == ' ')
                                {
                                    this.position++;
                                }
                                if (this.position < this.endIndex && !this.IsDateSeparator(this.chars[this.position]))
                                {
                                    this.position--;
                                }
                            }
                            // The match becomes the month part only when it ends the input or is
                            // followed by a date separator; a non-space separator is consumed
                            // here, while a space is left for the space handling. Otherwise the
                            // cursor moves back by the matched length.
                            if (this.position == this.endIndex || (this.position < this.endIndex && this.IsDateSeparator(this.chars[this.position])))
                            {
                                this.month = this.partCount;
                                this.partCount++;
                                if (this.position < this.endIndex && this.chars[this.position] != ' ')
                                {
                                    this.position++;
                                }
                                tokenStart = this.position;
                                number = 0;
                                continue;
                            }
                            this.position -= length;
                        }
                        // A part claimed as the month that ReadUnknown cannot read rejects the
                        // input.
                        if (this.month == this.partCount)
                        {
                            return null;
                        }
                    }
                    // Anything else is separator text; once text exists, reaching more than 20
                    // characters past the last part, or past the start when no part exists,
                    // rejects the input.
                    if (hasText)
                    {
                        if (this.position - ((this.partCount > 0) ? this.partEnds[this.partCount - 1] : this.startIndex) > 20)
                        {
                            return null;
                        }
                    }
                    else
                    {
                        hasText = true;
                    }
                    this.position++;
                    tokenStart = this.position;
                    number = 0;
                }
            }
        }
        // End of input: the last section is finished the same way a space closes one.
        if (this.partCount > 0)
        {
            if (dateDone)
            {
                if (timeDone)
                {
                    return null;
                }
            }
            // Trailing digits become the final part.
            if (this.position > tokenStart)
            {
                this.partValues[this.partCount] = number;
                this.partStarts[this.partCount] = tokenStart;
                this.partEnds[this.partCount] = this.position;
                this.partCount++;
            }
            // A final section of only one part is rejected.
            if (this.partCount < 2)
            {
                return null;
            }
            if (hasText)
            {
                if (!dateDone && !inTime)
                {
                    inTime = (!timeDone && this.month < 0 && this.day < 0 && this.year < 0);
                    this.MatchCultureDate(sectionStart, this.position);
                    if (this.month >= 0)
                    {
                        dateDone = true;
                        inTime = false;
                    }
                    else
                    {
                        if (!inTime)
                        {
                            return null;
                        }
                    }
                }
                if (inTime)
                {
                    this.MatchCultureTime(sectionStart, this.position);
                    if (this.minute < 0)
                    {
                        return null;
                    }
                    inTime = false;
                    timeDone = true;
                }
            }
            else if (inTime)
            {
                this.ResolveTime(true);
                if (this.minute < 0)
                {
                    return null;
                }
                inTime = false;
                timeDone = true;
            }
            else
            {
                if (dateDone)
                {
                    return null;
                }
                // A date resolved without a year placed may not be followed by a comma or group
                // separator.
                if (this.year < 0)
                {
                    for (int k = this.partEnds[this.partCount - 1]; k < this.position; k++)
                    {
                        if (this.chars[k] == ',' || this.chars[k] == this.localeFormat.GetGroupSeparator())
                        {
                            return null;
                        }
                    }
                }
                this.ResolveDate();
                if (this.month < 0)
                {
                    return null;
                }
                dateDone = true;
            }
            // Text after the last part is appended as literal time text.
            this.AppendLiteral(this.partEnds[this.partCount - 1], this.position, false);
        }
        else if (this.position > tokenStart)
        {
            // Digits with no part recorded, such as a lone number, are rejected.
            return null;
        }
        // A designator needs a resolved hour of 12 or less and a minute: designator 1 turns 12
        // into 0 and designator 2 adds 12 to hours below 12, so hour 3 becomes 15.
        if (designator > 0)
        {
            if (this.minute < 0 || this.hour < 0 || this.hour > 12)
            {
                return null;
            }
            if (designator == 1)
            {
                if (this.hour == 12)
                {
                    this.hour = 0;
                }
            }
            else if (this.hour < 12)
            {
                this.hour += 12;
            }
        }
        // Without a month the value is time only, stored as a fraction of a day: hour 6, minute
        // 30, second 15 give 6.5041667 hours, divided by 24 about 0.2710.
        if (this.month < 0)
        {
            if (this.minute < 0)
            {
                return null;
            }
            double time = 0.0;
            if (this.hour > -1)
            {
                time = (double)this.hour;
            }
            time += (double)this.minute / 60.0;
            if (this.second > -1)
            {
                time += (double)this.second / 3600.0;
            }
            if (this.millisecond > -1)
            {
                time += (double)this.millisecond / 3600000.0;
            }
            this.result.SetValue(CellType.DateTime, DateConverter.FromOADate(time / 24.0, false));
        }
        else if (this.hour > 23)
        {
            // An hour above 23 is built at hour 0 and then added, so hour 26 on 3 March lands at
            // 02:00 on 4 March with the minutes and seconds kept.
            DateTime dateTime = new DateTime(this.year, this.month, (this.day > -1) ? this.day : 1, 0, (this.minute > -1) ? this.minute : 0, (this.second > -1) ? this.second : 0, (this.millisecond > -1) ? this.millisecond : 0);
            this.result.SetValue(CellType.DateTime, dateTime.AddHours((double)this.hour));
        }
        else
        {
            // Missing time fields default to 0 and a missing day to 1; year, month and day already
            // hold values from resolution.
            this.result.SetValue(CellType.DateTime, new DateTime(this.year, this.month, (this.day > -1) ? this.day : 1, (this.hour > -1) ? this.hour : 0, (this.minute > -1) ? this.minute : 0, (this.second > -1) ? this.second : 0, (this.millisecond > -1) ? this.millisecond : 0));
        }
        this.result.SetFormat(this.pattern.ToString());
        return this.result.GetValue();
    }
    /// <summary>
    /// Returns the same instance every time; the next GetValue call resets and overwrites it.
    /// </summary>
    internal CacheEntry2 GetResult()
    {
        return this.result;
    }

	/// <summary>
	/// Copies chars[start, end) into the pattern as literal text: spaces, commas, hyphens, points
	/// and colons go in bare, and runs of other characters are wrapped in double quotes, so " at "
	/// becomes a space, "at" in quotes and a space. A '/' in date text that differs from the locale
	/// date separator is escaped with a backslash, or stays inside an open quote; otherwise it goes
	/// in bare.
	/// </summary>
	private void AppendLiteral(int start, int end, bool isDate) {
		if (start == end) {
			return;
		}

		// If the pattern already ends with a quote it is dropped, so this text continues the same
		// quoted run instead of opening a second one.
		bool startedquote = pattern.Length > 0 && pattern[pattern.Length - 1] == '"';
		if (startedquote) {
			pattern.Length -= 1;
		}

		while (start < end) {
			char chr = chars[start];
			switch (chr) {
			case '/':
				if (isDate && chars[start] != this.localeFormat.GetDateSeparator()) {
					if (!startedquote) {
						this.pattern.Append('\\');
					}
				} else {
					if (startedquote) {
						this.pattern.Append('"');
						startedquote = false;
					}
				}
				break;

			case ' ':
			case ',':
			case '-':
			case '.':
			case ':':
				if (startedquote) {
					this.pattern.Append('"');
					startedquote = false;
				}

				break;
			default:
				if (!startedquote) {
					this.pattern.Append('"');
					startedquote = true;
				}

				break;
			}

			this.pattern.Append(this.chars[start]);
			start++;
		}

		// A quote still open at the end is closed.
		if (startedquote) {
			this.pattern.Append('"');
		}
	}

	/// <summary>
	/// Appends the input gap between the given part and the next one; the last part gets nothing,
	/// its trailing text being added by the callers. Because every Append helper ends here, they
	/// must be called in position order for the pattern to follow the input.
	/// </summary>
	private void AppendSeparatorAfter(int index, bool isDate) {
		if (index < this.partCount - 1) {
			this.AppendLiteral(this.partEnds[index], this.partStarts[index + 1], isDate);
		}
	}

	/// <summary>
	/// Assigns hour, minute and second positions to a section without separator text, then converts
	/// them to values. Three parts need either nothing claimed, giving hour-minute-second, or all
	/// three roles claimed; two parts with no minute claim become hour-minute when hourFirst is
	/// true and minute-second otherwise. Failure is signalled by minute = -1.
	/// </summary>
	private void ResolveTime(bool hourFirst) {
		if (this.partCount > 2) {
			if (this.hour < 0) {
				if (this.minute > -1 || this.second > -1) {
					this.minute = -1;
					return;
				}
				this.hour = 0;
				this.minute = 1;
				this.second = 2;
			} else if (this.minute < 0 || this.second < 0) {
				this.minute = -1;
				return;
			}
		} else if (this.partCount > 1) {
			// With two parts, an unclaimed minute is filled in only when neither hour nor second
			// is claimed, and a claimed minute needs its partner claimed as hour or second.
			if (this.minute < 0) {
				if (this.hour >= 0) {
					this.minute = -1;
					return;
				}
				if (this.second < 0) {
					if (hourFirst) {
						this.hour = 0;
						this.minute = 1;
					} else {
						this.minute = 0;
						this.second = 1;
					}
				} else {
					this.minute = -1;
					return;
				}
			} else if (this.hour < 0 && this.second < 0) {
				this.minute = -1;
				return;
			}
		} else {
			this.minute = -1;
			return;
		}

		// AppendTimeParts checks the layout and writes the pattern; it may reject by setting
		// minute to -1.
		this.AppendTimeParts();
		if (this.minute < 0) {
			return;
		}

		// Positions become values here; a single part of 60 is kept, but more than one is
		// rejected, so parts 10, 60, 60 fail.
		int sixties = 0;
		this.minute = this.partValues[this.minute];
		if (this.minute == 60) {
			sixties++;
		}
		if (this.hour > -1) {
			this.hour = this.partValues[this.hour];
			if (this.hour == 60) {
				sixties++;
			}
		}

		if (this.second > -1) {
			this.second = this.partValues[this.second];
			if (this.second == 60) {
				sixties++;
			}
		}

		if (sixties > 1) {
			this.minute = -1;
		}
	}

	/// <summary>
	/// Checks that the hour, minute and second positions form a consistent layout and appends each
	/// role in position order, e.g. hour 1, minute 0, second 2 appends minute, hour, second. The
	/// outer switch treats an hour of 2 and an unplaced hour alike, so a minute-second layout
	/// reaches the last branch, where AppendHour adds nothing.
	/// </summary>
	private void AppendTimeParts() {
		switch (this.hour) {
			case 0:
				switch (this.minute) {
					case 1:
						if (this.second > -1 && this.second != 2) {
							this.minute = -1;
							return;
						}
						this.AppendHour();
						this.AppendMinute();
						this.AppendSecond();
						return;
					case 2:
						if (this.second != 1) {
							this.minute = -1;
							return;
						}
						this.AppendHour();
						this.AppendSecond();
						this.AppendMinute();
						return;
					default:
						this.minute = -1;
						return;
				}
			case 1:
				switch (this.minute) {
					case 0:
						if (this.second > -1 && this.second != 2) {
							this.minute = -1;
							return;
						}
						this.AppendMinute();
						this.AppendHour();
						this.AppendSecond();
						return;
					case 2:
						if (this.second != 0) {
							this.minute = -1;
							return;
						}
						this.AppendSecond();
						this.AppendHour();
						this.AppendMinute();
						return;
					default:
						this.minute = -1;
						return;
				}
			default:
				switch (this.minute) {
					case 0:
						if (this.second != 1) {
							this.minute = -1;
							return;
						}
						this.AppendMinute();
						this.AppendSecond();
						this.AppendHour();
						return;
					case 1:
						if (this.second != 0) {
							this.minute = -1;
							return;
						}
						this.AppendSecond();
						this.AppendMinute();
						this.AppendHour();
						return;
					default:
						this.minute = -1;
						return;
				}
		}
	}

	/// <summary>
	/// Letters by value and width: a value above 23 gives 'H', a zero-padded part such as "07"
	/// gives '0', and "7" or "17" give 'h'.
	/// </summary>
	private void AppendHour() {
		if (this.hour < 0) {
			return;
		}

		if (this.partValues[this.hour] > 23) {
			this.pattern.Append('H');
		} else if (this.partValues[this.hour] < 10 && this.partEnds[this.hour] - this.partStarts[this.hour] > 1) {
			this.pattern.Append('0');
		} else {
			this.pattern.Append('h');
		}

		this.AppendSeparatorAfter(this.hour, false);
	}

	/// <summary>
	/// Expects minute to be placed. A two-character minute gets 'M' when zero-padded like "05", or
	/// when the second is zero-padded; "5" gets 'm', as does "30" beside an unpadded second.
	/// </summary>
	private void AppendMinute() {
		if (this.partEnds[this.minute] - this.partStarts[this.minute] > 1 && (this.partValues[this.minute] < 10 || (this.second > -1 && this.partValues[this.second] < 10 && this.partEnds[this.second] - this.partStarts[this.second] > 1))) {
			this.pattern.Append('M');
		} else {
			this.pattern.Append('m');
		}

		this.AppendSeparatorAfter(this.minute, false);
	}

	/// <summary>
	/// Same rule as AppendMinute with the roles swapped, giving 'S' or 's'; nothing is added when
	/// no second is placed.
	/// </summary>
	private void AppendSecond() {
		if (this.second < 0) {
			return;
		}

		if (this.partEnds[this.second] - this.partStarts[this.second] > 1 && (this.partValues[this.second] < 10 || (this.minute > -1 && this.partValues[this.minute] < 10 && this.partEnds[this.minute] - this.partStarts[this.minute] > 1))) {
			this.pattern.Append('S');
		} else {
			this.pattern.Append('s');
		}

		this.AppendSeparatorAfter(this.second, false);
	}

	/// <summary>
	/// Assigns year, month and day positions to a section without separator text, using value
	/// ranges first, then claims made while scanning, then the locale date order, validating with
	/// IsValidYear, IsValidMonth and IsValidDay and appending pattern letters. On success the role
	/// fields become calendar values; on failure month is -1. Fewer than two parts leave everything
	/// unchanged.
	/// </summary>
	private void ResolveDate() {
		if (this.partCount < 2) {
			return;
		}

		// A value above 31 can only be a year, so the first such part claims it; parts 15, 3, 2021
		// put the year at 2.
		if (this.year < 0) {
			for (int i = 0; i < this.partCount;) {
				if (this.partValues[i] > 31) {
					this.year = i;
					break;
				}

				i++;
			}
		}

		// With the year known, a remaining value above 12 can only be the day; parts 15, 3, 2021
		// then put the day at 0.
		if (this.day < 0 && this.year > -1) {
			for (int j = 0; j < this.partCount;) {
				if (j != this.year && this.partValues[j] > 12) {
					this.day = j;
					break;
				}

				j++;
			}
		}

		// Two parts with the year placed: the other part must be the month, and no day is kept.
		switch (this.partCount) {
			case 2:
				switch (this.year) {
					case 0:
						this.month = 1;
						if (!this.IsValidYear() || !this.IsValidMonth()) {
							this.month = -1;
							return;
						}
						this.AppendYear();
						this.AppendMonth();
						break;
					case 1:
						this.month = 0;
						if (!this.IsValidYear() || !this.IsValidMonth()) {
							this.month = -1;
							return;
						}
						this.AppendMonth();
						this.AppendYear();
						break;
					default:
						// No year among two parts: a claimed month tries the other part as a day
						// and, if that is not a valid day, as a year.
						switch (this.month) {
							case 0:
								if (!this.IsValidMonth()) {
									this.month = -1;
									return;
								}
								this.day = 1;
								if (this.IsValidDay()) {
									this.AppendMonth();
									this.AppendDay();
								} else {
									this.day = -1;
									this.year = 1;
									if (!this.IsValidYear()) {
										this.month = -1;
										return;
									}
									this.AppendMonth();
									this.AppendYear();
								}
								break;
							case 1:
								if (!this.IsValidMonth()) {
									this.month = -1;
									return;
								}
								this.day = 0;
								if (this.IsValidDay()) {
									this.AppendDay();
									this.AppendMonth();
								} else {
									this.day = -1;
									this.year = 0;
									if (!this.IsValidYear()) {
										this.month = -1;
										return;
									}
									this.AppendYear();
									this.AppendMonth();
								}
								break;
							default:
								switch (this.day) {
									case 0:
										this.month = 1;
										if (!this.IsValidMonth() || !this.IsValidDay()) {
											this.month = -1;
											return;
										}
										this.AppendDay();
										this.AppendMonth();
										break;
									case 1:
										this.month = 0;
										if (!this.IsValidMonth() || !this.IsValidDay()) {
											this.month = -1;
											return;
										}
										this.AppendMonth();
										this.AppendDay();
										break;
									default:
										// Nothing claimed: the locale order proposes month first
										// or day first and swaps when that month is invalid; parts
										// 13 and 5 under MDY try 13 as the month, fail, and settle
										// on day 13 of month 5. A second part that is no valid day
										// is retried as a year.
										this.month = (this.IsMonthBeforeDay() ? 0 : 1);
										this.day = 1 - this.month;
										if (!this.IsValidMonth()) {
											this.day = this.month;
											this.month = 1 - this.day;
											if (!this.IsValidMonth()) {
												this.month = -1;
												return;
											}
										}
										if (!this.IsValidDay()) {
											this.year = this.day;
											this.day = -1;
											if (!this.IsValidYear()) {
												this.month = -1;
												return;
											}
											if (this.month == 0) {
												this.AppendMonth();
												this.AppendYear();
											} else {
												this.AppendYear();
												this.AppendMonth();
											}
										} else if (this.month == 0) {
											this.AppendMonth();
											this.AppendDay();
										} else {
											this.AppendDay();
											this.AppendMonth();
										}
										break;
								}
								break;
						}
						break;
				}
				break;
			// Three parts with the year placed: the other two positions add up to 3 minus the year
			// position, so once month or day is known the other follows by subtraction, and with
			// neither known the locale order proposes and validation may swap them.
			case 3:
				switch (this.year) {
					case 0:
						if (!this.IsValidYear()) {
							this.month = -1;
							return;
						}
						bool checkYearFirst = true;
						if (this.month < 0) {
							if (this.day < 0) {
								this.month = (this.IsMonthBeforeDay() ? 1 : 2);
								this.day = 3 - this.month;
								if (!this.IsValidMonth()) {
									this.day = this.month;
									this.month = 3 - this.day;
									if (!this.IsValidMonth()) {
										this.month = -1;
										return;
									}
								}
								if (!this.IsValidDay()) {
									this.month = -1;
									return;
								}
								checkYearFirst = false;
							} else {
								this.month = 3 - this.day;
							}
						} else if (this.day < 0) {
							this.day = 3 - this.month;
						}
						if (checkYearFirst && (!this.IsValidMonth() || !this.IsValidDay())) {
							this.month = -1;
							return;
						}
						this.AppendYear();
						if (this.month == 1) {
							this.AppendMonth();
							this.AppendDay();
						} else {
							this.AppendDay();
							this.AppendMonth();
						}
						break;
					case 1:
						if (!this.IsValidYear()) {
							this.month = -1;
							return;
						}
						bool checkYearMiddle = true;
						if (this.month < 0) {
							if (this.day < 0) {
								this.month = (this.IsMonthBeforeDay() ? 0 : 2);
								this.day = 2 - this.month;
								if (!this.IsValidMonth()) {
									this.day = this.month;
									this.month = 2 - this.day;
									if (!this.IsValidMonth()) {
										this.month = -1;
										return;
									}
								}
								if (!this.IsValidDay()) {
									this.month = -1;
									return;
								}
								checkYearMiddle = false;
							} else {
								this.month = 2 - this.day;
							}
						} else if (this.day < 0) {
							this.day = 2 - this.month;
						}
						if (checkYearMiddle && (!this.IsValidMonth() || !this.IsValidDay())) {
							this.month = -1;
							return;
						}
						if (this.month == 0) {
							this.AppendMonth();
							this.AppendYear();
							this.AppendDay();
						} else {
							this.AppendDay();
							this.AppendYear();
							this.AppendMonth();
						}
						break;
					case 2:
						if (!this.IsValidYear()) {
							this.month = -1;
							return;
						}
						// E.g. parts 15, 3, 2021 with the day found at 0 leave the month at 1 - 0
						// = 1, appending day, month, year.
						bool checkYearLast = true;
						if (this.month < 0) {
							if (this.day < 0) {
								this.month = (this.IsMonthBeforeDay() ? 0 : 1);
								this.day = 1 - this.month;
								if (!this.IsValidMonth()) {
									this.day = this.month;
									this.month = 1 - this.day;
									if (!this.IsValidMonth()) {
										this.month = -1;
										return;
									}
								}
								if (!this.IsValidDay()) {
									this.month = -1;
									return;
								}
								checkYearLast = false;
							} else {
								this.month = 1 - this.day;
							}
						} else if (this.day < 0) {
							this.day = 1 - this.month;
						}
						if (checkYearLast && (!this.IsValidMonth() || !this.IsValidDay())) {
							this.month = -1;
							return;
						}
						if (this.month == 0) {
							this.AppendMonth();
							this.AppendDay();
						} else {
							this.AppendDay();
							this.AppendMonth();
						}
						this.AppendYear();
						break;
					// No year placed among three parts, so every value is 31 or less: a claimed
					// month or day narrows the choice, widths and one-digit parts pick the rest,
					// and with nothing claimed ResolveByDateOrder tries whole orders.
					default:
						switch (this.month) {
							case 0:
								if (!this.IsValidMonth()) {
									this.month = -1;
									return;
								}
								bool checkMonthFirst = true;
								if (this.day < 0) {
									// A one-digit last part is preferred as the day, since
									// IsValidYear needs two or four characters; MYD locales also
									// put the day last. If that day proves invalid, day and year
									// swap.
									if ((this.partValues[2] < 10 && this.partEnds[2] - this.partStarts[2] == 1) || this.localeFormat.GetDateOrder() == DateOrder.MYD) {
										this.day = 2;
									} else {
										this.day = 1;
									}
									this.year = 3 - this.day;
									if (!this.IsValidYear()) {
										this.month = -1;
										return;
									}
									if (this.IsValidDay()) {
										checkMonthFirst = false;
									} else {
										this.day = this.year;
										this.year = 3 - this.day;
									}
								} else {
									this.year = 3 - this.day;
								}
								if (checkMonthFirst && (!this.IsValidYear() || !this.IsValidDay())) {
									this.month = -1;
									return;
								}
								this.AppendMonth();
								if (this.day == 1) {
									this.AppendDay();
									this.AppendYear();
								} else {
									this.AppendYear();
									this.AppendDay();
								}
								break;
							case 1:
								if (!this.IsValidMonth()) {
									this.month = -1;
									return;
								}
								bool checkMonthMiddle = true;
								if (this.day < 0) {
									if (this.partValues[2] < 10 && this.partEnds[2] - this.partStarts[2] == 1) {
										this.day = 2;
									} else {
										// The day goes first when the locale puts day before year
										// or when the month part at position 1 is wider than two
										// characters.
										this.day = (this.IsDayBeforeYear() || this.partEnds[1] - this.partStarts[1] > 2) ? 0 : 2;
									}
									this.year = 2 - this.day;
									if (!this.IsValidYear()) {
										this.month = -1;
										return;
									}
									if (this.IsValidDay()) {
										checkMonthMiddle = false;
									} else {
										this.day = this.year;
										this.year = 2 - this.day;
									}
								} else {
									this.year = 2 - this.day;
								}
								if (checkMonthMiddle && (!this.IsValidYear() || !this.IsValidDay())) {
									this.month = -1;
									return;
								}
								if (this.day == 0) {
									this.AppendDay();
									this.AppendMonth();
									this.AppendYear();
								} else {
									this.AppendYear();
									this.AppendMonth();
									this.AppendDay();
								}
								break;
							case 2:
								if (!this.IsValidMonth()) {
									this.month = -1;
									return;
								}
								bool checkMonthLast = true;
								if (this.day < 0) {
									this.day = (this.IsDayBeforeYear() ? 0 : 1);
									this.year = 1 - this.day;
									if (!this.IsValidYear()) {
										this.month = -1;
										return;
									}
									if (this.IsValidDay()) {
										checkMonthLast = false;
									} else {
										this.day = this.year;
										this.year = 1 - this.day;
									}
								} else {
									this.year = 1 - this.day;
								}
								if (checkMonthLast && (!this.IsValidYear() || !this.IsValidDay())) {
									this.month = -1;
									return;
								}
								if (this.day == 0) {
									this.AppendDay();
									this.AppendYear();
								} else {
									this.AppendYear();
									this.AppendDay();
								}
								this.AppendMonth();
								break;
							default:
								switch (this.day) {
									case 0:
										// With the day first, a one-digit last part or a DYM
										// locale puts the month last; an invalid month then swaps
										// places with the year.
										if ((this.partValues[2] < 10 && this.partEnds[2] - this.partStarts[2] == 1) || this.localeFormat.GetDateOrder() == DateOrder.DYM) {
											this.month = 2;
										} else {
											this.month = 1;
										}
										this.year = 3 - this.month;
										if (!this.IsValidYear()) {
											this.month = -1;
											return;
										}
										if (!this.IsValidMonth()) {
											this.year = this.month;
											this.month = 3 - this.year;
											if (!this.IsValidYear() || !this.IsValidMonth()) {
												this.month = -1;
												return;
											}
										}
										this.AppendDay();
										if (this.month == 1) {
											this.AppendMonth();
											this.AppendYear();
										} else {
											this.AppendYear();
											this.AppendMonth();
										}
										break;
									case 1:
										if ((this.partValues[2] < 10 && this.partEnds[2] - this.partStarts[2] == 1) || this.localeFormat.GetDateOrder() == DateOrder.YDM) {
											this.month = 2;
										} else {
											this.month = 0;
										}
										this.year = 2 - this.month;
										if (!this.IsValidYear()) {
											this.month = -1;
											return;
										}
										if (!this.IsValidMonth()) {
											this.year = this.month;
											this.month = 2 - this.year;
											if (!this.IsValidYear() || !this.IsValidMonth()) {
												this.month = -1;
												return;
											}
										}
										if (this.month == 0) {
											this.AppendMonth();
											this.AppendDay();
											this.AppendYear();
										} else {
											this.AppendYear();
											this.AppendDay();
											this.AppendMonth();
										}
										break;
									case 2:
										if ((this.partValues[0] < 10 && this.partEnds[0] - this.partStarts[0] == 1) || this.localeFormat.GetDateOrder() == DateOrder.MYD) {
											this.month = 0;
										} else {
											this.month = 1;
										}
										this.year = 1 - this.month;
										if (!this.IsValidYear()) {
											this.month = -1;
											return;
										}
										if (!this.IsValidMonth()) {
											this.year = this.month;
											this.month = 1 - this.year;
											if (!this.IsValidYear() || !this.IsValidMonth()) {
												this.month = -1;
												return;
											}
										}
										if (this.month == 0) {
											this.AppendMonth();
											this.AppendYear();
										} else {
											this.AppendYear();
											this.AppendMonth();
										}
										this.AppendDay();
										break;
									default:
										// Nothing claimed among three parts: whole date orders are
										// tried in turn.
										this.ResolveByDateOrder();
										if (this.month < 0) {
											return;
										}
										break;
								}
								break;
						}
						break;
				}
				break;
		}

		// Any branch that failed has set month to -1 and returned without converting.
		if (this.month < 0) {
			return;
		}

		// Positions become values: day defaults to 1 when no day part exists and the year comes
		// from GetYear, so parts 5 and 2020 read as month and year give 1 May 2020.
		this.month = this.partValues[this.month];
		if (this.day < 0) {
			this.day = 1;
		} else {
			this.day = this.partValues[this.day];
		}

		this.year = this.GetYear();
	}

	/// <summary>
	/// Walks positions 0 to 2 and appends whichever role sits there, so year, month and day must
	/// together cover all three positions; a position that is neither year nor month is treated as
	/// the day.
	/// </summary>
	private void AppendDateInOrder() {
		for (int i = 0; i < 3; i++) {
			if (this.year == i) {
				this.AppendYear();
			} else if (this.month == i) {
				this.AppendMonth();
			} else {
				this.AppendDay();
			}
		}
	}

	/// <summary>
	/// False for DMY, YDM and DYM, where the day precedes the month; true for every other order.
	/// </summary>
	private bool IsMonthBeforeDay() {
		DateOrder order = this.localeFormat.GetDateOrder();
		switch (order) {
			case DateOrder.DMY:
			case DateOrder.YDM:
			case DateOrder.DYM:
				return false;
		}
		return true;
	}

	/// <summary>
	/// False for YMD, YDM and MYD, where the year precedes the day; true for every other order.
	/// </summary>
	private bool IsDayBeforeYear() {
		DateOrder order = this.localeFormat.GetDateOrder();
		switch (order) {
			case DateOrder.YMD:
			case DateOrder.YDM:
			case DateOrder.MYD:
				return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the month part's value, so month must point at a part. February gives 29 only when
	/// GetYear() is a leap year; from August the length alternates from 31, below it from 31 at
	/// January: month 9 gives 31 - 1 = 30, month 10 gives 31, month 4 gives 30 + 0 = 30, month 7
	/// gives 31.
	/// </summary>
	private int GetDaysInMonth() {
		int value = this.partValues[this.month];
		if (value == 2) {
			if (!DateTime.IsLeapYear(this.GetYear())) {
				return 28;
			}
			return 29;
		} else {
			if (value >= 8) {
				return 31 - value % 2;
			}
			return 30 + value % 2;
		}
	}

	/// <summary>
	/// Uses the current year when no year part is placed; a year part under three characters gets
	/// options.GetBufferSize() added, so with a size of 2000 the part 07 becomes 2007, while 2007
	/// written in full stays as is.
	/// </summary>
	private int GetYear() {
		int value;
		if (this.year < 0) {
			value = DateTime.Today.Year;
		} else {
			value = this.partValues[this.year];
			if (this.partEnds[this.year] - this.partStarts[this.year] < 3) {
				value += options.GetBufferSize();
			}
		}
		return value;
	}

	/// <summary>
	/// Besides the 0 to 9999 range, the width must be exactly 2 or 4 characters, so 20 and 2020
	/// pass while 202 and 02020 fail.
	/// </summary>
	private bool IsValidYear() {
		if (this.partValues[this.year] < 0 || this.partValues[this.year] > 9999) {
			return false;
		}
		switch (this.partEnds[this.year] - this.partStarts[this.year]) {
			case 2:
			case 4:
				return true;
		}
		return false;
	}

	/// <summary>
	/// A month is 1 to 12, and a part three or more characters wide may not start with '0', so
	/// "012" fails while "05" and "12" pass.
	/// </summary>
	private bool IsValidMonth() {
		return this.partValues[this.month] > 0 && this.partValues[this.month] < 13 && (this.partEnds[this.month] - this.partStarts[this.month] < 3 || this.chars[this.partStarts[this.month]] != '0');
	}

	/// <summary>
	/// The limit comes from GetDaysInMonth, so month must be placed before this is called; the day
	/// may be at most two characters wide.
	/// </summary>
	private bool IsValidDay() {
		return this.partValues[this.day] > 0 && this.partValues[this.day] <= this.GetDaysInMonth() && this.partEnds[this.day] - this.partStarts[this.day] < 3;
	}

	/// <summary>
	/// 'D' for a year written with three or more characters, 'd' otherwise.
	/// </summary>
	private void AppendYear() {
		if (this.partEnds[this.year] - this.partStarts[this.year] > 2) {
			this.pattern.Append('D');
		} else {
			this.pattern.Append('d');
		}
		this.AppendSeparatorAfter(this.year, true);
	}

	/// <summary>
	/// One character gives 'm'; two characters give 'M' when zero-padded like "05" or when the day
	/// is a zero-padded two-character part, else 'm'; three characters give 'M'; wider parts give
	/// 'm'.
	/// </summary>
	private void AppendMonth() {
		switch (this.partEnds[this.month] - this.partStarts[this.month]) {
			case 1:
				this.pattern.Append('m');
				break;
			case 2:
				if (this.partValues[this.month] < 10 || (this.day > -1 && this.partValues[this.day] < 10 && this.partEnds[this.day] - this.partStarts[this.day] > 1)) {
					this.pattern.Append('M');
				} else {
					this.pattern.Append('m');
				}
				break;
			case 3:
				this.pattern.Append('M');
				break;
			default:
				this.pattern.Append('m');
				break;
		}
		this.AppendSeparatorAfter(this.month, true);
	}

	/// <summary>
	/// One character gives 'd'; wider parts give 'D' when the value is below 10 or the month is a
	/// zero-padded two-character part, so "15" beside month "03" gives 'D' and beside month "3"
	/// gives 'd'.
	/// </summary>
	private void AppendDay() {
		int width = this.partEnds[this.day] - this.partStarts[this.day];
		if (width == 1) {
			this.pattern.Append('d');
		} else if (this.partValues[this.day] < 10 || (this.month > -1 && this.partValues[this.month] < 10 && this.partEnds[this.month] - this.partStarts[this.month] == 2)) {
			this.pattern.Append('D');
		} else {
			this.pattern.Append('d');
		}
		this.AppendSeparatorAfter(this.day, true);
	}

	/// <summary>
	/// Tries the locale's own order first, then a fixed list of alternatives, stopping at the first
	/// TryDateOrder that leaves month set. DYM and MYD, the orders with the year in the middle, are
	/// tried only when the locale order is one of them.
	/// </summary>
	private void ResolveByDateOrder() {
		this.TryDateOrder(this.localeFormat.GetDateOrder());
		if (this.month > -1) {
			return;
		}
		DateOrder order = this.localeFormat.GetDateOrder();
		switch (order) {
			case DateOrder.MDY:
				this.TryDateOrder(DateOrder.DMY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YMD);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YDM);
				return;
			case DateOrder.DMY:
				this.TryDateOrder(DateOrder.MDY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YMD);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YDM);
				return;
			case DateOrder.YMD:
				this.TryDateOrder(DateOrder.MDY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.DMY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YDM);
				return;
			case DateOrder.YDM:
				this.TryDateOrder(DateOrder.DMY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YMD);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.MDY);
				return;
			case DateOrder.DYM:
				this.TryDateOrder(DateOrder.MYD);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.DMY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.MDY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YMD);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YDM);
				return;
			case DateOrder.MYD:
				this.TryDateOrder(DateOrder.DYM);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.DMY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.MDY);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YMD);
				if (this.month > -1) {
					return;
				}
				this.TryDateOrder(DateOrder.YDM);
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// Places year, month and day for one of the six orders, validates them with the day checked
	/// last because its limit depends on month and year, and appends in position order. On failure
	/// only month is reset to -1; the other two keep the trial positions until the next try
	/// overwrites them.
	/// </summary>
	private void TryDateOrder(DateOrder order) {
		switch (order) {
			case DateOrder.MDY:
				this.month = 0;
				this.day = 1;
				this.year = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay()) {
					this.month = -1;
					return;
				}
				this.AppendMonth();
				this.AppendDay();
				this.AppendYear();
				return;
			case DateOrder.DMY:
				this.day = 0;
				this.month = 1;
				this.year = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay()) {
					this.month = -1;
					return;
				}
				this.AppendDay();
				this.AppendMonth();
				this.AppendYear();
				return;
			case DateOrder.YMD:
				this.year = 0;
				this.month = 1;
				this.day = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay()) {
					this.month = -1;
					return;
				}
				this.AppendYear();
				this.AppendMonth();
				this.AppendDay();
				return;
			case DateOrder.YDM:
				this.year = 0;
				this.day = 1;
				this.month = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay()) {
					this.month = -1;
					return;
				}
				this.AppendYear();
				this.AppendDay();
				this.AppendMonth();
				return;
			case DateOrder.DYM:
				this.day = 0;
				this.year = 1;
				this.month = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay()) {
					this.month = -1;
					return;
				}
				this.AppendDay();
				this.AppendYear();
				this.AppendMonth();
				return;
			case DateOrder.MYD:
				this.month = 0;
				this.year = 1;
				this.day = 2;
				if (!this.IsValidYear() || !this.IsValidMonth() || !this.IsValidDay()) {
					this.month = -1;
					return;
				}
				this.AppendMonth();
				this.AppendYear();
				this.AppendDay();
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// Space, comma, hyphen, slash and the locale group separator end a ReadUnknown month match.
	/// </summary>
	private bool IsDateSeparator(char chr) {
		switch (chr) {
			case ' ':
			case ',':
			case '-':
			case '/':
				return true;
		}
		return chr == this.localeFormat.GetGroupSeparator();
	}

	/// <summary>
	/// Parses the section text with DateTimeHelper.ParseDateCulture, then finds which parts held
	/// the parsed year, month and day by comparing values with partValues, so the Append helpers
	/// can write the pattern in position order. A failed parse or mapping sets month to -1; on
	/// success year, month and day hold the parsed values.
	/// </summary>
	private void MatchCultureDate(int start, int end) {
		int parsedYear = -1;
		int parsedMonth = -1;
		int parsedDay = -1;
		try {
			string text = new string(this.chars, start, end - start);
			DateTime dateTime = DateTimeHelper.ParseDateCulture(text, this.culture);
			parsedYear = dateTime.Year;
			parsedMonth = dateTime.Month;
			parsedDay = dateTime.Day;
		} catch {
			// Any exception from the parse is treated as no match.
			this.month = -1;
			return;
		}

		// A part already claimed as the month must hold the parsed month; ResolveDayAndYear then
		// places day and year, comparing against the parsed values now held in those fields.
		if (this.month > -1) {
			if (parsedMonth != this.partValues[this.month]) {
				this.month = -1;
				return;
			}
			this.year = parsedYear;
			this.day = parsedDay;
			this.ResolveDayAndYear();
		} else {
			// From here the three fields hold parsed values, and each branch turns month, and
			// whichever others it places, back into part positions before appending.
			this.year = parsedYear;
			this.month = parsedMonth;
			this.day = parsedDay;
			// Three parts: a part equal to the parsed month is the month position when it is the
			// only one; when several parts share that value, the parsed day and whether the value
			// can also be a year decide, handing the layout to ResolveDayAndYear, AppendAroundYear
			// or ResolveWithDay.
			if (this.partCount > 2) {
				if (this.partValues[0] == this.month) {
					if (this.partValues[1] != this.month) {
						if (this.partValues[2] != this.month) {
							this.month = 0;
							this.ResolveDayAndYear();
							if (this.month < 0) {
								return;
							}
						} else if (this.day == this.month) {
							if (!this.IsYearValue(this.partValues[1])) {
								this.month = -1;
								return;
							}
							this.year = 1;
							this.AppendAroundYear();
						} else if (this.partValues[1] == this.day && this.IsYearValue(this.month)) {
							this.day = 1;
							this.ResolveWithDay();
						} else {
							this.month = -1;
							return;
						}
					} else if (this.partValues[2] == this.month) {
						if (this.day != this.month || !this.IsYearValue(this.month)) {
							this.month = -1;
							return;
						}
						// All three parts equal the parsed month, and the day equals it too: the
						// first part written with more than two characters becomes the year
						// position.
						for (int k = 0; k < 3; k++) {
							if (this.partEnds[k] - this.partStarts[k] > 2) {
								this.year = k;
								break;
							}
						}
						this.AppendAroundYear();
					} else if (this.day == this.month) {
						if (!this.IsYearValue(this.partValues[1])) {
							this.month = -1;
							return;
						}
						this.year = 1;
						this.AppendAroundYear();
					} else if (this.partValues[1] == this.day && this.IsYearValue(this.month)) {
						this.day = 1;
						this.ResolveWithDay();
					} else {
						this.month = -1;
						return;
					}
				} else if (this.partValues[1] == this.month) {
					if (this.partValues[2] == this.month) {
						if (this.day == this.month) {
							if (!this.IsYearValue(this.partValues[0])) {
								this.month = -1;
								return;
							}
							this.year = 0;
							this.AppendAroundYear();
						} else if (this.partValues[0] == this.day && this.IsYearValue(this.month)) {
							this.day = 0;
							this.ResolveWithDay();
						} else {
							this.month = -1;
							return;
						}
					} else {
						this.month = 1;
						this.ResolveDayAndYear();
						if (this.month < 0) {
							return;
						}
					}
				} else if (this.partValues[2] == this.month) {
					this.month = 2;
					this.ResolveDayAndYear();
					if (this.month < 0) {
						return;
					}
				} else {
					this.month = -1;
					return;
				}
			} else if (this.partCount == 2) {
				// Two parts with a parsed month of 1: a part holding 1 may be month or day, so the
				// parsed day and year decide, and when both parts are 1 the locale order picks
				// month-day or day-month.
				if (this.month == 1) {
					if (this.day == 1) {
						if (this.IsYearValue(this.partValues[0])) {
							this.year = 0;
							this.month = 1;
							this.AppendYear();
							this.AppendMonth();
						} else if (this.IsYearValue(this.partValues[1])) {
							this.year = 1;
							this.month = 0;
							this.AppendMonth();
							this.AppendYear();
						} else if (this.partValues[0] == 1 && this.partValues[1] == 1) {
							if (this.IsMonthBeforeDay()) {
								this.month = 0;
								this.day = 1;
								this.AppendMonth();
								this.AppendDay();
							} else {
								this.month = 1;
								this.day = 0;
								this.AppendDay();
								this.AppendMonth();
							}
						} else {
							this.month = -1;
							return;
						}
					} else if (this.partValues[0] == this.day) {
						this.day = 0;
						if (this.IsYearValue(this.partValues[1])) {
							this.year = 1;
							this.AppendDay();
							this.AppendYear();
						} else if (this.partValues[1] == this.month) {
							this.month = 1;
							this.AppendDay();
							this.AppendMonth();
						} else {
							this.month = -1;
							return;
						}
					} else if (this.partValues[1] == this.day) {
						this.day = 1;
						if (this.IsYearValue(this.partValues[0])) {
							this.year = 0;
							this.AppendYear();
							this.AppendDay();
						} else if (this.partValues[0] == this.month) {
							this.month = 0;
							this.AppendMonth();
							this.AppendDay();
						} else {
							this.month = -1;
							return;
						}
					} else {
						this.month = -1;
						return;
					}
				} else if (this.partValues[0] == this.month) {
					// Otherwise the part equal to the parsed month fixes the month position, and
					// ResolveDayAndYear places the other part as day or year.
					this.month = 0;
					this.ResolveDayAndYear();
				} else if (this.partValues[1] == this.month) {
					this.month = 1;
					this.ResolveDayAndYear();
				} else {
					this.month = -1;
					return;
				}
			}
		}

		// The positions have served the pattern, so the fields now take the parsed values, and the
		// text after the last part is appended raw, without the quoting AppendLiteral applies.
		if (this.month > -1) {
			this.year = parsedYear;
			this.month = parsedMonth;
			this.day = parsedDay;
			this.pattern.Append(this.chars, this.partEnds[this.partCount - 1], end - this.partEnds[this.partCount - 1]);
		}
	}

	/// <summary>
	/// The time counterpart of MatchCultureDate. It maps the parsed hour, minute and second back
	/// onto part positions, handling repeated values by elimination, and ends with the parsed
	/// values when minute stays valid. A parse failure sets minute to -1.
	/// </summary>
	private void MatchCultureTime(int start, int end) {
		int parsedHour = -1;
		int parsedMinute = -1;
		int parsedSecond = -1;
		try {
			string text = new string(this.chars, start, end - start);
			DateTime dateTime = DateTimeHelper.ParseDateCulture(text, this.culture);
			parsedHour = dateTime.Hour;
			parsedMinute = dateTime.Minute;
			parsedSecond = dateTime.Second;
		} catch {
			this.minute = -1;
			return;
		}
		// Three parts: which parsed values coincide decides the approach, and claims made while
		// scanning are honoured where present.
		if (this.partCount > 2) {
			// All three parsed values equal: every part must hold that value, so only claims and
			// elimination can place them; with nothing claimed the order is hour, minute, second.
			if (parsedHour == parsedMinute) {
				if (parsedHour == parsedSecond) {
					for (int k = 0; k < this.partCount; k++) {
						if (this.partValues[k] != parsedHour) {
							this.minute = -1;
							return;
						}
					}
					switch (this.hour) {
						case 0:
							switch (this.minute) {
								case 1:
									if (this.second < 0) {
										this.second = 2;
									} else if (this.second != 2) {
										this.minute = -1;
										return;
									}
									this.AppendHour();
									this.AppendMinute();
									this.AppendSecond();
									break;
								case 2:
									if (this.second < 0) {
										this.second = 1;
									} else if (this.second != 1) {
										this.minute = -1;
										return;
									}
									this.AppendHour();
									this.AppendSecond();
									this.AppendMinute();
									break;
								default:
									if (this.second == 1) {
										this.minute = 2;
										this.AppendHour();
										this.AppendSecond();
										this.AppendMinute();
										break;
									}
									this.minute = 1;
									this.second = 2;
									this.AppendHour();
									this.AppendMinute();
									this.AppendSecond();
									break;
							}
							break;
						case 1:
							switch (this.minute) {
								case 0:
									if (this.second < 0) {
										this.second = 2;
									} else if (this.second != 2) {
										this.minute = -1;
										return;
									}
									this.AppendMinute();
									this.AppendHour();
									this.AppendSecond();
									break;
								case 2:
									if (this.second < 0) {
										this.second = 0;
									} else if (this.second != 0) {
										this.minute = -1;
										return;
									}
									this.AppendSecond();
									this.AppendHour();
									this.AppendMinute();
									break;
								default:
									if (this.second == 0) {
										this.minute = 2;
										this.AppendSecond();
										this.AppendHour();
										this.AppendMinute();
										break;
									}
									this.minute = 0;
									this.second = 2;
									this.AppendMinute();
									this.AppendHour();
									this.AppendSecond();
									break;
							}
							break;
						case 2:
							switch (this.minute) {
								case 0:
									if (this.second < 0) {
										this.second = 1;
									} else if (this.second != 1) {
										this.minute = -1;
										return;
									}
									this.AppendMinute();
									this.AppendSecond();
									this.AppendHour();
									break;
								case 1:
									if (this.second < 0) {
										this.second = 0;
									} else if (this.second != 0) {
										this.minute = -1;
										return;
									}
									this.AppendSecond();
									this.AppendMinute();
									this.AppendHour();
									break;
								default:
									if (this.second == 0) {
										this.minute = 1;
										this.AppendSecond();
										this.AppendMinute();
										this.AppendHour();
										break;
									}
									this.minute = 0;
									this.second = 1;
									this.AppendMinute();
									this.AppendSecond();
									this.AppendHour();
									break;
							}
							break;
						default:
							switch (this.minute) {
								case 0:
									switch (this.second) {
										case 0:
											this.minute = -1;
											return;
										case 2:
											this.hour = 1;
											this.AppendMinute();
											this.AppendHour();
											this.AppendSecond();
											break;
										default:
											this.second = 1;
											this.hour = 2;
											this.AppendMinute();
											this.AppendSecond();
											this.AppendHour();
											break;
									}
									break;
								case 1:
									switch (this.second) {
										case 1:
											this.minute = -1;
											return;
										case 0:
											this.hour = 2;
											this.AppendSecond();
											this.AppendMinute();
											this.AppendHour();
											break;
										default:
											this.second = 2;
											this.hour = 0;
											this.AppendHour();
											this.AppendMinute();
											this.AppendSecond();
											break;
									}
									break;
								case 2:
									switch (this.second) {
										case 2:
											this.minute = -1;
											return;
										case 0:
											this.hour = 1;
											this.AppendSecond();
											this.AppendHour();
											this.AppendMinute();
											break;
										default:
											this.second = 1;
											this.hour = 0;
											this.AppendHour();
											this.AppendSecond();
											this.AppendMinute();
											break;
									}
									break;
								default:
									this.AppendTimeFromSecond();
									break;
							}
							break;
					}
				} else {
					// Hour equals minute but not second: exactly one part position may hold the
					// parsed second, every other part must hold the shared value, and
					// AppendTimeFromSecond places hour and minute around it.
					for (int l = 0; l < this.partCount; l++) {
						if (this.partValues[l] == parsedSecond) {
							if (this.second < 0) {
								this.second = l;
							} else if (this.second != l) {
								this.minute = -1;
								return;
							}
						} else if (this.partValues[l] != parsedHour) {
							this.minute = -1;
							return;
						}
					}
					if (this.second < 0) {
						this.minute = -1;
						return;
					}
					this.AppendTimeFromSecond();
				}
			} else if (parsedHour == parsedSecond) {
				// Hour equals second but not minute: the part holding the parsed minute gives the
				// minute position, the others must hold the shared value, and AppendTimeFromMinute
				// places the rest.
				for (int m = 0; m < this.partCount; m++) {
					if (this.partValues[m] == parsedMinute) {
						if (this.minute < 0) {
							this.minute = m;
						} else if (this.minute != m) {
							this.minute = -1;
							return;
						}
					} else if (this.partValues[m] != parsedHour) {
						this.minute = -1;
						return;
					}
				}
				if (this.minute < 0) {
					this.minute = -1;
					return;
				}
				this.AppendTimeFromMinute();
			} else {
				// Hour differs from minute and second: each part is matched to the first of hour,
				// minute and second whose parsed value it equals, a part matching none fails, and
				// AppendTimeParts checks the positions and appends.
				for (int index = 0; index < this.partCount; index++) {
					if (this.partValues[index] == parsedHour) {
						if (this.hour < 0) {
							this.hour = index;
						} else if (this.hour != index) {
							this.minute = -1;
							return;
						}
					} else if (this.partValues[index] == parsedMinute) {
						if (this.minute < 0) {
							this.minute = index;
						} else if (this.minute != index) {
							this.minute = -1;
							return;
						}
					} else {
						if (this.partValues[index] != parsedSecond) {
							this.minute = -1;
							return;
						}
						if (this.second < 0) {
							this.second = index;
						} else if (this.second != index) {
							this.minute = -1;
							return;
						}
					}
				}
				this.AppendTimeParts();
			}
		} else if (this.partCount > 1) {
			// Two parts cannot hold three fields, so several branches below require the field left
			// without a part to have parsed as 0.
			if (parsedHour == parsedMinute) {
				if (parsedSecond == parsedHour) {
					// All parsed values equal: accepted only when they are 0 and both parts are 0,
					// with positions following any claims and otherwise hour then minute.
					if (parsedHour != 0 || this.partValues[0] != 0 || this.partValues[1] != 0) {
						this.minute = -1;
						return;
					}
					switch (this.hour) {
						case 0:
							switch (this.minute) {
								case 0:
									this.minute = -1;
									return;
								case 1:
									this.AppendHour();
									this.AppendMinute();
									break;
								default:
									switch (this.second) {
										case 0:
											this.minute = -1;
											return;
										case 1:
											this.AppendHour();
											this.AppendSecond();
											break;
										default:
											this.minute = 1;
											this.AppendHour();
											this.AppendMinute();
											break;
									}
									break;
							}
							break;
						case 1:
							switch (this.minute) {
								case 1:
									this.minute = -1;
									return;
								case 0:
									this.AppendMinute();
									this.AppendHour();
									break;
								default:
									switch (this.second) {
										case 1:
											this.minute = -1;
											return;
										case 0:
											this.AppendSecond();
											this.AppendHour();
											break;
										default:
											this.minute = 0;
											this.AppendMinute();
											this.AppendHour();
											break;
									}
									break;
							}
							break;
						default:
							switch (this.minute) {
								case 0:
									if (this.second == 0) {
										this.minute = -1;
										return;
									}
									this.second = 1;
									this.AppendMinute();
									this.AppendSecond();
									break;
								case 1:
									switch (this.second) {
										case 1:
											this.minute = -1;
											return;
										case 0:
											this.AppendSecond();
											this.AppendMinute();
											break;
										default:
											this.hour = 0;
											this.AppendHour();
											this.AppendMinute();
											break;
									}
									break;
								default:
									switch (this.second) {
										case 0:
											this.minute = 1;
											this.AppendSecond();
											this.AppendMinute();
											break;
										case 1:
											this.minute = 0;
											this.AppendMinute();
											this.AppendSecond();
											break;
										default:
											this.hour = 0;
											this.minute = 1;
											this.AppendHour();
											this.AppendMinute();
											break;
									}
									break;
							}
							break;
					}
				} else {
					// Hour equals minute: with a parsed second of 0 both parts must hold the
					// shared value and become hour and minute; otherwise the parts are split
					// between the shared value and the parsed second.
					if (parsedSecond == 0) {
						if (this.second > -1 || this.partValues[0] != parsedHour || this.partValues[1] != parsedHour) {
							this.minute = -1;
							return;
						}
						if (this.hour < 0) {
							if (this.minute < 0) {
								this.hour = 0;
								this.minute = 1;
							} else {
								this.hour = 1 - this.minute;
							}
						}
					} else if (this.hour < 0) {
						for (int n = 0; n < this.partCount; n++) {
							if (this.partValues[n] == parsedMinute) {
								if (this.minute < 0) {
									this.minute = n;
								} else if (this.minute != n) {
									this.minute = -1;
									return;
								}
							} else {
								if (this.partValues[n] != parsedSecond) {
									this.minute = -1;
									return;
								}
								if (this.second < 0) {
									this.second = n;
								} else if (this.second != n) {
									this.minute = -1;
									return;
								}
							}
						}
					} else {
						if (this.minute > -1 || this.partValues[this.hour] != parsedHour) {
							this.minute = -1;
							return;
						}
						if (this.second < 0) {
							this.second = 1 - this.hour;
						} else if (this.second != 1 - this.hour) {
							this.minute = -1;
							return;
						}
						if (this.partValues[this.second] != parsedSecond) {
							this.minute = -1;
							return;
						}
					}
					this.AppendTimeParts();
				}
			} else if (parsedSecond == parsedHour) {
				// Second equals hour: with a parsed minute of 0 both parts must hold that value
				// and become hour and second; otherwise the parts are split between hour and
				// minute, or between second and minute when the second was claimed.
				if (parsedMinute == 0) {
					if (this.minute > -1 || this.partValues[0] != parsedHour || this.partValues[1] != parsedHour) {
						this.minute = -1;
						return;
					}
					if (this.second < 0) {
						if (this.hour < 0) {
							this.minute = -1;
							return;
						}
						this.second = 1 - this.hour;
					} else if (this.hour < 0) {
						this.hour = 1 - this.second;
					} else if (this.hour != 1 - this.second) {
						this.minute = -1;
						return;
					}
				} else if (this.second < 0) {
					for (int p = 0; p < this.partCount; p++) {
						if (this.partValues[p] == parsedHour) {
							if (this.hour < 0) {
								this.hour = p;
							} else if (this.hour != p) {
								this.minute = -1;
								return;
							}
						} else {
							if (this.partValues[p] != parsedMinute) {
								this.minute = -1;
								return;
							}
							if (this.minute < 0) {
								this.minute = p;
							} else if (this.minute != p) {
								this.minute = -1;
								return;
							}
						}
					}
				} else {
					if (this.hour > -1 || this.partValues[this.second] != parsedSecond) {
						this.minute = -1;
						return;
					}
					if (this.minute < 0) {
						this.minute = 1 - this.second;
					} else if (this.minute != 1 - this.second) {
						this.minute = -1;
						return;
					}
					if (this.partValues[this.minute] != parsedMinute) {
						this.minute = -1;
						return;
					}
				}
				this.AppendTimeParts();
			} else if (parsedHour == 0) {
				if (this.hour > -1) {
					this.minute = -1;
					return;
				}
				if (this.minute >= 0) {
					this.second = 1 - this.minute;
				} else {
					this.minute = 0;
					this.second = 1;
				}
			} else {
				// One part must equal the parsed hour; the other takes whichever of minute and
				// second is non-zero, or the minute when both are 0 and that part is 0.
				if (this.hour < 0) {
					if (this.partValues[0] == parsedHour) {
						this.hour = 0;
					} else {
						if (this.partValues[1] != parsedHour) {
							this.minute = -1;
							return;
						}
						this.hour = 1;
					}
				} else if (this.partValues[this.hour] != parsedHour) {
					this.minute = -1;
					return;
				}
				if (parsedMinute != 0) {
					if (parsedSecond != 0 || this.second > -1 || this.partValues[1 - this.hour] != parsedMinute) {
						this.minute = -1;
						return;
					}
					if (this.minute < 0) {
						this.minute = 1 - this.hour;
					} else if (this.minute != 1 - this.hour) {
						this.minute = -1;
						return;
					}
				} else if (parsedSecond != 0) {
					if (this.minute > -1 || this.partValues[1 - this.hour] != parsedSecond) {
						this.minute = -1;
						return;
					}
					if (this.second < 0) {
						this.second = 1 - this.hour;
					} else if (this.second != 1 - this.hour) {
						this.minute = -1;
						return;
					}
				} else {
					if (this.partValues[1 - this.hour] != 0) {
						this.minute = -1;
						return;
					}
					if (this.second < 0) {
						if (this.minute < 0) {
							this.minute = 1 - this.hour;
						} else if (this.minute != 1 - this.hour) {
							this.minute = -1;
							return;
						}
					} else if (this.second != 1 - this.hour) {
						this.minute = -1;
						return;
					}
				}
			}
		}
		if (this.minute > -1) {
			this.hour = parsedHour;
			this.minute = parsedMinute;
			this.second = parsedSecond;
		}
	}

	/// <summary>
	/// Given the second's position, puts minute and hour in the remaining positions in a fixed
	/// order and appends in position order; any other second index resets all three to hour 0,
	/// minute 1, second 2.
	/// </summary>
	private void AppendTimeFromSecond() {
		switch (this.second) {
			case 0:
				this.minute = 1;
				this.hour = 2;
				this.AppendSecond();
				this.AppendMinute();
				this.AppendHour();
				return;
			case 1:
				this.minute = 0;
				this.hour = 2;
				this.AppendMinute();
				this.AppendSecond();
				this.AppendHour();
				return;
			default:
				this.hour = 0;
				this.minute = 1;
				this.second = 2;
				this.AppendHour();
				this.AppendMinute();
				this.AppendSecond();
				return;
		}
	}

	/// <summary>
	/// Given the minute's position, puts second and hour in the remaining positions and appends in
	/// position order; an index outside 0 to 2 falls back to hour 0, minute 1, second 2.
	/// </summary>
	private void AppendTimeFromMinute() {
		switch (this.minute) {
			case 0:
				this.second = 1;
				this.hour = 2;
				this.AppendMinute();
				this.AppendSecond();
				this.AppendHour();
				return;
			case 1:
				this.hour = 0;
				this.minute = 1;
				this.second = 2;
				this.AppendHour();
				this.AppendMinute();
				this.AppendSecond();
				return;
			case 2:
				this.second = 0;
				this.hour = 1;
				this.AppendSecond();
				this.AppendHour();
				this.AppendMinute();
				return;
			default:
				this.hour = 0;
				this.minute = 1;
				this.second = 2;
				this.AppendHour();
				this.AppendMinute();
				this.AppendSecond();
				return;
		}
	}

	/// <summary>
	/// With the month position known and year and day holding parsed values, finds the other part
	/// equal to the parsed day and checks the remaining part against the parsed year with
	/// IsYearValue, then rewrites year and day as positions and appends. Any mismatch sets month to
	/// -1; other month indices leave everything untouched.
	/// </summary>
	private void ResolveDayAndYear() {
		// When both other parts equal the parsed day and that value also matches the year,
		// ResolveWithMonth uses widths and the locale order to separate them.
		if (this.partCount > 2) {
			switch (this.month) {
				case 0:
					if (this.partValues[1] == this.day) {
						if (this.partValues[2] == this.day) {
							if (this.IsYearValue(this.day)) {
								this.ResolveWithMonth();
								return;
							}
							this.month = -1;
							return;
						} else {
							if (this.IsYearValue(this.partValues[2])) {
								this.day = 1;
								this.year = 2;
								this.AppendMonth();
								this.AppendDay();
								this.AppendYear();
								return;
							}
							this.month = -1;
							return;
						}
					} else if (this.partValues[2] == this.day) {
						if (this.IsYearValue(this.partValues[1])) {
							this.year = 1;
							this.day = 2;
							this.AppendMonth();
							this.AppendYear();
							this.AppendDay();
							return;
						}
						this.month = -1;
						return;
					} else {
						this.month = -1;
						return;
					}
				case 1:
					if (this.partValues[0] == this.day) {
						if (this.partValues[2] == this.day) {
							if (this.IsYearValue(this.day)) {
								this.ResolveWithMonth();
								return;
							}
							this.month = -1;
							return;
						} else {
							if (this.IsYearValue(this.partValues[2])) {
								this.day = 0;
								this.year = 2;
								this.AppendDay();
								this.AppendMonth();
								this.AppendYear();
								return;
							}
							this.month = -1;
							return;
						}
					} else if (this.partValues[2] == this.day) {
						if (this.IsYearValue(this.partValues[0])) {
							this.year = 0;
							this.day = 2;
							this.AppendYear();
							this.AppendMonth();
							this.AppendDay();
							return;
						}
						this.month = -1;
						return;
					} else {
						this.month = -1;
						return;
					}
				case 2:
					if (this.partValues[0] == this.day) {
						if (this.partValues[1] == this.day) {
							if (this.IsYearValue(this.day)) {
								this.ResolveWithMonth();
								return;
							}
							this.month = -1;
							return;
						} else {
							if (this.IsYearValue(this.partValues[1])) {
								this.day = 0;
								this.year = 1;
								this.AppendDay();
								this.AppendYear();
								this.AppendMonth();
								return;
							}
							this.month = -1;
							return;
						}
					} else if (this.partValues[1] == this.day) {
						if (this.IsYearValue(this.partValues[0])) {
							this.year = 0;
							this.day = 1;
							this.AppendYear();
							this.AppendDay();
							this.AppendMonth();
							return;
						}
						this.month = -1;
						return;
					} else {
						this.month = -1;
						return;
					}
				default:
					return;
			}
		} else {
			switch (this.month) {
				case 0:
					if (this.partValues[1] == this.day) {
						// The other part equal to the parsed day is read as the day, except when
						// that value is 1, also matches the parsed year and is written with more
						// than two characters; then it is the year and no day position is kept.
						if (this.day == 1 && this.IsYearValue(this.day) && this.partEnds[1] - this.partStarts[1] > 2) {
							this.year = 1;
							this.day = -1;
							this.AppendMonth();
							this.AppendYear();
							return;
						}
						this.day = 1;
						this.year = -1;
						this.AppendMonth();
						this.AppendDay();
						return;
					} else {
						if (this.IsYearValue(this.partValues[1])) {
							this.year = 1;
							this.day = -1;
							this.AppendMonth();
							this.AppendYear();
							return;
						}
						this.month = -1;
						return;
					}
				case 1:
					if (this.partValues[0] == this.day) {
						if (this.day == 1 && this.IsYearValue(this.day) && this.partEnds[0] - this.partStarts[0] > 2) {
							this.year = 0;
							this.day = -1;
							this.AppendYear();
							this.AppendMonth();
							return;
						}
						this.day = 0;
						this.year = -1;
						this.AppendDay();
						this.AppendMonth();
						return;
					} else {
						if (this.IsYearValue(this.partValues[0])) {
							this.year = 0;
							this.day = -1;
							this.AppendYear();
							this.AppendMonth();
							return;
						}
						this.month = -1;
						return;
					}
			}
		}
	}

	/// <summary>
	/// Here this.year holds the parsed year, not a position; a value also matches when it equals
	/// that year less GetBufferSize(), so with a size of 1900 a part of 95 matches a parsed 1995.
	/// </summary>
	private bool IsYearValue(int value) {
		return value == this.year || value == this.year - this.options.GetBufferSize();
	}

	/// <summary>
	/// With the year position known, puts month and day in the other two positions, month first
	/// when IsMonthBeforeDay holds, and appends all three in position order; a year index outside 0
	/// to 2 falls back to ResolveByDateOrder.
	/// </summary>
	private void AppendAroundYear() {
		switch (this.year) {
			case 0:
				this.AppendYear();
				if (this.IsMonthBeforeDay()) {
					this.month = 1;
					this.day = 2;
					this.AppendMonth();
					this.AppendDay();
					return;
				}
				this.day = 1;
				this.month = 2;
				this.AppendDay();
				this.AppendMonth();
				return;
			case 1:
				if (this.IsMonthBeforeDay()) {
					this.month = 0;
					this.day = 2;
					this.AppendMonth();
					this.AppendYear();
					this.AppendDay();
					return;
				}
				this.day = 0;
				this.month = 2;
				this.AppendDay();
				this.AppendYear();
				this.AppendMonth();
				return;
			case 2:
				if (this.IsMonthBeforeDay()) {
					this.month = 0;
					this.day = 1;
					this.AppendMonth();
					this.AppendDay();
				} else {
					this.day = 0;
					this.month = 1;
					this.AppendDay();
					this.AppendMonth();
				}
				this.AppendYear();
				return;
			default:
				this.ResolveByDateOrder();
				break;
		}
	}

	/// <summary>
	/// Used when the two non-month parts hold the same value and so cannot be told apart by value.
	/// </summary>
	private void ResolveWithMonth() {
		this.year = -1;
		this.day = -1;
		// A single non-month part wider than two characters is the year; two such parts cancel out
		// and leave the year unplaced.
		for (int i = 0; i < 3; i++) {
			if (i != this.month && this.partEnds[i] - this.partStarts[i] > 2) {
				if (this.year < 0) {
					this.year = i;
				} else {
					this.year = -1;
					break;
				}
			}
		}
		if (this.year > -1) {
			// Positions 0, 1 and 2 sum to 3, so the day is whatever is left: month at 1 and year
			// at 2 give day 3 - 2 - 1 = 0.
			this.day = 3 - this.year - this.month;
			this.AppendDateInOrder();
			return;
		}
		// No width clue: the locale date order decides where year and day go around the month.
		switch (this.month) {
			case 0:
				this.AppendMonth();
				if (this.localeFormat.GetDateOrder() == DateOrder.MYD) {
					this.year = 1;
					this.day = 2;
					this.AppendYear();
					this.AppendDay();
					return;
				}
				this.day = 1;
				this.year = 2;
				this.AppendDay();
				this.AppendYear();
				return;
			case 1:
				DateOrder order = this.localeFormat.GetDateOrder();
				switch (order) {
					case DateOrder.YMD:
					case DateOrder.YDM:
					case DateOrder.MYD:
						this.year = 0;
						this.day = 2;
						this.AppendYear();
						this.AppendMonth();
						this.AppendDay();
						return;
					default:
						this.day = 0;
						this.year = 2;
						this.AppendDay();
						this.AppendMonth();
						this.AppendYear();
						return;
				}
			case 2:
				switch (this.localeFormat.GetDateOrder()) {
					case DateOrder.DMY:
					case DateOrder.MDY:
					case DateOrder.DYM:
						this.day = 0;
						this.year = 1;
						this.AppendDay();
						this.AppendYear();
						break;
					default:
						this.year = 0;
						this.day = 1;
						this.AppendYear();
						this.AppendDay();
						break;
				}
				this.AppendMonth();
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// The day-side counterpart of ResolveWithMonth: a single other part wider than two characters
	/// is the year, the month takes the position left over, and otherwise the locale order decides.
	/// </summary>
	private void ResolveWithDay() {
		this.year = -1;
		this.month = -1;
		for (int i = 0; i < 3; i++) {
			if (i != this.day && this.partEnds[i] - this.partStarts[i] > 2) {
				if (this.year < 0) {
					this.year = i;
				} else {
					this.year = -1;
					break;
				}
			}
		}
		if (this.year > -1) {
			this.month = 3 - this.year - this.day;
			this.AppendDateInOrder();
			return;
		}
		switch (this.day) {
			case 0:
				this.AppendDay();
				if (this.localeFormat.GetDateOrder() == DateOrder.DYM) {
					this.year = 1;
					this.month = 2;
					this.AppendYear();
					this.AppendMonth();
					return;
				}
				this.month = 1;
				this.year = 2;
				this.AppendMonth();
				this.AppendYear();
				return;
			case 1:
				DateOrder order = this.localeFormat.GetDateOrder();
				if (order == DateOrder.YDM) {
					this.year = 0;
					this.month = 2;
					this.AppendYear();
					this.AppendDay();
					this.AppendMonth();
					return;
				}
				this.month = 0;
				this.year = 2;
				this.AppendMonth();
				this.AppendDay();
				this.AppendYear();
				return;
			case 2:
				if (this.localeFormat.GetDateOrder() == DateOrder.MYD) {
					this.month = 0;
					this.year = 1;
					this.AppendMonth();
					this.AppendYear();
				} else {
					this.year = 0;
					this.month = 1;
					this.AppendYear();
					this.AppendMonth();
				}
				this.AppendDay();
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// Returns the format stored on result, which after a successful GetValue is the pattern built
	/// during that call.
	/// </summary>
	public string GetKey() {
		return this.result.GetFormat();
	}
}
