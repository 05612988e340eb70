/// <summary>
/// Splits character input into tokens for a grammar notation. ScanToken asks the SymbolReader table
/// machine which of 36 alternatives the upcoming text starts, then calls the matching Scan method.
/// That method consumes the characters, stores a token number in ParseState.column and stores a
/// channel in ParseState.channel. Punctuation, numbers, quoted strings, names and whitespace each
/// have their own method, while a second table machine, CharReader, picks among thirteen
/// multi-character symbols. Both machines read static tables that the static constructor builds
/// once and that all instances share. Every constructor calls InitializeTables, so both readers and
/// the SymbolReader reduce handler exist before any scan.
/// </summary>
internal sealed class GrammarLexer : ScannerBase
{
    /// <summary>
    /// Per-instance table machine over the Char tables; ScanSpecialSymbol uses its Parse result to
    /// pick one of thirteen strings to match.
    /// </summary>
    protected GrammarLexer.CharReader CharTables;
    /// <summary>
    /// Per-instance table machine over the Symbol tables; its Parse result drives the dispatch in
    /// ScanToken, and InitializeTables gives it the reduce handler for its states 0 and 1.
    /// </summary>
    protected GrammarLexer.SymbolReader SymbolTables;

    /// <summary>
    /// Encoded source rows for CharTransitions, kept as the input that ExpandShortTable turns into
    /// the transition table in the static constructor.
    /// </summary>
    private static readonly string[] CharTransitionRows;
    /// <summary>
    /// These Char arrays are filled once in the static constructor and assigned by reference to
    /// every CharReader, so a change made through one reader would be seen by all of them.
    /// </summary>
    private static readonly short[] CharFallbackStates;
    private static readonly short[] CharAcceptStates;
    private static readonly char[] CharMins;
    private static readonly char[] CharMaxes;
    private static readonly short[] CharTokenTypes;
    private static readonly short[] CharStateFlags;
    private static readonly short[][] CharTransitions;

    /// <summary>
    /// Encoded source rows for SymbolTransitions, expanded by ExpandShortTable in the static
    /// constructor.
    /// </summary>
    private static readonly string[] SymbolTransitionRows;
    /// <summary>
    /// Symbol counterparts of the Char arrays above, shared by reference by every SymbolReader.
    /// </summary>
    private static readonly short[] SymbolFallbackStates;
    private static readonly short[] SymbolAcceptStates;
    private static readonly char[] SymbolMins;
    private static readonly char[] SymbolMaxes;
    private static readonly short[] SymbolTokenTypes;
    private static readonly short[] SymbolStateFlags;
    private static readonly short[][] SymbolTransitions;

    /// <summary>
    /// Implicitly runs the parameterless ScannerBase constructor, then builds this instance's
    /// readers.
    /// </summary>
    public GrammarLexer()
    {
        InitializeTables();
    }

    /// <summary>
    /// Hands input and state to ScannerBase first, so the base has its input before
    /// InitializeTables creates the readers.
    /// </summary>
    public GrammarLexer(ICounterSet input, ParserState3 state)
        : base(input, state)
    {
        InitializeTables();
    }

    /// <summary>
    /// Runs once, before the first instance is created, so every reader built in InitializeTables
    /// sees fully expanded tables.
    /// </summary>
    static GrammarLexer()
    {
        // ExpandShortTable below consumes these entries in order, so the entry count and order
        // must stay in step with the other Char tables.
        CharTransitionRows = new string[]
        {
            StringDecoder2.GetString(1580396755),
            StringDecoder2.GetString(1580396696),
            string.Empty,
            StringDecoder2.GetString(1580396709),
            StringDecoder2.GetString(1580396732),
            string.Empty,
            StringDecoder2.GetString(1580396727),
            string.Empty,
            StringDecoder2.GetString(1580397376),
            string.Empty,
            StringDecoder2.GetString(1580397403),
            StringDecoder2.GetString(1580397394),
            string.Empty,
            StringDecoder2.GetString(1580397413),
            StringDecoder2.GetString(1580397436),
            StringDecoder2.GetString(1580397431),
            StringDecoder2.GetString(1580397326),
            StringDecoder2.GetString(1580397313),
            StringDecoder2.GetString(1580397336),
            StringDecoder2.GetString(1580397331),
            StringDecoder2.GetString(1580397354),
            StringDecoder2.GetString(1580397373),
            StringDecoder2.GetString(1580397364),
            StringDecoder2.GetString(1580397519),
            StringDecoder2.GetString(1580397510),
            StringDecoder2.GetString(1580397529),
            StringDecoder2.GetString(1580397520),
            StringDecoder2.GetString(1580397547),
            StringDecoder2.GetString(1580397538),
            StringDecoder2.GetString(1580397557),
            StringDecoder2.GetString(1580397452),
            StringDecoder2.GetString(1580397447),
            StringDecoder2.GetString(1580397470),
            StringDecoder2.GetString(1580397457),
            StringDecoder2.GetString(1580397480),
            StringDecoder2.GetString(1580397475),
            StringDecoder2.GetString(1580397498),
            StringDecoder2.GetString(1580397133),
            string.Empty,
            string.Empty,
            StringDecoder2.GetString(1580397124),
            StringDecoder2.GetString(1580397151),
            StringDecoder2.GetString(1580397142),
            StringDecoder2.GetString(1580393256),
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty
        };
        // Each Char table comes from its own encoded string. CharMins and CharMaxes are char
        // arrays and go through ExpandChars, while the short arrays go through ExpandShorts.
        CharFallbackStates = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580397161));
        CharAcceptStates = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580397066));
        CharMins = TableDrivenParser.ExpandChars(StringDecoder2.GetString(1580397087));
        CharMaxes = TableDrivenParser.ExpandChars(StringDecoder2.GetString(1580397244));
        CharTokenTypes = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580399930));
        CharStateFlags = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580400003));
        // Reads CharTransitionRows, so it has to stay after that array's assignment.
        CharTransitions = TableDrivenParser.ExpandShortTable(CharTransitionRows);

        // Several entries repeat the same GetString argument, either within this list or as a
        // CharTransitionRows entry; the entry count and order must stay in step with the other
        // Symbol tables.
        SymbolTransitionRows = new string[]
        {
            StringDecoder2.GetString(1580400016),
            StringDecoder2.GetString(1580397452),
            StringDecoder2.GetString(1580399768),
            string.Empty,
            StringDecoder2.GetString(1580397480),
            string.Empty,
            StringDecoder2.GetString(1580399763),
            StringDecoder2.GetString(1580397133),
            string.Empty,
            StringDecoder2.GetString(1580397151),
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            StringDecoder2.GetString(1580399768),
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            StringDecoder2.GetString(1580399804),
            StringDecoder2.GetString(1580400457),
            StringDecoder2.GetString(1580400474),
            StringDecoder2.GetString(1580400493),
            StringDecoder2.GetString(1580400484),
            StringDecoder2.GetString(1580400497),
            StringDecoder2.GetString(1580400386),
            StringDecoder2.GetString(1580400405),
            string.Empty,
            StringDecoder2.GetString(1580400422),
            StringDecoder2.GetString(1580400441),
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            string.Empty,
            StringDecoder2.GetString(1580400432),
            StringDecoder2.GetString(1580400581),
            StringDecoder2.GetString(1580400604),
            StringDecoder2.GetString(1580400599),
            StringDecoder2.GetString(1580400622),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580400250),
            StringDecoder2.GetString(1580400135),
            StringDecoder2.GetString(1580400158),
            StringDecoder2.GetString(1580400145),
            StringDecoder2.GetString(1580400168),
            StringDecoder2.GetString(1580393391),
            StringDecoder2.GetString(1580393382),
            StringDecoder2.GetString(1580400163),
            StringDecoder2.GetString(1580400186),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580393053),
            StringDecoder2.GetString(1580393044),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580400333),
            StringDecoder2.GetString(1580400609),
            string.Empty,
            StringDecoder2.GetString(1580400324),
            StringDecoder2.GetString(1580400351),
            StringDecoder2.GetString(1580400342),
            StringDecoder2.GetString(1580400361),
            StringDecoder2.GetString(1580400352),
            StringDecoder2.GetString(1580400379),
            StringDecoder2.GetString(1580393006),
            StringDecoder2.GetString(1580392993),
            StringDecoder2.GetString(1580400370),
            StringDecoder2.GetString(1580400261),
            string.Empty,
            StringDecoder2.GetString(1580400284),
            StringDecoder2.GetString(1580400279),
            string.Empty,
            StringDecoder2.GetString(1580400302),
            string.Empty,
            StringDecoder2.GetString(1580400289),
            StringDecoder2.GetString(1580400312),
            StringDecoder2.GetString(1580400307),
            StringDecoder2.GetString(1580398922),
            StringDecoder2.GetString(1580398941),
            StringDecoder2.GetString(1580398932),
            StringDecoder2.GetString(1580398932),
            StringDecoder2.GetString(1580398959),
            StringDecoder2.GetString(1580398950),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580398969),
            StringDecoder2.GetString(1580398960),
            StringDecoder2.GetString(1580398859),
            StringDecoder2.GetString(1580398850),
            StringDecoder2.GetString(1580398869),
            StringDecoder2.GetString(1580398892),
            StringDecoder2.GetString(1580398887),
            StringDecoder2.GetString(1580400609),
            string.Empty,
            StringDecoder2.GetString(1580398910),
            StringDecoder2.GetString(1580398897),
            string.Empty,
            StringDecoder2.GetString(1580399048),
            StringDecoder2.GetString(1580399043),
            StringDecoder2.GetString(1580399066),
            StringDecoder2.GetString(1580399085),
            StringDecoder2.GetString(1580399076),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580399103),
            StringDecoder2.GetString(1580399094),
            StringDecoder2.GetString(1580398985),
            StringDecoder2.GetString(1580398976),
            StringDecoder2.GetString(1580399003),
            StringDecoder2.GetString(1580398994),
            StringDecoder2.GetString(1580399013),
            StringDecoder2.GetString(1580399036),
            StringDecoder2.GetString(1580398932),
            StringDecoder2.GetString(1580399031),
            StringDecoder2.GetString(1580398670),
            StringDecoder2.GetString(1580398657),
            StringDecoder2.GetString(1580398806),
            StringDecoder2.GetString(1580398825),
            StringDecoder2.GetString(1580398816),
            StringDecoder2.GetString(1580398843),
            StringDecoder2.GetString(1580398834),
            StringDecoder2.GetString(1580398725),
            StringDecoder2.GetString(1580398748),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580398743),
            StringDecoder2.GetString(1580398766),
            StringDecoder2.GetString(1580398753),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580399414),
            StringDecoder2.GetString(1580399175),
            StringDecoder2.GetString(1580399198),
            StringDecoder2.GetString(1580399343),
            StringDecoder2.GetString(1580399334),
            StringDecoder2.GetString(1580399353),
            StringDecoder2.GetString(1580399344),
            StringDecoder2.GetString(1580399243),
            StringDecoder2.GetString(1580399234),
            StringDecoder2.GetString(1580399253),
            StringDecoder2.GetString(1580399276),
            StringDecoder2.GetString(1580399271),
            StringDecoder2.GetString(1580399294),
            StringDecoder2.GetString(1580399281),
            StringDecoder2.GetString(1580385608),
            StringDecoder2.GetString(1580385603),
            StringDecoder2.GetString(1580385626),
            StringDecoder2.GetString(1580385645),
            StringDecoder2.GetString(1580385636),
            StringDecoder2.GetString(1580385663),
            StringDecoder2.GetString(1580385654),
            StringDecoder2.GetString(1580385545),
            StringDecoder2.GetString(1580385536),
            StringDecoder2.GetString(1580385563),
            StringDecoder2.GetString(1580385554),
            StringDecoder2.GetString(1580385573),
            StringDecoder2.GetString(1580385596),
            StringDecoder2.GetString(1580385591),
            StringDecoder2.GetString(1580385742),
            StringDecoder2.GetString(1580385729),
            StringDecoder2.GetString(1580385752),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580385747),
            StringDecoder2.GetString(1580385770),
            StringDecoder2.GetString(1580385789),
            StringDecoder2.GetString(1580385780),
            StringDecoder2.GetString(1580385679),
            StringDecoder2.GetString(1580385670),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580400609),
            StringDecoder2.GetString(1580385689),
            StringDecoder2.GetString(1580385680),
            StringDecoder2.GetString(1580385707),
            StringDecoder2.GetString(1580385698),
            StringDecoder2.GetString(1580385717),
            string.Empty
        };
        // Same expansion as for the Char tables, feeding SymbolReader.
        SymbolFallbackStates = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580385478));
        SymbolAcceptStates = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580386058));
        SymbolMins = TableDrivenParser.ExpandChars(StringDecoder2.GetString(1580386079));
        SymbolMaxes = TableDrivenParser.ExpandChars(StringDecoder2.GetString(1580385942));
        SymbolTokenTypes = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580384300));
        SymbolStateFlags = TableDrivenParser.ExpandShorts(StringDecoder2.GetString(1580385149));
        // Reads SymbolTransitionRows, so it must stay after that array's assignment.
        SymbolTransitions = TableDrivenParser.ExpandShortTable(SymbolTransitionRows);
    }

    public override string Name
    {
        // Calls StringDecoder2 on every read of the property; nothing is cached here.
        get { return StringDecoder2.GetString(1580385026); }
    }

    /// <summary>
    /// ScanToken alternative 1. Like every single-token method below, it consumes its text with
    /// Match, stores the token number in ParseState.column and sets channel 0; this one matches a
    /// StringDecoder2 string and records 4.
    /// </summary>
    public void ScanTilde()
    {
        Match(StringDecoder2.GetString(1580385071));
        ParseState.column = 4;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 2 matches code 39, the apostrophe, on its own and records 5. ScanQuotedString
    /// also starts with code 39, and only SymbolTables decides which of the two runs.
    /// </summary>
    public void ScanApostrophe()
    {
        Match(39);
        ParseState.column = 5;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 3 matches code 64, '@', and records token 6.
    /// </summary>
    public void ScanAt()
    {
        Match(64);
        ParseState.column = 6;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 4 matches a StringDecoder2 string and records token 8.
    /// </summary>
    public void ScanCaret()
    {
        Match(StringDecoder2.GetString(1580383550));
        ParseState.column = 8;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 5 matches code 58, ':', and records token 9.
    /// </summary>
    public void ScanColon()
    {
        Match(58);
        ParseState.column = 9;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 6 matches code 44, ',', and records token 10.
    /// </summary>
    public void ScanComma()
    {
        Match(44);
        ParseState.column = 10;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 7 matches code 46, '.', and records token 12. ScanNumber also accepts a leading
    /// '.', and SymbolTables chooses between the two.
    /// </summary>
    public void ScanDot()
    {
        Match(46);
        ParseState.column = 12;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 8 matches a StringDecoder2 string and records token 13.
    /// </summary>
    public void ScanSemicolon()
    {
        Match(StringDecoder2.GetString(1580709539));
        ParseState.column = 13;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 9 matches a StringDecoder2 string and records token 14.
    /// </summary>
    public void ScanQuestion()
    {
        Match(StringDecoder2.GetString(1580385062));
        ParseState.column = 14;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 10 matches code 91, '[', and records token 15.
    /// </summary>
    public void ScanOpenBracket()
    {
        Match(91);
        ParseState.column = 15;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 11 matches a StringDecoder2 string and records token 16.
    /// </summary>
    public void ScanBang()
    {
        Match(StringDecoder2.GetString(1580385081));
        ParseState.column = 16;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 12 matches code 60, '&lt;', and records token 17.
    /// </summary>
    public void ScanLess()
    {
        Match(60);
        ParseState.column = 17;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 13 matches code 40, '(', and records token 19.
    /// </summary>
    public void ScanOpenParen()
    {
        Match(40);
        ParseState.column = 19;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 14 matches code 45, '-', and records token 20. '-' may also occur inside a name
    /// after its first character, though never at the start.
    /// </summary>
    public void ScanMinus()
    {
        Match(45);
        ParseState.column = 20;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 15 matches code 62, '&gt;', and records token 21.
    /// </summary>
    public void ScanGreater()
    {
        Match(62);
        ParseState.column = 21;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 16 matches code 42, '*', and records token 22.
    /// </summary>
    public void ScanStar()
    {
        Match(42);
        ParseState.column = 22;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 17 matches code 47, '/', and records token 28.
    /// </summary>
    public void ScanSlash()
    {
        Match(47);
        ParseState.column = 28;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 18 matches code 124, '|', and records token 29.
    /// </summary>
    public void ScanPipe()
    {
        Match(124);
        ParseState.column = 29;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 19 matches code 43, '+', and records token 30.
    /// </summary>
    public void ScanPlus()
    {
        Match(43);
        ParseState.column = 30;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 20 matches a lone code 34, the double quote, and records token 31.
    /// ScanQuotedString also starts with 34, and SymbolTables decides which of the two runs.
    /// </summary>
    public void ScanDoubleQuote()
    {
        Match(34);
        ParseState.column = 31;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 21 matches code 93, ']', and records token 32.
    /// </summary>
    public void ScanCloseBracket()
    {
        Match(93);
        ParseState.column = 32;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 22 matches code 41, ')', and records token 33.
    /// </summary>
    public void ScanCloseParen()
    {
        Match(41);
        ParseState.column = 33;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 23 matches a StringDecoder2 string and records token 35.
    /// </summary>
    public void ScanPercent()
    {
        Match(StringDecoder2.GetString(1580708109));
        ParseState.column = 35;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 24 matches code 36, '$', and records token 36.
    /// </summary>
    public void ScanDollar()
    {
        Match(36);
        ParseState.column = 36;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 25 matches code 61, '=', and records token 37.
    /// </summary>
    public void ScanEquals()
    {
        Match(61);
        ParseState.column = 37;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 26 matches a StringDecoder2 string and records token 38.
    /// </summary>
    public void ScanAmpersand()
    {
        Match(StringDecoder2.GetString(1580571975));
        ParseState.column = 38;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 27 matches a StringDecoder2 string and records token 39.
    /// </summary>
    public void ScanHashMark()
    {
        Match(StringDecoder2.GetString(1580719891));
        ParseState.column = 39;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 28 matches a StringDecoder2 string and records token 40.
    /// </summary>
    public void ScanBraceOpen()
    {
        Match(StringDecoder2.GetString(1580385072));
        ParseState.column = 40;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 29 matches a StringDecoder2 string and records token 41.
    /// </summary>
    public void ScanBraceClose()
    {
        Match(StringDecoder2.GetString(1580631674));
        ParseState.column = 41;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Alternative 30 matches a StringDecoder2 string and records token 42.
    /// </summary>
    public void ScanBackquote()
    {
        Match(StringDecoder2.GetString(1580385226));
        ParseState.column = 42;
        ParseState.channel = 0;
    }

    /// <summary>
    /// Matches one of four fixed words, chosen by the next character, and then requires '(' and ')'
    /// directly after it, recording token 26 on channel 0.
    /// </summary>
    public void ScanTypeSuffix()
    {
        int type = 26;
        int channel = 0;
        // Alternative 4 is also the initial value, but every path through the switch either sets
        // it or throws.
        int alternative = 4;
        // Codes 99, 116, 112 and 110 ('c', 't', 'p', 'n') select alternatives 1, 2, 3 and 4. Any
        // other character throws LocatedError with 1.
        int next = CharInput.LookAhead(1);
        switch (next)
        {
            case 99:
                alternative = 1;
                break;
            case 110:
                alternative = 4;
                break;
            case 116:
                alternative = 2;
                break;
            case 112:
                alternative = 3;
                break;
            default:
                throw new LocatedError(string.Empty, 1, 0, CharInput);
        }

        switch (alternative)
        {
            case 1:
                Match(StringDecoder2.GetString(1580385257));
                break;
            case 2:
                Match(StringDecoder2.GetString(1580669769));
                break;
            case 3:
                // Uses the same GetString argument as ScanBackquote, so this alternative matches
                // the same text as that token.
                Match(StringDecoder2.GetString(1580385226));
                break;
            case 4:
                Match(StringDecoder2.GetString(1580439928));
                break;
        }
        // The word must be followed at once by code 40 and then code 41, so no whitespace may sit
        // before '(' or between the parentheses.
        Match(40);
        Match(41);
        ParseState.column = type;
        ParseState.channel = channel;
    }

    /// <summary>
    /// Scans an unsigned decimal number as token 27. The text is either digits with an optional '.'
    /// and optional fraction digits, or a '.' followed by at least one digit.
    /// </summary>
    public void ScanNumber()
    {
        int type = 27;
        int channel = 0;
        int alternative = 2;
        int next = CharInput.LookAhead(1);
        // A digit (codes 48..57) picks the integer-first form and a '.' (46) picks the
        // fraction-only form. Anything else throws LocatedError with 4.
        if (next >= 48 && next <= 57)
        {
            alternative = 1;
        }
        else if (next == 46)
        {
            alternative = 2;
        }
        else
        {
            throw new LocatedError(string.Empty, 4, 0, CharInput);
        }

        switch (alternative)
        {
            case 1:
                ScanDigits();
                int fraction = 2;
                // For example, '12' stops after ScanDigits, '12.' consumes the dot and stops
                // because no digit follows, and '12.5' consumes both parts.
                if (CharInput.LookAhead(1) == 46)
                {
                    fraction = 1;
                }
                if (fraction == 1)
                {
                    Match(46);
                    int fractionDigits = 2;
                    int following = CharInput.LookAhead(1);
                    if (following >= 48 && following <= 57)
                    {
                        fractionDigits = 1;
                    }
                    if (fractionDigits == 1)
                    {
                        ScanDigits();
                    }
                }
                break;
            case 2:
                Match(46);
                // ScanDigits needs at least one digit, so a '.' with no digit after it fails there
                // with IndexedItem5 5.
                ScanDigits();
                break;
        }
        ParseState.column = type;
        ParseState.channel = channel;
    }

    /// <summary>
    /// Consumes a run of one or more decimal digits without setting any token number. Within this
    /// class only ScanNumber calls it.
    /// </summary>
    public void ScanDigits()
    {
        // Counts consumed digits so that an empty run can be told apart from the loop's normal
        // end.
        int count = 0;
        while (true)
        {
            int alternative = 2;
            // The loop keeps going while LookAhead(1) is in 48..57 and ends on the first other
            // value.
            int next = CharInput.LookAhead(1);
            if (next >= 48 && next <= 57)
            {
                alternative = 1;
            }
            if (alternative == 1)
            {
                if (CharInput.LookAhead(1) >= 48 && CharInput.LookAhead(1) <= 57)
                {
                    CharInput.Reset();
                }
                else
                {
                    DiagnosticRecord error = new DiagnosticRecord((GrammarRule)null, CharInput);
                    ReportError(error);
                    throw error;
                }
            }
            else
            {
                // Reached at the first non-digit. If at least one digit was taken the run ends;
                // otherwise IndexedItem5 with 5 is thrown.
                if (count >= 1)
                {
                    break;
                }
                throw new IndexedItem5(5, CharInput);
            }
            count++;
        }
    }

    /// <summary>
    /// Lets CharTables choose which of thirteen strings starts here, matches that string, and
    /// records token 7 on channel 0.
    /// </summary>
    public void ScanSpecialSymbol()
    {
        int type = 7;
        int channel = 0;
        // A Parse result outside 1..13 hits no case, so nothing is matched, yet token 7 is still
        // recorded below.
        int alternative = CharTables.Parse(CharInput);
        switch (alternative)
        {
            case 1:
                Match(StringDecoder2.GetString(1580385279));
                break;
            case 2:
                Match(StringDecoder2.GetString(1580385164));
                break;
            case 3:
                Match(StringDecoder2.GetString(1580385173));
                break;
            case 4:
                Match(StringDecoder2.GetString(1580439821));
                break;
            case 5:
                Match(StringDecoder2.GetString(1580385189));
                break;
            case 6:
                Match(StringDecoder2.GetString(1580385204));
                break;
            case 7:
                Match(StringDecoder2.GetString(1580384863));
                break;
            case 8:
                Match(StringDecoder2.GetString(1580384879));
                break;
            case 9:
                Match(StringDecoder2.GetString(1580384189));
                break;
            case 10:
                Match(StringDecoder2.GetString(1580690723));
                break;
            case 11:
                Match(StringDecoder2.GetString(1580384887));
                break;
            case 12:
                Match(StringDecoder2.GetString(1580384775));
                break;
            case 13:
                Match(StringDecoder2.GetString(1580440357));
                break;
        }
        ParseState.column = type;
        ParseState.channel = channel;
    }

    /// <summary>
    /// Scans a string quoted with code 34 or code 39 as token 18. The body runs up to the next
    /// quote of the same kind with no escape handling, so a string may hold the other quote but
    /// never its own.
    /// </summary>
    public void ScanQuotedString()
    {
        int type = 18;
        int channel = 0;
        int alternative = 2;
        int first = CharInput.LookAhead(1);
        if (first == 34)
        {
            alternative = 1;
        }
        else if (first == 39)
        {
            alternative = 2;
        }
        else
        {
            // Any other opening character throws LocatedError with 9.
            throw new LocatedError(string.Empty, 9, 0, CharInput);
        }

        switch (alternative)
        {
            case 1:
                Match(34);
                while (true)
                {
                    int more = 2;
                    int next = CharInput.LookAhead(1);
                    // Every code in 0..65535 except 34 continues the body. Any other value, or a
                    // 34, ends the loop, and the closing Match(34) is then attempted.
                    if (next >= 0 && next <= 33 || next >= 35 && next <= 65535)
                    {
                        more = 1;
                    }
                    if (more != 1)
                    {
                        break;
                    }
                    int current = CharInput.LookAhead(1);
                    if ((current < 0 || current > 33) && (current < 35 || current > 65535))
                    {
                        DiagnosticRecord error = new DiagnosticRecord((GrammarRule)null, CharInput);
                        ReportError(error);
                        throw error;
                    }
                    CharInput.Reset();
                }
                // For example, the text "ab" matches the opening quote, takes 'a' and 'b' in the
                // loop, stops at the second quote and matches it here.
                Match(34);
                break;
            case 2:
                Match(39);
                while (true)
                {
                    int more = 2;
                    int next = CharInput.LookAhead(1);
                    // Same loop for the single-quoted form: every code in 0..65535 except 39
                    // belongs to the body.
                    if (next >= 0 && next <= 38 || next >= 40 && next <= 65535)
                    {
                        more = 1;
                    }
                    if (more != 1)
                    {
                        break;
                    }
                    int current = CharInput.LookAhead(1);
                    if ((current < 0 || current > 38) && (current < 40 || current > 65535))
                    {
                        DiagnosticRecord error = new DiagnosticRecord((GrammarRule)null, CharInput);
                        ReportError(error);
                        throw error;
                    }
                    CharInput.Reset();
                }
                Match(39);
                break;
        }
        ParseState.column = type;
        ParseState.channel = channel;
    }

    /// <summary>
    /// Consumes one or more of tab, line feed, carriage return and space (codes 9, 10, 13, 32) as
    /// token 34.
    /// </summary>
    public void ScanWhitespace()
    {
        int type = 34;
        int count = 0;
        while (true)
        {
            int alternative = 2;
            int next = CharInput.LookAhead(1);
            if (next >= 9 && next <= 10 || next == 13 || next == 32)
            {
                alternative = 1;
            }
            if (alternative == 1)
            {
                int current = CharInput.LookAhead(1);
                if (current >= 9 && current <= 10 || current == 13 || current == 32)
                {
                    CharInput.Reset();
                }
                else
                {
                    DiagnosticRecord error = new DiagnosticRecord((GrammarRule)null, CharInput);
                    ReportError(error);
                    throw error;
                }
            }
            else
            {
                // A single space is enough to succeed, while an empty run throws IndexedItem5 with
                // 10.
                if (count >= 1)
                {
                    break;
                }
                throw new IndexedItem5(10, CharInput);
            }
            count++;
        }
        ParseState.column = type;
        // This is the only token method here that sets channel 99 instead of 0.
        ParseState.channel = 99;
    }

    /// <summary>
    /// Scans a name as token 23: one IsNameStartChar character, then any number of IsNameChar
    /// characters. For 'a-b.c1', 'a' is the start and the loop takes '-', 'b', '.', 'c' and '1'.
    /// '1a' fails in ScanNameStart, because digits may not start a name.
    /// </summary>
    public void ScanName()
    {
        int type = 23;
        int channel = 0;
        ScanNameStart();
        while (true)
        {
            int alternative = 2;
            int next = CharInput.LookAhead(1);
            if (IsNameChar(next))
            {
                alternative = 1;
            }
            if (alternative != 1)
            {
                break;
            }
            if (!IsNameChar(CharInput.LookAhead(1)))
            {
                DiagnosticRecord error = new DiagnosticRecord((GrammarRule)null, CharInput);
                ReportError(error);
                throw error;
            }
            CharInput.Reset();
        }
        ParseState.column = type;
        ParseState.channel = channel;
    }

    /// <summary>
    /// Consumes one name-start character. Otherwise it passes a DiagnosticRecord to ReportError and
    /// then throws that same record, so the error is both reported and propagated.
    /// </summary>
    public void ScanNameStart()
    {
        if (IsNameStartChar(CharInput.LookAhead(1)))
        {
            CharInput.Reset();
            return;
        }
        DiagnosticRecord error = new DiagnosticRecord((GrammarRule)null, CharInput);
        ReportError(error);
        throw error;
    }

    /// <summary>
    /// Works like ScanNameStart but accepts the wider IsNameChar set. ScanName tests IsNameChar
    /// inline, so nothing in this class calls this method.
    /// </summary>
    public void ScanNamePart()
    {
        if (IsNameChar(CharInput.LookAhead(1)))
        {
            CharInput.Reset();
            return;
        }
        DiagnosticRecord error = new DiagnosticRecord((GrammarRule)null, CharInput);
        ReportError(error);
        throw error;
    }

    /// <summary>
    /// Allows ASCII letters, underscore and the listed higher Unicode ranges. Digits, '-', '.',
    /// code 183 and codes 768..879 are left out, so they may only follow the first character.
    /// Surrogate code units 55296..57343 belong to neither set.
    /// </summary>
    private static bool IsNameStartChar(int c)
    {
        return c >= 65 && c <= 90
            || c == 95
            || c >= 97 && c <= 122
            || c >= 192 && c <= 214
            || c >= 216 && c <= 246
            || c >= 248 && c <= 767
            || c >= 880 && c <= 893
            || c >= 895 && c <= 8191
            || c >= 8204 && c <= 8205
            || c >= 8304 && c <= 8591
            || c >= 11264 && c <= 12271
            || c >= 12289 && c <= 55295
            || c >= 63744 && c <= 64975
            || c >= 65008 && c <= 65533;
    }

    /// <summary>
    /// Adds to the start set codes 45 and 46, digits 48..57, code 183, the 768..879 gap (merged
    /// here into 248..893) and 8255..8256. Every start character is also a name character.
    /// </summary>
    private static bool IsNameChar(int c)
    {
        return c >= 45 && c <= 46
            || c >= 48 && c <= 57
            || c >= 65 && c <= 90
            || c == 95
            || c >= 97 && c <= 122
            || c == 183
            || c >= 192 && c <= 214
            || c >= 216 && c <= 246
            || c >= 248 && c <= 893
            || c >= 895 && c <= 8191
            || c >= 8204 && c <= 8205
            || c >= 8255 && c <= 8256
            || c >= 8304 && c <= 8591
            || c >= 11264 && c <= 12271
            || c >= 12289 && c <= 55295
            || c >= 63744 && c <= 64975
            || c >= 65008 && c <= 65533;
    }

    /// <summary>
    /// Scans one token. SymbolTables.Parse returns an alternative, and cases 1 to 36 pass control
    /// to the matching scan method. The case numbers are the only link between Parse's result and
    /// those methods, so renumbering either side sends input to the wrong method.
    /// </summary>
    public override void ScanToken()
    {
        int alternative = SymbolTables.Parse(CharInput);
        switch (alternative)
        {
            // Any result outside 1..36 returns at once without calling a scan method.
            default:
                return;
            case 1:
                ScanTilde();
                return;
            case 2:
                ScanApostrophe();
                return;
            case 3:
                ScanAt();
                return;
            case 4:
                ScanCaret();
                return;
            case 5:
                ScanColon();
                return;
            case 6:
                ScanComma();
                return;
            case 7:
                ScanDot();
                return;
            case 8:
                ScanSemicolon();
                return;
            case 9:
                ScanQuestion();
                return;
            case 10:
                ScanOpenBracket();
                return;
            case 11:
                ScanBang();
                return;
            case 12:
                ScanLess();
                return;
            case 13:
                ScanOpenParen();
                return;
            case 14:
                ScanMinus();
                return;
            case 15:
                ScanGreater();
                return;
            case 16:
                ScanStar();
                return;
            case 17:
                ScanSlash();
                return;
            case 18:
                ScanPipe();
                return;
            case 19:
                ScanPlus();
                return;
            case 20:
                ScanDoubleQuote();
                return;
            case 21:
                ScanCloseBracket();
                return;
            case 22:
                ScanCloseParen();
                return;
            case 23:
                ScanPercent();
                return;
            case 24:
                ScanDollar();
                return;
            case 25:
                ScanEquals();
                return;
            case 26:
                ScanAmpersand();
                return;
            case 27:
                ScanHashMark();
                return;
            case 28:
                ScanBraceOpen();
                return;
            case 29:
                ScanBraceClose();
                return;
            case 30:
                ScanBackquote();
                return;
            case 31:
                ScanTypeSuffix();
                return;
            case 32:
                ScanNumber();
                return;
            case 33:
                ScanSpecialSymbol();
                return;
            case 34:
                ScanQuotedString();
                return;
            case 35:
                ScanWhitespace();
                return;
            case 36:
                ScanName();
                return;
        }
    }

    /// <summary>
    /// Builds both readers for this instance with the lexer as their owner and gives only
    /// SymbolTables a reduce handler. Both constructors call this method.
    /// </summary>
    private void InitializeTables()
    {
        CharTables = new GrammarLexer.CharReader(this);
        SymbolTables = new GrammarLexer.SymbolReader(this);
        // SymbolTables calls this handler with a state and the input. For states 0 and 1 it looks
        // one character ahead and returns the next state; any other state is reported and thrown
        // as LocatedError with 12.
        SymbolTables.reduceHandler = new TableDrivenParser.ParseActionDelegate((TableDrivenParser parser, int state, IRowCounter input) =>
        {
            int originalState = state;
            switch (state)
            {
                case 0:
                {
                    // From state 0, any code in 0..65535 leads to state 37 and any other value to
                    // 36.
                    int next = input.LookAhead(1);
                    state = -1;
                    if (next >= 0 && next <= 65535)
                    {
                        state = 37;
                    }
                    else
                    {
                        state = 36;
                    }
                    // At this point state is 36, 37 or 46, so states 0 and 1 always return here.
                    if (state >= 0)
                    {
                        return state;
                    }
                    break;
                }
                case 1:
                {
                    int next = input.LookAhead(1);
                    state = -1;
                    // From state 1, any code in 0..65535 leads to state 37 and any other value to
                    // 46.
                    if (next >= 0 && next <= 65535)
                    {
                        state = 37;
                    }
                    else
                    {
                        state = 46;
                    }
                    if (state >= 0)
                    {
                        return state;
                    }
                    break;
                }
            }
            // Reached only for states other than 0 and 1. The error goes to parser.OnError before
            // it is thrown, carrying 12 and the unhandled state.
            LocatedError error = new LocatedError(parser.GetSourceName(), 12, originalState, input);
            parser.OnError(error);
            throw error;
        });
    }

    /// <summary>
    /// Binds TableDrivenParser to the static Symbol tables. The arrays are assigned by reference,
    /// so every SymbolReader shares one copy of the data.
    /// </summary>
    protected sealed class SymbolReader : TableDrivenParser
    {
        public SymbolReader(IScannerOwner owner)
        {
            context = owner;
            position = 12;
            fallbackState = GrammarLexer.SymbolFallbackStates;
            acceptState = GrammarLexer.SymbolAcceptStates;
            charMin = GrammarLexer.SymbolMins;
            charMax = GrammarLexer.SymbolMaxes;
            tokenTypes = GrammarLexer.SymbolTokenTypes;
            stateFlags = GrammarLexer.SymbolStateFlags;
            transitions = GrammarLexer.SymbolTransitions;
        }
    }

    /// <summary>
    /// Binds TableDrivenParser to the static Char tables for ScanSpecialSymbol. It sets position 6
    /// where SymbolReader sets 12, and InitializeTables gives it no reduce handler.
    /// </summary>
    protected sealed class CharReader : TableDrivenParser
    {
        public CharReader(IScannerOwner owner)
        {
            context = owner;
            position = 6;
            fallbackState = GrammarLexer.CharFallbackStates;
            acceptState = GrammarLexer.CharAcceptStates;
            charMin = GrammarLexer.CharMins;
            charMax = GrammarLexer.CharMaxes;
            tokenTypes = GrammarLexer.CharTokenTypes;
            stateFlags = GrammarLexer.CharStateFlags;
            transitions = GrammarLexer.CharTransitions;
        }
    }
}
