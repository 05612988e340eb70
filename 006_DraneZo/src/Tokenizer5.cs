/// <summary>
/// Splits a string into tokens one call at a time. Each Next() skips whitespace and sets TokenKind,
/// TokenText and, for numbers, NumberLength, with TokenKind 0 at the end of input. Single
/// punctuation characters give kinds 2, 3, 4, 8, 9 and 13, and quoted text gives 5. Names give 1,
/// or 7 when the next non-whitespace character is an opening parenthesis, and two fixed words give
/// 10 and 11. Numbers give 14 with a percent sign, 12 with a trailing name, 16 with a decimal point
/// and 17 otherwise, while '#' with name characters gives 15 or 1; malformed input throws
/// LabelledItem.
/// </summary>
internal class Tokenizer5
{
    protected int TokenKind; // Type of the current symbol.
    protected string TokenText; // Source symbol with possible unquoted names.
    protected int NumberLength;
    private int start; // Start of the current symbol.
    private string source; // The source string being tokenized.
    private int position; // Current position.
    private int length; // Length of the source string.

    internal Tokenizer5(string a)
    {
        this.source = a;
        this.length = a.Length;
    }

    internal void Next()
    {
        this.TokenText = null;
        // start marks where TokenText begins. Whitespace moves it forward, so it points at the
        // first character of the current token.
        this.start = position;

        while (true)
        {
            if (this.position >= this.length)
            {
                this.TokenKind = 0;
                return;
            }
            char b = this.source[this.position++];
            switch (b)
            {
                default:
                    // The character is pushed back so that ReadName starts on it. If ReadName
                    // consumes nothing, the character cannot start a name and an exception is
                    // thrown.
                    position--;
                    ReadName();
                    if (position == start)
                        throw new LabelledItem(StringDecoder2.GetString(1579541600));
                    TokenText = StringSlicer.Slice(source, start, position);
                    if (this.TokenText.Equals(StringDecoder2.GetString(1580385072)))
                    {
                        TokenKind = 10;
                        return;
                    }
                    if (TokenText.Equals(StringDecoder2.GetString(1580719891)))
                    {
                        TokenKind = 11;
                        return;
                    }
                    // A name followed by '(' becomes kind 7 and the parenthesis is consumed, so no
                    // separate kind 3 token follows it.
                    if (IsFunctionStart())
                    {
                        TokenKind = 7;
                        return;
                    }
                    TokenKind = 1;
                    return;
                case ' ':
                case '\t':
                case '\n':
                case '\r':
                    start = position;
                    break;
                case ',':
                    TokenKind = 13;
                    return;
                case '(':
                    TokenKind = 3;
                    return;
                case ')':
                    TokenKind = 4;
                    return;
                case '-':
                    TokenKind = 9;
                    return;
                case '+':
                    TokenKind = 8;
                    return;
                case '*':
                    TokenKind = 2;
                    return;
                case '\'':
                case '"':
                    // The next occurrence of the same quote character closes the string, and
                    // TokenText excludes both quotes. On an unterminated string, position is set
                    // just past the opening quote before throwing.
                    this.position = source.IndexOf(b, this.position);
                    if (this.position < 0)
                    {
                        this.position = start + 1;
                        throw new LabelledItem(StringDecoder2.GetString(1579541588));
                    }
                    this.TokenText = StringSlicer.Slice(this.source, this.start + 1, this.position++);
                    this.TokenKind = 5;
                    return;
                case '0': // '\u0030'
                case '1': // '\u0031'
                case '2': // '\u0032'
                case '3': // '\u0033'
                case '4': // '\u0034'
                case '5': // '\u0035'
                case '6': // '\u0036'
                case '7': // '\u0037'
                case '8': // '\u0038'
                case '9': // '\u0039'
                    SkipDigits();
                    bool flag;
                    // A point after the integer part sets flag even if no digit follows it.
                    if (position < length && source[position] == '.')
                    {
                        position++;
                        flag = true;
                        if (position < length && IsDigit(source[position]))
                        {
                            position++;
                            SkipDigits();
                        }
                    }
                    else
                        flag = false;
                    if (position < length && source[position] == '%')
                    {
                        position++;
                        TokenKind = 14;
                    }
                    else
                    {
                        // NumberLength first holds the start offset, then the length of any name
                        // that directly follows the number. A trailing 2-character name gives 2
                        // and kind 12. With no trailing name, the kind is 16 if a point was seen
                        // and 17 otherwise.
                        NumberLength = position;
                        ReadName();
                        NumberLength = position - NumberLength;
                        TokenKind = NumberLength > 0 ? 12 : flag ? 16 : 17;
                    }
                    TokenText = StringSlicer.Slice(source, start, position);
                    return;
                case '.':
                    ReadFraction();
                    return;
                case '#':
                    ReadHash();
                    return;
            }
        }
    }

    /// <summary>
    /// Handles a token that starts with '.'. A digit must follow, or it throws. The rest follows
    /// the number rules, except that kind 17 cannot arise because a point was already seen.
    /// </summary>
    private void ReadFraction()
    {
        if (position < length && IsDigit(source[position]))
        {
            position++;
            SkipDigits();
            if (position < length && source[position] == '%')
            {
                position++;
                TokenKind = 14;
            }
            else
            {
                NumberLength = position;
                ReadName();
                NumberLength = position - NumberLength;
                TokenKind = NumberLength > 0 ? 12 : 16;
            }
            TokenText = StringSlicer.Slice(source, start, position);
            return;
        }
        throw new LabelledItem(StringDecoder2.GetString(1579541512));
    }

    /// <summary>
    /// '#' must be followed by a name character, which is consumed even if it is not a hex digit,
    /// and then hex digits are skipped. num counts the characters after '#'. Counts divisible by 3
    /// or 4, such as 3, 4, 6 or 8, give kind 15. Other counts, such as 5, continue over any name
    /// characters and give kind 1.
    /// </summary>
    private void ReadHash()
    {
        if (position < length && IsNameChar(source[position]))
        {
            ++position;
            this.SkipHexDigits();
            int num = position - start - 1;
            if (num % 3 == 0 || num % 4 == 0)
            {
                TokenKind = 15;
            }
            else
            {
                if (position < length && IsNameChar(source[position]))
                    ReadNameChars();
                TokenKind = 1;
            }
            TokenText = StringSlicer.Slice(source, start, position);
        }
        else
            throw new LabelledItem(StringDecoder2.GetString(1579541548));
    }

    private void ReadName()
    {
        if (position >= length || !IsNameStart(source[position]))
            return;
        ReadNameChars();
    }

    /// <summary>
    /// Always advances at least once, so callers check the first character themselves.
    /// </summary>
    private void ReadNameChars()
    {
        do
        {
            position++;
        }
        while (position < length && IsNameChar(source[position]));
    }

    private void SkipDigits()
    {
        while (this.position < this.length && IsDigit(this.source[this.position]))
            ++this.position;
    }

    private void SkipHexDigits()
    {
        while (this.position < this.length && IsHexDigit(this.source[this.position]))
            ++this.position;
    }

    /// <summary>
    /// Looks past whitespace after a name, and only a '(' counts. On a match, position moves just
    /// past the '('; otherwise position is unchanged.
    /// </summary>
    private bool IsFunctionStart()
    {
        for (int index = this.position; index < this.length; ++index)
        {
            switch (source[index])
            {
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    continue;
                case '(':
                    position = index + 1;
                    return true;
                default:
                    return false;
            }
        }
        return false;
    }

    private static bool IsDigit(char a)
    {
        return StringDecoder2.GetString(1581028527).IndexOf(a) >= 0;
    }

    private static bool IsHexDigit(char a)
    {
        return StringDecoder2.GetString(1579541552).IndexOf(a) >= 0;
    }

    private static bool IsWhitespace(char a)
    {
        switch (a)
        {
            case '\t':
            case ' ':
            case '\n':
            case '\r':
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Any character at or above 128 counts as a name start, in addition to one decoded set.
    /// IsNameChar adds a second set, whose characters are accepted only after the first character.
    /// </summary>
    private static bool IsNameStart(char a)
    {
        return StringDecoder2.GetString(1579541719).IndexOf(a) >= 0 || a >= 128;
    }

    private static bool IsNameChar(char a)
    {
        return StringDecoder2.GetString(1579541719).IndexOf(a) >= 0 || StringDecoder2.GetString(1579541659).IndexOf(a) >= 0 || a >= 128;
    }
}
