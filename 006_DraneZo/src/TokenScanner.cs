/// <summary>
/// Splits character input into tokens for a table-driven grammar. DispatchNextToken asks the
/// ScannerTables instance, built in each constructor from static tables decoded once per type,
/// which of 56 alternatives the upcoming input matches, and calls the matching Read method. Each
/// Read method consumes its characters through Match, or through LookAhead followed by
/// CharInput.Reset. It then writes a token type into ParseState.column and 0 into
/// ParseState.channel. A character that fits no rule goes to ThrowMismatch, which hands a
/// DiagnosticRecord to Recover and then throws it. A number with no digits throws IndexedItem5
/// instead.
/// </summary>
internal sealed class TokenScanner : ScannerBase
{
    /// <summary>
    /// Set by InitTables in both constructors. DispatchNextToken reads it without a null check.
    /// </summary>
    protected TokenScanner.ScannerTables tables;

    public TokenScanner()
    {
        // This builds the tables just as the other constructor does, so DispatchNextToken works
        // whichever constructor is used.
        InitTables();
    }

    public TokenScanner(ICounterSet input, ParserState3 state) : base(input, state)
    {
        InitTables();
    }

    /// <summary>
    /// Each entry is decoded by StringDecoder2, and the array is handed in this order to
    /// ExpandShortTable, which builds Transitions from it.
    /// </summary>
    private static readonly string[] TransitionStrings = new string[]
    {
        StringDecoder2.GetString(1580392490), string.Empty, string.Empty,
        StringDecoder2.GetString(1580393223), StringDecoder2.GetString(1580393256),
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        StringDecoder2.GetString(1580393251),
        string.Empty, string.Empty, string.Empty,
        StringDecoder2.GetString(1580393274), StringDecoder2.GetString(1580393421), StringDecoder2.GetString(1580393421),
        StringDecoder2.GetString(1580393438),
        string.Empty,
        StringDecoder2.GetString(1580393425), StringDecoder2.GetString(1580393354), StringDecoder2.GetString(1580393391),
        StringDecoder2.GetString(1580393382), StringDecoder2.GetString(1580393401), StringDecoder2.GetString(1580393034),
        StringDecoder2.GetString(1580393053), StringDecoder2.GetString(1580393044), StringDecoder2.GetString(1580393071),
        string.Empty,
        StringDecoder2.GetString(1580393421), StringDecoder2.GetString(1580393421), StringDecoder2.GetString(1580393421),
        string.Empty, string.Empty, string.Empty, string.Empty,
        StringDecoder2.GetString(1580393080),
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty,
        StringDecoder2.GetString(1580392989),
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty,
        StringDecoder2.GetString(1580393006),
        string.Empty, string.Empty, string.Empty, string.Empty,
        string.Empty, string.Empty, string.Empty, string.Empty,
        StringDecoder2.GetString(1580392993), StringDecoder2.GetString(1580393016),
        string.Empty, string.Empty
    };

    /// <summary>
    /// These arrays are decoded once, when the type is initialized. Every ScannerTables instance
    /// stores references to these same arrays.
    /// </summary>
    private static readonly short[] FallbackStates = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580393165));
    private static readonly short[] AcceptStates = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580393114));
    private static readonly char[] CharMins = TableDrivenParser.ExpandChars(StringDecoder2.GetString(1580393135));
    private static readonly char[] CharMaxes = TableDrivenParser.ExpandChars(StringDecoder2.GetString(1580395812));
    private static readonly short[] TokenTypes = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580395941));
    private static readonly short[] StateFlags = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580395689));
    /// <summary>
    /// Static field initializers run in textual order, so TransitionStrings must stay declared
    /// above this line or it would still be null here.
    /// </summary>
    private static readonly short[][] Transitions = TableDrivenParser.ExpandShortTable(TransitionStrings);

    public override string GrammarName
    {
        // Decoded on every read; the value is the same for every instance.
        get { return StringDecoder2.GetString(1580395710); }
    }

    public void ReadZ()
    {
        // Accepts either case of Z as one token of type 4. ThrowMismatch always throws, so the
        // writes to ParseState are reached only after a match.
        int type = 4;
        int channel = 0;
        int ch = CharInput.LookAhead(1);
        if (ch == 'Z' || ch == 'z')
        {
            // Reset is how this class steps past an accepted character. The digit and whitespace
            // loops below depend on it advancing, or they would never end.
            CharInput.Reset();
        }
        else
        {
            ThrowMismatch();
        }
        ParseState.column = type;
        ParseState.channel = channel;
    }

    /// <summary>
    /// Each single-character reader calls Match with its literal and records a fixed type. Upper
    /// and lower case get adjacent types, for example 'M' is 34 and 'm' is 35.
    /// </summary>
    public void ReadCapitalM()
    {
        Match('M');
        ParseState.column = 34;
        ParseState.channel = 0;
    }

    public void ReadLowerM()
    {
        Match('m');
        ParseState.column = 35;
        ParseState.channel = 0;
    }

    public void ReadCapitalH()
    {
        Match('H');
        ParseState.column = 19;
        ParseState.channel = 0;
    }

    public void ReadLowerH()
    {
        Match('h');
        ParseState.column = 20;
        ParseState.channel = 0;
    }

    public void ReadCapitalL()
    {
        Match('L');
        ParseState.column = 27;
        ParseState.channel = 0;
    }

    public void ReadLowerL()
    {
        Match('l');
        ParseState.column = 28;
        ParseState.channel = 0;
    }

    public void ReadCapitalV()
    {
        Match('V');
        ParseState.column = 60;
        ParseState.channel = 0;
    }

    public void ReadLowerV()
    {
        Match('v');
        ParseState.column = 61;
        ParseState.channel = 0;
    }

    public void ReadCapitalA()
    {
        Match('A');
        ParseState.column = 11;
        ParseState.channel = 0;
    }

    public void ReadLowerA()
    {
        Match('a');
        ParseState.column = 12;
        ParseState.channel = 0;
    }

    public void ReadCapitalT()
    {
        Match('T');
        ParseState.column = 56;
        ParseState.channel = 0;
    }

    public void ReadLowerT()
    {
        Match('t');
        ParseState.column = 57;
        ParseState.channel = 0;
    }

    public void ReadCapitalQ()
    {
        Match('Q');
        ParseState.column = 43;
        ParseState.channel = 0;
    }

    public void ReadLowerQ()
    {
        Match('q');
        ParseState.column = 44;
        ParseState.channel = 0;
    }

    public void ReadCapitalC()
    {
        Match('C');
        ParseState.column = 7;
        ParseState.channel = 0;
    }

    public void ReadLowerC()
    {
        Match('c');
        ParseState.column = 8;
        ParseState.channel = 0;
    }

    public void ReadMinus()
    {
        // Punctuation readers follow the same pattern: '-' is 32, '+' is 40, '.' is 10 and '%' is
        // 39.
        Match('-');
        ParseState.column = 32;
        ParseState.channel = 0;
    }

    public void ReadPlus()
    {
        Match('+');
        ParseState.column = 40;
        ParseState.channel = 0;
    }

    /// <summary>
    /// ReadSignedInteger also calls this, and there the 10 written below is overwritten by that
    /// method's own type.
    /// </summary>
    public void ReadDot()
    {
        Match('.');
        ParseState.column = 10;
        ParseState.channel = 0;
    }

    public void ReadPercent()
    {
        Match('%');
        ParseState.column = 39;
        ParseState.channel = 0;
    }

    public void ReadTokenState13()
    {
        // These readers match a whole decoded string rather than one character. The type each
        // records equals the number in its name.
        Match(StringDecoder2.GetString(1580722358));
        ParseState.column = 13;
        ParseState.channel = 0;
    }

    public void ReadTokenState14()
    {
        Match(StringDecoder2.GetString(1580723017));
        ParseState.column = 14;
        ParseState.channel = 0;
    }

    public void ReadTokenState42()
    {
        Match(StringDecoder2.GetString(1580723008));
        ParseState.column = 42;
        ParseState.channel = 0;
    }

    public void ReadTokenState23()
    {
        Match(StringDecoder2.GetString(1580723035));
        ParseState.column = 23;
        ParseState.channel = 0;
    }

    public void ReadTokenState5()
    {
        Match(StringDecoder2.GetString(1580723026));
        ParseState.column = 5;
        ParseState.channel = 0;
    }

    public void ReadTokenState33()
    {
        Match(StringDecoder2.GetString(1580723045));
        ParseState.column = 33;
        ParseState.channel = 0;
    }

    public void ReadTokenState41()
    {
        Match(StringDecoder2.GetString(1580709982));
        ParseState.column = 41;
        ParseState.channel = 0;
    }

    public void ReadTokenState38()
    {
        Match(StringDecoder2.GetString(1580723068));
        ParseState.column = 38;
        ParseState.channel = 0;
    }

    public void ReadTokenState9()
    {
        Match(StringDecoder2.GetString(1580381897));
        ParseState.column = 9;
        ParseState.channel = 0;
    }

    public void ReadTokenState45()
    {
        Match(StringDecoder2.GetString(1580381891));
        ParseState.column = 45;
        ParseState.channel = 0;
    }

    public void ReadTokenState18()
    {
        Match(StringDecoder2.GetString(1580381909));
        ParseState.column = 18;
        ParseState.channel = 0;
    }

    public void ReadTokenState21()
    {
        Match(StringDecoder2.GetString(1580381934));
        ParseState.column = 21;
        ParseState.channel = 0;
    }

    public void ReadTokenState26()
    {
        Match(StringDecoder2.GetString(1580381921));
        ParseState.column = 26;
        ParseState.channel = 0;
    }

    public void ReadTokenState59()
    {
        Match(StringDecoder2.GetString(1580669102));
        ParseState.column = 59;
        ParseState.channel = 0;
    }

    public void ReadTokenState16()
    {
        Match(StringDecoder2.GetString(1580717535));
        ParseState.column = 16;
        ParseState.channel = 0;
    }

    public void ReadLowerS()
    {
        // For this pair the lower case letter takes the lower type: 's' is 48 and 'S' is 49.
        Match('s');
        ParseState.column = 48;
        ParseState.channel = 0;
    }

    public void ReadCapitalS()
    {
        Match('S');
        ParseState.column = 49;
        ParseState.channel = 0;
    }

    public void ReadTokenState31()
    {
        Match(StringDecoder2.GetString(1580631816));
        ParseState.column = 31;
        ParseState.channel = 0;
    }

    public void ReadDigitZero()
    {
        // The digits 0 and 1 each have their own token type, 36 and 37, apart from the number
        // tokens below.
        Match('0');
        ParseState.column = 36;
        ParseState.channel = 0;
    }

    public void ReadDigitOne()
    {
        Match('1');
        ParseState.column = 37;
        ParseState.channel = 0;
    }

    public void ReadSignedInteger()
    {
        // Reads an optional sign, zero or more digits, a point and at least one digit. For
        // example, "-12.5" takes '-', then "12", then '.', then "5", and is recorded as type 17.
        int type = 17;
        int channel = 0;
        int ch = CharInput.LookAhead(1);
        if (ch == '+' || ch == '-')
        {
            CharInput.Reset();
        }
        // Digits before the point may be absent, so ".5" is accepted too.
        while (IsDigit(CharInput.LookAhead(1)))
        {
            CharInput.Reset();
        }
        // ReadDot writes 10 into ParseState.column. That is why the type is held in a local and
        // written only at the end.
        ReadDot();
        // Decision 3 is carried by the IndexedItem5 when no digit follows the point.
        MatchDigits(3);
        ParseState.column = type;
        ParseState.channel = channel;
    }

    public void ReadUnsignedInteger()
    {
        // Reads an optional sign and then one or more digits as type 24. "+007" takes '+' and
        // three digits. A sign with no digits after it throws IndexedItem5 with decision 5.
        int type = 24;
        int channel = 0;
        int ch = CharInput.LookAhead(1);
        if (ch == '+' || ch == '-')
        {
            CharInput.Reset();
        }
        MatchDigits(5);
        ParseState.column = type;
        ParseState.channel = channel;
    }

    public void ReadOpenParen()
    {
        // The parentheses get types 29 and 47.
        Match('(');
        ParseState.column = 29;
        ParseState.channel = 0;
    }

    public void ReadCloseParen()
    {
        Match(')');
        ParseState.column = 47;
        ParseState.channel = 0;
    }

    public void ReadWhitespaceChar()
    {
        // Each call consumes exactly one whitespace character as type 62. A run of spaces is not
        // joined here.
        int type = 62;
        int channel = 0;
        if (IsWhitespace(CharInput.LookAhead(1)))
        {
            CharInput.Reset();
        }
        else
        {
            ThrowMismatch();
        }
        ParseState.column = type;
        ParseState.channel = channel;
    }

    public void ReadComma()
    {
        // The comma gets type 6.
        Match(',');
        ParseState.column = 6;
        ParseState.channel = 0;
    }

    public void ReadSpacedToken53()
    {
        // Each of these readers hands a decoded keyword and its type to ReadKeywordWithParen, so
        // keyword, spacing and '(' become one token.
        ReadKeywordWithParen(StringDecoder2.GetString(1580396355), 53);
    }

    public void ReadSpacedToken52()
    {
        ReadKeywordWithParen(StringDecoder2.GetString(1580396375), 52);
    }

    public void ReadSpacedToken46()
    {
        ReadKeywordWithParen(StringDecoder2.GetString(1580455751), 46);
    }

    public void ReadSpacedToken50()
    {
        ReadKeywordWithParen(StringDecoder2.GetString(1580455091), 50);
    }

    public void ReadSpacedToken58()
    {
        ReadKeywordWithParen(StringDecoder2.GetString(1580455770), 58);
    }

    public void ReadSpacedToken30()
    {
        ReadKeywordWithParen(StringDecoder2.GetString(1580396395), 30);
    }

    public void ReadExponentMarker()
    {
        // Reads 'E' or 'e' and then an unsigned integer. For "e-3", 'e' is accepted, and
        // ReadUnsignedInteger takes "-3" and writes 24. That is then overwritten with 15. A lone
        // "E" throws IndexedItem5 with decision 5.
        int type = 15;
        int channel = 0;
        int ch = CharInput.LookAhead(1);
        if (ch == 'E' || ch == 'e')
        {
            CharInput.Reset();
        }
        else
        {
            ThrowMismatch();
        }
        ReadUnsignedInteger();
        ParseState.column = type;
        ParseState.channel = channel;
    }

    public void ReadLetter()
    {
        // Consumes one ASCII letter as type 22. Any other character, including accented letters,
        // goes to ThrowMismatch.
        int type = 22;
        int channel = 0;
        int ch = CharInput.LookAhead(1);
        if ((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z'))
        {
            CharInput.Reset();
        }
        else
        {
            ThrowMismatch();
        }
        ParseState.column = type;
        ParseState.channel = channel;
    }

    public void ReadHash()
    {
        // The hash sign gets type 51.
        Match('#');
        ParseState.column = 51;
        ParseState.channel = 0;
    }

    public override void DispatchNextToken()
    {
        // Parse returns an alternative number, not a token type. For example, alternative 1 leads
        // to type 4 and alternative 46 to type 62.
        int alternative = tables.Parse(CharInput);
        switch (alternative)
        {
            case 1: ReadZ(); break;
            case 2: ReadCapitalM(); break;
            case 3: ReadLowerM(); break;
            case 4: ReadCapitalH(); break;
            case 5: ReadLowerH(); break;
            case 6: ReadCapitalL(); break;
            case 7: ReadLowerL(); break;
            case 8: ReadCapitalV(); break;
            case 9: ReadLowerV(); break;
            case 10: ReadCapitalA(); break;
            case 11: ReadLowerA(); break;
            case 12: ReadCapitalT(); break;
            case 13: ReadLowerT(); break;
            case 14: ReadCapitalQ(); break;
            case 15: ReadLowerQ(); break;
            case 16: ReadCapitalC(); break;
            case 17: ReadLowerC(); break;
            case 18: ReadMinus(); break;
            case 19: ReadPlus(); break;
            case 20: ReadDot(); break;
            case 21: ReadPercent(); break;
            case 22: ReadTokenState13(); break;
            case 23: ReadTokenState14(); break;
            case 24: ReadTokenState42(); break;
            case 25: ReadTokenState23(); break;
            case 26: ReadTokenState5(); break;
            case 27: ReadTokenState33(); break;
            case 28: ReadTokenState41(); break;
            case 29: ReadTokenState38(); break;
            case 30: ReadTokenState9(); break;
            case 31: ReadTokenState45(); break;
            case 32: ReadTokenState18(); break;
            case 33: ReadTokenState21(); break;
            case 34: ReadTokenState26(); break;
            case 35: ReadTokenState59(); break;
            case 36: ReadTokenState16(); break;
            case 37: ReadLowerS(); break;
            case 38: ReadCapitalS(); break;
            case 39: ReadTokenState31(); break;
            case 40: ReadDigitZero(); break;
            case 41: ReadDigitOne(); break;
            case 42: ReadSignedInteger(); break;
            case 43: ReadUnsignedInteger(); break;
            case 44: ReadOpenParen(); break;
            case 45: ReadCloseParen(); break;
            case 46: ReadWhitespaceChar(); break;
            case 47: ReadComma(); break;
            case 48: ReadSpacedToken53(); break;
            case 49: ReadSpacedToken52(); break;
            case 50: ReadSpacedToken46(); break;
            case 51: ReadSpacedToken50(); break;
            case 52: ReadSpacedToken58(); break;
            case 53: ReadSpacedToken30(); break;
            case 54: ReadExponentMarker(); break;
            case 55: ReadLetter(); break;
            case 56: ReadHash(); break;
            // Any value outside 1 to 56 calls no reader, so ParseState keeps whatever it held
            // before.
            default: break;
        }
    }

    /// <summary>
    /// Passes this scanner as the tables' owner. In the second constructor this runs after the base
    /// constructor has taken the input and state.
    /// </summary>
    private void InitTables()
    {
        tables = new TokenScanner.ScannerTables(this);
    }

    /// <summary>
    /// Matches the keyword, skips any whitespace, then requires '('. "k  (" and "k(" both succeed
    /// for keyword k, because the skip loop may run zero times.
    /// </summary>
    private void ReadKeywordWithParen(string keyword, int type)
    {
        Match(keyword);
        while (IsWhitespace(CharInput.LookAhead(1)))
        {
            CharInput.Reset();
        }
        Match('(');
        ParseState.column = type;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Consumes the longest run of digits and counts it. A count of zero throws IndexedItem5
    /// carrying the caller's decision number: 3 from ReadSignedInteger, 5 from ReadUnsignedInteger.
    /// </summary>
    private void MatchDigits(int decision)
    {
        int count = 0;
        while (IsDigit(CharInput.LookAhead(1)))
        {
            CharInput.Reset();
            count++;
        }
        if (count < 1)
        {
            throw new IndexedItem5(decision, (IRowCounter)CharInput);
        }
    }

    /// <summary>
    /// The record has no GrammarRule. Recover is given the record before it is thrown, and callers
    /// never continue past this call.
    /// </summary>
    private void ThrowMismatch()
    {
        DiagnosticRecord error = new DiagnosticRecord((GrammarRule)null, (IRowCounter)CharInput);
        Recover(error);
        throw error;
    }

    /// <summary>
    /// Only ASCII '0' to '9' count. Any other value, including negative ones, returns false.
    /// </summary>
    private static bool IsDigit(int ch)
    {
        return ch >= '0' && ch <= '9';
    }

    /// <summary>
    /// Accepts tab (9), line feed (10), form feed (12), carriage return (13) and space (32).
    /// Vertical tab (11) is not included.
    /// </summary>
    private static bool IsWhitespace(int ch)
    {
        return (ch >= 9 && ch <= 10) || (ch >= 12 && ch <= 13) || ch == 32;
    }

    /// <summary>
    /// Points the base parser's fields at the shared static tables and records the owning scanner
    /// as context. position is fixed at 12 for every instance.
    /// </summary>
    protected sealed class ScannerTables : TableDrivenParser
    {
        public ScannerTables(IScannerOwner owner)
        {
            context = owner;
            position = 12;
            fallbackState = TokenScanner.FallbackStates;
            acceptState = TokenScanner.AcceptStates;
            charMin = TokenScanner.CharMins;
            charMax = TokenScanner.CharMaxes;
            tokenTypes = TokenScanner.TokenTypes;
            stateFlags = TokenScanner.StateFlags;
            transitions = TokenScanner.Transitions;
        }
    }
}
