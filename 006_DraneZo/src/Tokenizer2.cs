/// <summary>
/// Splits a string into tokens, one per NextToken call: whitespace is skipped, then tokenType is
/// set, plus tokenValue for strings, numbers, hashes and names, with position left just past the
/// token and type 0 meaning end of input. The private Read helpers only advance position and rely
/// on callers having checked the first character; the Is tests classify characters by looked-up
/// sets, with every code from 0x80 up counting as a name character. Malformed input raises
/// EvaluationException.
/// </summary>
internal class Tokenizer2
{
    protected int tokenType;

    protected string tokenValue;

    protected int TokenLength;

    private int tokenStart;

    private string text;

    private int position;

    private int length;

    internal Tokenizer2(string data)
    {
        this.text = data;
        this.length = data.Length;
    }

    internal void NextToken()
    {
        this.tokenValue = null;
        this.tokenStart = this.position;
        while (true)
        {
            if (this.position >= this.length)
            {
                this.tokenType = 0;
                return;
            }
            char c = this.text[this.position++];
            switch (c)
            {
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    // Whitespace is skipped by moving tokenStart past it, so the token text begins
                    // at its first real character.
                    this.tokenStart = this.position;
                    continue;
                case ',':
                    this.tokenType = 13;
                    return;
                case '+':
                    this.tokenType = 8;
                    return;
                case '-':
                    this.tokenType = 9;
                    return;
                case '(':
                    this.tokenType = 3;
                    return;
                case ')':
                    this.tokenType = 4;
                    return;
                case '"':
                case '\'':
                    {
                        // Finds the next occurrence of the same quote character, with no escapes;
                        // for 'ab' at offset 0 the search starts at 1 and finds 3.
                        this.position = this.text.IndexOf(c, this.position);
                        if (this.position < 0)
                        {
                            // Before throwing, position is put back just after the opening quote
                            // instead of being left at -1.
                            this.position = this.tokenStart + 1;
                            throw new EvaluationException(StringTable5.Lookup(-843836829));
                        }
                        // The offsets passed exclude both quotes, here 1 and 3, and the
                        // post-increment then moves position to 4, past the closing quote.
                        this.tokenValue = StringHelper.bima(this.text, this.tokenStart + 1, this.position++);
                        this.tokenType = 5;
                        return;
                    }
                case '#':
                    this.ReadHash();
                    return;
                case '*':
                    this.tokenType = 2;
                    return;
                case '.':
                    this.ReadFraction();
                    return;
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    {
                        this.ReadDigits();
                        bool flag;
                        if (this.position < this.length && this.text[this.position] == '.')
                        {
                            // A dot after the integer part is consumed and marks the number as
                            // fractional even when no digit follows, so 12. gives type 16.
                            this.position++;
                            flag = true;
                            if (this.position < this.length && IsDigit(this.text[this.position]))
                            {
                                this.position++;
                                this.ReadDigits();
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                        if (this.position < this.length && this.text[this.position] == '%')
                        {
                            this.position++;
                            this.tokenType = 14;
                        }
                        else
                        {
                            // TokenLength briefly holds the start offset of a possible unit name,
                            // then becomes that name's length: 12px gives 2 and type 12, 1.5 gives
                            // 0 and type 16, 7 gives 0 and type 17.
                            this.TokenLength = this.position;
                            this.ReadName();
                            this.TokenLength = this.position - this.TokenLength;
                            this.tokenType = ((this.TokenLength > 0) ? 12 : (flag ? 16 : 17));
                        }
                        this.tokenValue = StringHelper.bima(this.text, this.tokenStart, this.position);
                        return;
                    }
                default:
                    // The character is put back so ReadName can test it as a name start; if it
                    // isn't one, nothing is consumed and the check below throws.
                    this.position--;
                    this.ReadName();
                    if (this.position == this.tokenStart)
                    {
                        throw new EvaluationException(StringTable5.Lookup(-843836801));
                    }
                    this.tokenValue = StringHelper.bima(this.text, this.tokenStart, this.position);
                    if (this.tokenValue.Equals(StringTable5.Lookup(-844929791)))
                    {
                        this.tokenType = 10;
                        return;
                    }
                    if (this.tokenValue.Equals(StringTable5.Lookup(-844726782)))
                    {
                        this.tokenType = 11;
                        return;
                    }
                    // A name followed, after optional whitespace, by an opening parenthesis
                    // becomes type 7 with the parenthesis consumed, so no separate type 3 token
                    // follows.
                    if (this.TryOpenParenthesis())
                    {
                        this.tokenType = 7;
                        return;
                    }
                    this.tokenType = 1;
                    return;
            }
        }
    }

    private void ReadFraction()
    {
        // After a leading dot at least one digit must follow, or this throws; then % gives type
        // 14, a unit name type 12 (as in .5em), and a bare number like .5 type 16.
        if (this.position < this.length && IsDigit(this.text[this.position]))
        {
            this.position++;
            this.ReadDigits();
            if (this.position < this.length && this.text[this.position] == '%')
            {
                this.position++;
                this.tokenType = 14;
            }
            else
            {
                this.TokenLength = this.position;
                this.ReadName();
                this.TokenLength = this.position - this.TokenLength;
                this.tokenType = ((this.TokenLength > 0) ? 12 : 16);
            }
            this.tokenValue = StringHelper.bima(this.text, this.tokenStart, this.position);
            return;
        }
        throw new EvaluationException(StringTable5.Lookup(-843836905));
    }

    /// <summary>
    /// Handles "#". The character right after it must be a name character, then hex digits follow.
    /// </summary>
    private void ReadHash()
    {
        if (this.position < this.length && IsNameChar(this.text[this.position]))
        {
            this.position++;
            this.ReadHexDigits();
            // num counts the characters after the #: 3 (#abc), 4, 6 or 8 give type 15, while 5
            // (#abcde) reads any remaining name characters and gives an ordinary name of type 1.
            int num = this.position - this.tokenStart - 1;
            if (num % 3 == 0 || num % 4 == 0)
            {
                this.tokenType = 15;
            }
            else
            {
                if (this.position < this.length && IsNameChar(this.text[this.position]))
                    this.ReadNameChars();
                this.tokenType = 1;
            }
            this.tokenValue = StringHelper.bima(this.text, this.tokenStart, this.position);
            return;
        }
        throw new EvaluationException(StringTable5.Lookup(-843836885));
    }

    private void ReadName()
    {
        // Reads nothing unless the first character can start a name, leaving position unchanged,
        // which callers detect by comparing offsets.
        if (this.position < this.length && IsNameStart(this.text[this.position]))
        {
            this.ReadNameChars();
        }
    }

    private void ReadNameChars()
    {
        // The do-while consumes the current character without testing it, so callers must have
        // checked it first.
        do
        {
            this.position++;
        }
        while (this.position < this.length && IsNameChar(this.text[this.position]));
    }

    private void ReadDigits()
    {
        while (this.position < this.length && IsDigit(this.text[this.position]))
        {
            this.position++;
        }
    }

    private void ReadHexDigits()
    {
        while (this.position < this.length && IsHexDigit(this.text[this.position]))
        {
            this.position++;
        }
    }

    private bool TryOpenParenthesis()
    {
        // Looks ahead past whitespace without moving position; only on finding ( does position
        // move just past it, and any other character or the end returns false.
        for (int num = this.position; num < this.length; num++)
        {
            switch (this.text[num])
            {
                case '\t':
                case '\n':
                case '\r':
                case ' ':
                    continue;
                case '(':
                    this.position = num + 1;
                    return true;
            }
            break;
        }
        return false;
    }

    private static bool IsDigit(char ch)
    {
        return StringTable5.Lookup(-844295072).IndexOf(ch) >= 0;
    }

    private static bool IsHexDigit(char ch)
    {
        return StringTable5.Lookup(-843836721).IndexOf(ch) >= 0;
    }

    private static bool IsNameStart(char ch)
    {
        if (StringTable5.Lookup(-843836702).IndexOf(ch) >= 0)
        {
            return true;
        }
        return ch >= '\u0080';
    }

    private static bool IsNameChar(char ch)
    {
        if (StringTable5.Lookup(-843836702).IndexOf(ch) >= 0)
        {
            return true;
        }
        if (StringTable5.Lookup(-843836762).IndexOf(ch) >= 0)
        {
            return true;
        }
        return ch >= '\u0080';
    }
}
