/*
 * Splits script source text into tokens. ParseCore asks the table-driven SecondaryScanner which of
 * 117 alternatives starts at the current input, then calls the matching reader. Each reader
 * consumes characters through Input, MatchChar, MatchString, MatchCharRange and Advance, and
 * records the result in ParseDepthState.TokenType and Channel. Readers for real tokens set Channel
 * 0, while the whitespace, line-break and comment readers set 99. GetStyle remembers the last
 * channel-0 token, which IsRegexAllowed uses both in ClassifyToken, the secondary scanner's
 * handler, and in ReadRegexLiteral to decide whether a '/' may begin a regular expression.
 * ReadDecimalNumber uses the PrimaryScanner to choose among three number shapes, and both scanners
 * read static tables that the static constructor builds once.
 */
using System;

/// <summary>
/// Input, ParseDepthState, MatchChar, MatchString, MatchCharRange, Advance and Recover are not
/// declared here; they come from ScannerBase2 or its bases and are used by every reader below.
/// </summary>
internal sealed class ScriptTokenizer : ScannerBase2 {
    /// <summary>
    /// The last token GetStyle returned whose channel was 0. It stays null until the first such
    /// token, and IsRegexAllowed treats null as allowing a regex. Tokens on channel 99 (whitespace,
    /// line breaks, comments) never replace it.
    /// </summary>
    private IRankedItem lastSignificantToken;
    /// <summary>
    /// Used only by ReadDecimalNumber to pick one of its three number shapes; created by
    /// InitializeScanners from the primary tables.
    /// </summary>
    protected ScriptTokenizer.PrimaryScanner decimalScanner;
    /// <summary>
    /// Used by ParseCore to pick which reader runs; its Handler is ClassifyToken, so its choice can
    /// depend on lastSignificantToken.
    /// </summary>
    protected ScriptTokenizer.SecondaryScanner tokenScanner;
    /// <summary>
    /// The primary* fields are filled once by the static constructor and assigned to every
    /// PrimaryScanner created by the instance constructors.
    /// </summary>
    private static readonly String[] primaryTransitionRows;
    private static readonly short[] primaryTokenEndStates;
    private static readonly short[] primaryEndOfInputStates;
    private static readonly char[] primaryRangeStarts;
    private static readonly char[] primaryRangeEnds;
    private static readonly short[] primaryAcceptStates;
    private static readonly short[] primaryActionCodes;
    private static readonly short[][] primaryTransitions;
    /// <summary>
    /// The secondary* fields are built the same way and handed to every SecondaryScanner.
    /// </summary>
    private static readonly String[] secondaryTransitionRows;
    private static readonly short[] secondaryTokenEndStates;
    private static readonly short[] secondaryEndOfInputStates;
    private static readonly char[] secondaryRangeStarts;
    private static readonly char[] secondaryRangeEnds;
    private static readonly short[] secondaryAcceptStates;
    private static readonly short[] secondaryActionCodes;
    private static readonly short[][] secondaryTransitions;

    /// <summary>
    /// Both constructors must call InitializeScanners; otherwise ParseCore and ReadDecimalNumber
    /// would call Scan on null scanner fields.
    /// </summary>
    public ScriptTokenizer() {
        InitializeScanners();
    }

    /// <summary>
    /// Passes a and b unchanged to the ScannerBase2 constructor, then creates the scanners exactly
    /// as the parameterless constructor does.
    /// </summary>
    public ScriptTokenizer(IIntegerCollection a, ParseState3 b) : base(a, b) {
        InitializeScanners();
    }

    /// <summary>
    /// Runs once, before any instance exists, so the tables are ready before a scanner reads them.
    /// Each table comes from a string returned by StringDecoder2.GetString and is expanded by the
    /// matching TableDrivenScanner helper: ExpandRunsToShorts for short tables, ExpandRunsToChars
    /// for the range bounds and ExpandRunsToShortTables for the transition rows.
    /// </summary>
    static ScriptTokenizer() {
        System.String[] a = new System.String[] { StringDecoder2.GetString(1580877260), StringDecoder2.GetString(1580877269), StringDecoder2.GetString(1580877292), System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580877292) };

        primaryTransitionRows = a;
        primaryTokenEndStates = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580877305));
        primaryEndOfInputStates = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580877190));
        primaryRangeStarts = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580877211));
        primaryRangeEnds = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580877220));
        primaryAcceptStates = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580876873));
        primaryActionCodes = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580876882));
        // The row array is stored in its field and then expanded, so primaryTransitions is derived
        // from exactly the entries listed in a.
        primaryTransitions = TableDrivenScanner.ExpandRunsToShortTables(primaryTransitionRows);

        // The array is passed whole to ExpandRunsToShortTables, so each entry's position matters.
        // Removing or reordering any entry, including an empty one or one that repeats another's
        // string, shifts every entry after it.
        System.String[] b = new System.String[] {
            StringDecoder2.GetString(1580876899), StringDecoder2.GetString(1580877689), StringDecoder2.GetString(1580877680), StringDecoder2.GetString(1580877597), StringDecoder2.GetString(1580877614), StringDecoder2.GetString(1580877601), StringDecoder2.GetString(1580877770), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580877799),
            StringDecoder2.GetString(1580877808), StringDecoder2.GetString(1580877725), StringDecoder2.GetString(1580877382), StringDecoder2.GetString(1580877401), StringDecoder2.GetString(1580877410), StringDecoder2.GetString(1580877335), StringDecoder2.GetString(1580877358), StringDecoder2.GetString(1580877347), System.String.Empty, System.String.Empty,
            System.String.Empty, StringDecoder2.GetString(1580400352), StringDecoder2.GetString(1580877512), System.String.Empty, StringDecoder2.GetString(1580393016), StringDecoder2.GetString(1580400279), StringDecoder2.GetString(1580400289), StringDecoder2.GetString(1580877525), StringDecoder2.GetString(1580398932), StringDecoder2.GetString(1580877566),
            System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580398960), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580877443), StringDecoder2.GetString(1580877496), StringDecoder2.GetString(1580876125), StringDecoder2.GetString(1580876142),
            StringDecoder2.GetString(1580399103), System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580876131), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580399003), System.String.Empty, System.String.Empty,
            System.String.Empty, System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580398994), System.String.Empty, StringDecoder2.GetString(1580399036), StringDecoder2.GetString(1580399031), StringDecoder2.GetString(1580398670), StringDecoder2.GetString(1580876036),
            StringDecoder2.GetString(1580398825), StringDecoder2.GetString(1580398816), StringDecoder2.GetString(1580398843), StringDecoder2.GetString(1580876057), StringDecoder2.GetString(1580876066), System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580876263), System.String.Empty,
            System.String.Empty, System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580876160), StringDecoder2.GetString(1580399175), StringDecoder2.GetString(1580876187), StringDecoder2.GetString(1580399334), StringDecoder2.GetString(1580399353), StringDecoder2.GetString(1580399344),
            StringDecoder2.GetString(1580399243), StringDecoder2.GetString(1580399234), StringDecoder2.GetString(1580399253), System.String.Empty, StringDecoder2.GetString(1580876196), System.String.Empty, StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580385608), StringDecoder2.GetString(1580875882), StringDecoder2.GetString(1580385636),
            System.String.Empty, System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580385663), System.String.Empty, System.String.Empty, System.String.Empty, System.String.Empty, System.String.Empty,
            StringDecoder2.GetString(1580385545), StringDecoder2.GetString(1580385536), StringDecoder2.GetString(1580385563), StringDecoder2.GetString(1580385554), System.String.Empty, StringDecoder2.GetString(1580385596), StringDecoder2.GetString(1580875819), StringDecoder2.GetString(1580385729), StringDecoder2.GetString(1580385752), StringDecoder2.GetString(1580385747),
            StringDecoder2.GetString(1580385770), StringDecoder2.GetString(1580385789), StringDecoder2.GetString(1580385780), StringDecoder2.GetString(1580385679), StringDecoder2.GetString(1580875828), StringDecoder2.GetString(1580875969), StringDecoder2.GetString(1580876010), StringDecoder2.GetString(1580876029), StringDecoder2.GetString(1580876020), StringDecoder2.GetString(1580875905),
            StringDecoder2.GetString(1580875928), System.String.Empty, System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580875923), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580875946), StringDecoder2.GetString(1580875965),
            StringDecoder2.GetString(1580875956), StringDecoder2.GetString(1580876623), StringDecoder2.GetString(1580876614), StringDecoder2.GetString(1580876633), StringDecoder2.GetString(1580876624), StringDecoder2.GetString(1580876651), StringDecoder2.GetString(1580876668), StringDecoder2.GetString(1580876663), StringDecoder2.GetString(1580876558), StringDecoder2.GetString(1580876545),
            System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580876568), StringDecoder2.GetString(1580876563), StringDecoder2.GetString(1580876586), StringDecoder2.GetString(1580876605), StringDecoder2.GetString(1580876596), StringDecoder2.GetString(1580876751), StringDecoder2.GetString(1580876742), StringDecoder2.GetString(1580876217),
            StringDecoder2.GetString(1580876761), StringDecoder2.GetString(1580876752), System.String.Empty, StringDecoder2.GetString(1580876779), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580876770), StringDecoder2.GetString(1580876687), StringDecoder2.GetString(1580876678), System.String.Empty,
            StringDecoder2.GetString(1580876363), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580876354), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876373), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580876396), StringDecoder2.GetString(1580876391),
            StringDecoder2.GetString(1580876414), StringDecoder2.GetString(1580876401), StringDecoder2.GetString(1580876296), StringDecoder2.GetString(1580876291), StringDecoder2.GetString(1580876314), StringDecoder2.GetString(1580876333), StringDecoder2.GetString(1580876324), StringDecoder2.GetString(1580876351), StringDecoder2.GetString(1580876342), StringDecoder2.GetString(1580876489),
            StringDecoder2.GetString(1580876480), StringDecoder2.GetString(1580876507), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876498), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876517), StringDecoder2.GetString(1580876540), StringDecoder2.GetString(1580876535), StringDecoder2.GetString(1580876430), StringDecoder2.GetString(1580876417),
            StringDecoder2.GetString(1580876440), StringDecoder2.GetString(1580876435), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876458), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876477), StringDecoder2.GetString(1580876468), StringDecoder2.GetString(1580879183), StringDecoder2.GetString(1580879174),
            StringDecoder2.GetString(1580879193), StringDecoder2.GetString(1580879186), StringDecoder2.GetString(1580879207), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879224), StringDecoder2.GetString(1580879117), StringDecoder2.GetString(1580879110), StringDecoder2.GetString(1580879131), StringDecoder2.GetString(1580879148),
            System.String.Empty, StringDecoder2.GetString(1580879137), StringDecoder2.GetString(1580876217), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580879162), StringDecoder2.GetString(1580879311), StringDecoder2.GetString(1580879296), StringDecoder2.GetString(1580879317), System.String.Empty,
            StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879342), System.String.Empty, StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879331), StringDecoder2.GetString(1580879348), StringDecoder2.GetString(1580879241), StringDecoder2.GetString(1580879234), StringDecoder2.GetString(1580879255), StringDecoder2.GetString(1580879272),
            StringDecoder2.GetString(1580879293), StringDecoder2.GetString(1580879286), StringDecoder2.GetString(1580878923), StringDecoder2.GetString(1580878940), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580878929), StringDecoder2.GetString(1580878954), StringDecoder2.GetString(1580876217), System.String.Empty, StringDecoder2.GetString(1580878975),
            System.String.Empty, StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580878960), StringDecoder2.GetString(1580878853), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580878878), StringDecoder2.GetString(1580878867), StringDecoder2.GetString(1580876217), System.String.Empty, System.String.Empty,
            StringDecoder2.GetString(1580876217), System.String.Empty, StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580878884), StringDecoder2.GetString(1580878905), StringDecoder2.GetString(1580878898), StringDecoder2.GetString(1580879047), StringDecoder2.GetString(1580879064), System.String.Empty,
            System.String.Empty, StringDecoder2.GetString(1580879085), StringDecoder2.GetString(1580879078), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879099), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879036), System.String.Empty, StringDecoder2.GetString(1580879025), StringDecoder2.GetString(1580879690),
            StringDecoder2.GetString(1580879711), StringDecoder2.GetString(1580879696), System.String.Empty, StringDecoder2.GetString(1580879717), System.String.Empty, StringDecoder2.GetString(1580879742), StringDecoder2.GetString(1580879731), StringDecoder2.GetString(1580879620), StringDecoder2.GetString(1580879641), StringDecoder2.GetString(1580879634),
            StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879655), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879672), StringDecoder2.GetString(1580879821), System.String.Empty, StringDecoder2.GetString(1580879814), StringDecoder2.GetString(1580879755), System.String.Empty, StringDecoder2.GetString(1580879772),
            System.String.Empty, StringDecoder2.GetString(1580879761), StringDecoder2.GetString(1580876217), System.String.Empty, StringDecoder2.GetString(1580879786), StringDecoder2.GetString(1580879807), System.String.Empty, System.String.Empty, System.String.Empty, System.String.Empty,
            StringDecoder2.GetString(1580879792), StringDecoder2.GetString(1580879429), StringDecoder2.GetString(1580879454), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879443), System.String.Empty, StringDecoder2.GetString(1580879460), System.String.Empty,
            System.String.Empty, StringDecoder2.GetString(1580879481), StringDecoder2.GetString(1580879474), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879367), StringDecoder2.GetString(1580879384), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879405), StringDecoder2.GetString(1580879398), StringDecoder2.GetString(1580879419),
            StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), System.String.Empty, StringDecoder2.GetString(1580876217), System.String.Empty, StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879564), StringDecoder2.GetString(1580876217), System.String.Empty, StringDecoder2.GetString(1580879553),
            StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879578), System.String.Empty, StringDecoder2.GetString(1580879599), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879584), StringDecoder2.GetString(1580879605), StringDecoder2.GetString(1580876217), System.String.Empty, System.String.Empty,
            System.String.Empty, StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879502), StringDecoder2.GetString(1580879491), System.String.Empty, StringDecoder2.GetString(1580879508), StringDecoder2.GetString(1580879529), System.String.Empty, StringDecoder2.GetString(1580876217),
            StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580879522), System.String.Empty, System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580879543), System.String.Empty, StringDecoder2.GetString(1580878152), System.String.Empty,
            StringDecoder2.GetString(1580878173), StringDecoder2.GetString(1580876217), System.String.Empty, StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580878166),
            StringDecoder2.GetString(1580878187), StringDecoder2.GetString(1580878204), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580878193), StringDecoder2.GetString(1580878090), StringDecoder2.GetString(1580878111), StringDecoder2.GetString(1580876217), System.String.Empty, System.String.Empty,
            System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580878096), StringDecoder2.GetString(1580878117), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580876217), StringDecoder2.GetString(1580878142), StringDecoder2.GetString(1580876217), System.String.Empty, StringDecoder2.GetString(1580876217),
            StringDecoder2.GetString(1580876217), System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580878131), System.String.Empty, System.String.Empty, System.String.Empty, StringDecoder2.GetString(1580878276), StringDecoder2.GetString(1580876217), System.String.Empty
        };

        secondaryTransitionRows = b;
        secondaryTokenEndStates = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580878297));
        secondaryEndOfInputStates = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580878840));
        secondaryRangeStarts = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580878733));
        secondaryRangeEnds = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580881119));
        secondaryAcceptStates = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580880166));
        secondaryActionCodes = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580880659));
        // Expanded last, after every other secondary table has been assigned, mirroring the
        // primary block above.
        secondaryTransitions = TableDrivenScanner.ExpandRunsToShortTables(secondaryTransitionRows);
    }

    /// <summary>
    /// Decides from the last channel-0 token whether a '/' here may begin a regular expression.
    /// With no such token yet (null) it returns true. A weight in the listed set returns false, and
    /// any other weight returns true. The listed numbers match TokenType values this class assigns
    /// to decimal (36), hex (68) and octal (112) numbers, identifiers (69), strings (145), the ']'
    /// and ')' readers (126, 131) and the readers that set 54, 108, 152 and 156. For example, after
    /// an identifier it is false, and after '(' (type 91) it is true.
    /// </summary>
    private Boolean IsRegexAllowed() {
        if (lastSignificantToken == null) {
            return true;
        }

        switch (lastSignificantToken.GetWeight()) {
        case 36: 
        case 54: 
        case 68:
        case 69:
        case 108: 
        case 112: 
        case 126: 
        case 131: 
        case 145:
        case 152: 
        case 156: {
            return false;
        }
        }
        return true;
    }

    /// <summary>
    /// Handles identifiers whose first character is outside the ASCII start set tested by
    /// ReadIdentifierOrEscape. The first character must pass Char.IsLetter and is consumed with
    /// Advance; otherwise DescribedItem2 is thrown, so a leading digit or symbol routed here fails.
    /// </summary>
    private void ReadUnicodeIdentifier() {
        Int32 a = Input.LookAhead(1);

        if (IsLetterChar(a)) {
            Advance();
            while (true) {
                a = Input.LookAhead(1);
                // Stops at the first character that is none of these: '$' (36), an ASCII digit or
                // letter, backslash (92), '_' (95), or a Char.IsLetterOrDigit character. Each
                // accepted character goes through ReadIdentifierPart, which may consume a whole
                // backslash-u escape.
                if (a != 36 && !(a >= 48 && a <= 57) && !(a >= 65 && a <= 90) && a != 92 && a != 95 && !(a >= 97 && a <= 122) && !IsLetterOrDigitChar(a)) {
                    break;
                }

                ReadIdentifierPart();
            }

            return;
        }

        throw new DescribedItem2();
    }

    /// <summary>
    /// Casts the look-ahead int to char, so values outside the char range wrap before the test; -1,
    /// for example, becomes U+FFFF, which Char.IsLetterOrDigit rejects, so identifier loops stop
    /// there.
    /// </summary>
    private Boolean IsLetterOrDigitChar(int a) {
        Int32 b = a;

        return System.Char.IsLetterOrDigit((Char) b);
    }

    /// <summary>
    /// Same cast as IsLetterOrDigitChar, but only Char.IsLetter passes, so digits are refused. In
    /// this class it is called only for the first character of a non-ASCII identifier.
    /// </summary>
    private Boolean IsLetterChar(int a) {
        Int32 b = a;

        return System.Char.IsLetter((Char) b);
    }

    /// <summary>
    /// Wraps the base token fetch to keep context for regex detection. A token whose channel is 0
    /// becomes lastSignificantToken. A channel-99 token passes through unchanged, so a '/' after an
    /// identifier followed by a comment still sees the identifier.
    /// </summary>
    public override IRankedItem GetStyle() {
        IRankedItem a = base.GetStyle();

        if (a.GetChannel() == 0) {
            lastSignificantToken = a;
        }

        return a;
    }

    /// <summary>
    /// Returns a fixed string from StringDecoder2; no instance state is read.
    /// </summary>
    public override System.String Language() {
        return StringDecoder2.GetString(1580880688);
    }

    /// <summary>
    /// The fixed-text readers below all follow one pattern. Each matches exact text with
    /// MatchString or one character with MatchChar, then sets TokenType to its own number and
    /// Channel to 0, so GetStyle treats the token as significant. This one is ParseCore alternative
    /// 1 and sets type 4.
    /// </summary>
    public void ReadEqualsSign() {
        MatchString(StringDecoder2.GetString(1580880861));
        ParseDepthState.TokenType = 4;
        ParseDepthState.Channel = 0;
    }

    public void ReadPlusSign() {
        // 43 is '+'; type 5.
        MatchChar(43);
        ParseDepthState.TokenType = 5;
        ParseDepthState.Channel = 0;
    }

    public void ReadMinusSign() {
        // Matches a fixed string as type 6; the single '-' character is read separately by
        // ScanMinus as type 146.
        MatchString(StringDecoder2.GetString(1580880850));
        ParseDepthState.TokenType = 6;
        ParseDepthState.Channel = 0;
    }

    public void ReadAmpersand() {
        // 38 is '&'; type 7.
        MatchChar(38);
        ParseDepthState.TokenType = 7;
        ParseDepthState.Channel = 0;
    }

    public void ReadPipe() {
        MatchString(StringDecoder2.GetString(1580880869));
        ParseDepthState.TokenType = 8;
        ParseDepthState.Channel = 0;
    }

    public void ReadEqualsToken() {
        // 61 is '='. This single-character reader sets type 11, separate from ReadEqualsSign,
        // which matches a string and sets type 4.
        MatchChar(61);
        ParseDepthState.TokenType = 11;
        ParseDepthState.Channel = 0;
    }

    public void ReadCaretToken() {
        MatchString(StringDecoder2.GetString(1580226420));
        ParseDepthState.TokenType = 14;
        ParseDepthState.Channel = 0;
    }

    public void ReadTildeToken() {
        MatchString(StringDecoder2.GetString(1580918710));
        ParseDepthState.TokenType = 15;
        ParseDepthState.Channel = 0;
    }

    public void ReadQuestionDot() {
        MatchString(StringDecoder2.GetString(1580880892));
        ParseDepthState.TokenType = 19;
        ParseDepthState.Channel = 0;
    }

    public void ReadArrowToken() {
        MatchString(StringDecoder2.GetString(1580942615));
        ParseDepthState.TokenType = 21;
        ParseDepthState.Channel = 0;
    }

    public void ReadBangToken() {
        MatchString(StringDecoder2.GetString(1580880881));
        ParseDepthState.TokenType = 22;
        ParseDepthState.Channel = 0;
    }

    public void ReadHashToken() {
        MatchString(StringDecoder2.GetString(1580663235));
        ParseDepthState.TokenType = 24;
        ParseDepthState.Channel = 0;
    }

    public void ReadNumberLiteral() {
        // Matches one fixed string as type 26. Numbers made of digits are read by
        // ReadDecimalNumber, ReadOctalNumber and ReadHexNumber, which set types 36, 112 and 68.
        MatchString(StringDecoder2.GetString(1580382758));
        ParseDepthState.TokenType = 26;
        ParseDepthState.Channel = 0;
    }

    public void ReadColon() {
        // 58 is ':'; type 27.
        MatchChar(58);
        ParseDepthState.TokenType = 27;
        ParseDepthState.Channel = 0;
    }

    public void ReadComma() {
        // 44 is ','; type 28.
        MatchChar(44);
        ParseDepthState.TokenType = 28;
        ParseDepthState.Channel = 0;
    }

    public void ReadBraceToken() {
        MatchString(StringDecoder2.GetString(1580880773));
        ParseDepthState.TokenType = 29;
        ParseDepthState.Channel = 0;
    }

    public void ReadDotToken() {
        MatchString(StringDecoder2.GetString(1580274446));
        ParseDepthState.TokenType = 30;
        ParseDepthState.Channel = 0;
    }

    public void ReadAtToken() {
        MatchString(StringDecoder2.GetString(1580880793));
        ParseDepthState.TokenType = 32;
        ParseDepthState.Channel = 0;
    }

    public void ReadCaretAssign() {
        MatchString(StringDecoder2.GetString(1580423844));
        ParseDepthState.TokenType = 33;
        ParseDepthState.Channel = 0;
    }

    public void ReadBackquote() {
        MatchString(StringDecoder2.GetString(1580708682));
        ParseDepthState.TokenType = 37;
        ParseDepthState.Channel = 0;
    }

    public void ReadDollarToken() {
        MatchString(StringDecoder2.GetString(1580438373));
        ParseDepthState.TokenType = 38;
        ParseDepthState.Channel = 0;
    }

    public void ReadSlash() {
        // 47 is '/'. Alone it is ParseCore alternative 22 with type 39. ReadRegexLiteral also
        // calls it for both delimiters, and its closing assignment replaces the 39 with 129.
        MatchChar(47);
        ParseDepthState.TokenType = 39;
        ParseDepthState.Channel = 0;
    }

    public void ReadStarToken() {
        MatchString(StringDecoder2.GetString(1580880814));
        ParseDepthState.TokenType = 40;
        ParseDepthState.Channel = 0;
    }

    public void ReadPercentToken() {
        MatchString(StringDecoder2.GetString(1580880801));
        ParseDepthState.TokenType = 41;
        ParseDepthState.Channel = 0;
    }

    public void ReadPeriodToken() {
        // 46 is '.'; type 42. A '.' followed by digits goes to ReadDecimalNumber instead when the
        // scanner picks alternative 113.
        MatchChar(46);
        ParseDepthState.TokenType = 42;
        ParseDepthState.Channel = 0;
    }

    public void ReadShiftToken() {
        MatchString(StringDecoder2.GetString(1580722396));
        ParseDepthState.TokenType = 43;
        ParseDepthState.Channel = 0;
    }

    public void ReadSemicolon() {
        MatchString(StringDecoder2.GetString(1580880824));
        ParseDepthState.TokenType = 45;
        ParseDepthState.Channel = 0;
    }

    public void ReadTabToken() {
        MatchString(StringDecoder2.GetString(1580880461));
        ParseDepthState.TokenType = 46;
        ParseDepthState.Channel = 0;
    }

    public void ReadLessThan() {
        MatchString(StringDecoder2.GetString(1580580676));
        ParseDepthState.TokenType = 48;
        ParseDepthState.Channel = 0;
    }

    public void ReadGreaterThan() {
        MatchString(StringDecoder2.GetString(1580880454));
        ParseDepthState.TokenType = 51;
        ParseDepthState.Channel = 0;
    }

    public void ReadLeftBracket() {
        MatchString(StringDecoder2.GetString(1580880469));
        ParseDepthState.TokenType = 53;
        ParseDepthState.Channel = 0;
    }

    public void ReadRightBracket() {
        MatchString(StringDecoder2.GetString(1580717535));
        // Type 54 is in IsRegexAllowed's refusal set, so a '/' right after this token reads as an
        // operator.
        ParseDepthState.TokenType = 54;
        ParseDepthState.Channel = 0;
    }

    public void ReadLeftParen() {
        MatchString(StringDecoder2.GetString(1580880491));
        ParseDepthState.TokenType = 56;
        ParseDepthState.Channel = 0;
    }

    public void ReadRightParen() {
        MatchString(StringDecoder2.GetString(1580880511));
        ParseDepthState.TokenType = 57;
        ParseDepthState.Channel = 0;
    }

    public void ReadQuestionToken() {
        MatchString(StringDecoder2.GetString(1580695505));
        ParseDepthState.TokenType = 58;
        ParseDepthState.Channel = 0;
    }

    public void ReadLogicalAnd() {
        MatchString(StringDecoder2.GetString(1580470449));
        ParseDepthState.TokenType = 59;
        ParseDepthState.Channel = 0;
    }

    public void ReadLogicalOr() {
        MatchString(StringDecoder2.GetString(1581215873));
        ParseDepthState.TokenType = 62;
        ParseDepthState.Channel = 0;
    }

    public void ReadNullish() {
        MatchString(StringDecoder2.GetString(1580880397));
        ParseDepthState.TokenType = 63;
        ParseDepthState.Channel = 0;
    }

    public void ReadSpreadToken() {
        // 62 is '>'; type 64.
        MatchChar(62);
        ParseDepthState.TokenType = 64;
        ParseDepthState.Channel = 0;
    }

    public void ReadLineBreak() {
        MatchString(StringDecoder2.GetString(1580385062));
        // Channel 0 here, unlike ReadNewlineSequence's 99, so GetStyle does record this token.
        ParseDepthState.TokenType = 65;
        ParseDepthState.Channel = 0;
    }

    public void ReadTemplateStart() {
        MatchString(StringDecoder2.GetString(1580222593));
        ParseDepthState.TokenType = 73;
        ParseDepthState.Channel = 0;
    }

    public void ReadEscapeUnicode() {
        MatchString(StringDecoder2.GetString(1580880390));
        ParseDepthState.TokenType = 74;
        ParseDepthState.Channel = 0;
    }

    public void ReadEscapeHex() {
        MatchString(StringDecoder2.GetString(1580384174));
        ParseDepthState.TokenType = 75;
        ParseDepthState.Channel = 0;
    }

    public void ReadEscapeOctal() {
        MatchString(StringDecoder2.GetString(1580723035));
        ParseDepthState.TokenType = 76;
        ParseDepthState.Channel = 0;
    }

    public void ReadEscapeNul() {
        MatchString(StringDecoder2.GetString(1580880401));
        ParseDepthState.TokenType = 77;
        ParseDepthState.Channel = 0;
    }

    public void ReadEscapeBackspace() {
        MatchString(StringDecoder2.GetString(1580880424));
        ParseDepthState.TokenType = 78;
        ParseDepthState.Channel = 0;
    }

    public void ReadEscapeFormFeed() {
        MatchString(StringDecoder2.GetString(1581184166));
        ParseDepthState.TokenType = 79;
        ParseDepthState.Channel = 0;
    }

    public void ReadEscapeVerticalTab() {
        MatchString(StringDecoder2.GetString(1580880443));
        ParseDepthState.TokenType = 80;
        ParseDepthState.Channel = 0;
    }

    public void ReadTildeOperator() {
        // 126 is '~'; type 81.
        MatchChar(126);
        ParseDepthState.TokenType = 81;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken84() {
        MatchString(StringDecoder2.GetString(1580880587));
        ParseDepthState.TokenType = 84;
        ParseDepthState.Channel = 0;
    }

    public void ScanOpenBrace() {
        // 123 is '{'; type 85.
        MatchChar(123);
        ParseDepthState.TokenType = 85;
        ParseDepthState.Channel = 0;
    }

    public void ScanOpenBracket() {
        // 91 is '['; type 86.
        MatchChar(91);
        ParseDepthState.TokenType = 86;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken89() {
        MatchString(StringDecoder2.GetString(1581229856));
        ParseDepthState.TokenType = 89;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken90() {
        MatchString(StringDecoder2.GetString(1580880578));
        ParseDepthState.TokenType = 90;
        ParseDepthState.Channel = 0;
    }

    public void ScanOpenParen() {
        // 40 is '('; type 91. This type is not in IsRegexAllowed's refusal set, so a '/' after '('
        // may start a regex.
        MatchChar(40);
        ParseDepthState.TokenType = 91;
        ParseDepthState.Channel = 0;
    }

    public void ScanLessThan() {
        // 60 is '<'; type 93.
        MatchChar(60);
        ParseDepthState.TokenType = 93;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken94() {
        MatchString(StringDecoder2.GetString(1580385081));
        ParseDepthState.TokenType = 94;
        ParseDepthState.Channel = 0;
    }

    public void ScanPercent() {
        // 37 is '%'; type 95.
        MatchChar(37);
        ParseDepthState.TokenType = 95;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken96() {
        MatchString(StringDecoder2.GetString(1580880597));
        ParseDepthState.TokenType = 96;
        ParseDepthState.Channel = 0;
    }

    public void ScanAsterisk() {
        // 42 is '*'; type 97.
        MatchChar(42);
        ParseDepthState.TokenType = 97;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken98() {
        MatchString(StringDecoder2.GetString(1580383301));
        ParseDepthState.TokenType = 98;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken101() {
        MatchString(StringDecoder2.GetString(1580880620));
        ParseDepthState.TokenType = 101;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken104() {
        MatchString(StringDecoder2.GetString(1580708109));
        ParseDepthState.TokenType = 104;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken105() {
        MatchString(StringDecoder2.GetString(1580650739));
        ParseDepthState.TokenType = 105;
        ParseDepthState.Channel = 0;
    }

    public void ReadBangOperator() {
        // 33 is '!'; type 106.
        MatchChar(33);
        ParseDepthState.TokenType = 106;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken107() {
        MatchString(StringDecoder2.GetString(1580880611));
        ParseDepthState.TokenType = 107;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken108() {
        MatchString(StringDecoder2.GetString(1580709356));
        // Type 108 is in IsRegexAllowed's refusal set, so a following '/' is not taken as a regex.
        ParseDepthState.TokenType = 108;
        ParseDepthState.Channel = 0;
    }

    public void ReadPipeOperator() {
        // 124 is '|'; type 113.
        MatchChar(124);
        ParseDepthState.TokenType = 113;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken114() {
        MatchString(StringDecoder2.GetString(1580383648));
        ParseDepthState.TokenType = 114;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken115() {
        MatchString(StringDecoder2.GetString(1580670127));
        ParseDepthState.TokenType = 115;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken120() {
        MatchString(StringDecoder2.GetString(1580880629));
        ParseDepthState.TokenType = 120;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken121() {
        MatchString(StringDecoder2.GetString(1580920579));
        ParseDepthState.TokenType = 121;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken123() {
        MatchString(StringDecoder2.GetString(1580880523));
        ParseDepthState.TokenType = 123;
        ParseDepthState.Channel = 0;
    }

    public void ScanQuestion() {
        // 63 is '?'; type 124.
        MatchChar(63);
        ParseDepthState.TokenType = 124;
        ParseDepthState.Channel = 0;
    }

    public void ScanCloseBrace() {
        // 125 is '}'; type 125. It is not in the refusal set, so a '/' after '}' may begin a
        // regex.
        MatchChar(125);
        ParseDepthState.TokenType = 125;
        ParseDepthState.Channel = 0;
    }

    public void ScanCloseBracket() {
        // 93 is ']'; type 126, which IsRegexAllowed refuses, so '/' after ']' is division.
        MatchChar(93);
        ParseDepthState.TokenType = 126;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken130() {
        MatchString(StringDecoder2.GetString(1580569337));
        ParseDepthState.TokenType = 130;
        ParseDepthState.Channel = 0;
    }

    public void ScanCloseParen() {
        // 41 is ')'; type 131, also refused by IsRegexAllowed.
        MatchChar(41);
        ParseDepthState.TokenType = 131;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken132() {
        MatchString(StringDecoder2.GetString(1580580703));
        ParseDepthState.TokenType = 132;
        ParseDepthState.Channel = 0;
    }

    public void ScanSemicolon() {
        // 59 is ';'; type 133.
        MatchChar(59);
        ParseDepthState.TokenType = 133;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken134() {
        MatchString(StringDecoder2.GetString(1580250660));
        ParseDepthState.TokenType = 134;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken135() {
        MatchString(StringDecoder2.GetString(1580880542));
        ParseDepthState.TokenType = 135;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken136() {
        MatchString(StringDecoder2.GetString(1580922191));
        ParseDepthState.TokenType = 136;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken137() {
        MatchString(StringDecoder2.GetString(1580290562));
        ParseDepthState.TokenType = 137;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken138() {
        MatchString(StringDecoder2.GetString(1580880528));
        ParseDepthState.TokenType = 138;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken139() {
        MatchString(StringDecoder2.GetString(1580880554));
        ParseDepthState.TokenType = 139;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken140() {
        MatchString(StringDecoder2.GetString(1580880572));
        ParseDepthState.TokenType = 140;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken144() {
        MatchString(StringDecoder2.GetString(1580609096));
        ParseDepthState.TokenType = 144;
        ParseDepthState.Channel = 0;
    }

    public void ScanMinus() {
        // 45 is '-'; type 146.
        MatchChar(45);
        ParseDepthState.TokenType = 146;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken147() {
        MatchString(StringDecoder2.GetString(1580880561));
        ParseDepthState.TokenType = 147;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken148() {
        MatchString(StringDecoder2.GetString(1580666362));
        ParseDepthState.TokenType = 148;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken149() {
        MatchString(StringDecoder2.GetString(1580374537));
        ParseDepthState.TokenType = 149;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken150() {
        MatchString(StringDecoder2.GetString(1580883272));
        ParseDepthState.TokenType = 150;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken152() {
        MatchString(StringDecoder2.GetString(1580891133));
        // Type 152 is in IsRegexAllowed's refusal set.
        ParseDepthState.TokenType = 152;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken153() {
        MatchString(StringDecoder2.GetString(1580883285));
        ParseDepthState.TokenType = 153;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken154() {
        MatchString(StringDecoder2.GetString(1580883305));
        ParseDepthState.TokenType = 154;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken155() {
        MatchString(StringDecoder2.GetString(1580883324));
        ParseDepthState.TokenType = 155;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken156() {
        MatchString(StringDecoder2.GetString(1580669102));
        // Type 156 is in IsRegexAllowed's refusal set.
        ParseDepthState.TokenType = 156;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken157() {
        MatchString(StringDecoder2.GetString(1580883212));
        ParseDepthState.TokenType = 157;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken158() {
        MatchString(StringDecoder2.GetString(1580883206));
        ParseDepthState.TokenType = 158;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken161() {
        MatchString(StringDecoder2.GetString(1580384037));
        ParseDepthState.TokenType = 161;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken162() {
        MatchString(StringDecoder2.GetString(1580883221));
        ParseDepthState.TokenType = 162;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken163() {
        MatchString(StringDecoder2.GetString(1580883246));
        ParseDepthState.TokenType = 163;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken165() {
        MatchString(StringDecoder2.GetString(1580883263));
        ParseDepthState.TokenType = 165;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken167() {
        MatchString(StringDecoder2.GetString(1580883251));
        ParseDepthState.TokenType = 167;
        ParseDepthState.Channel = 0;
    }

    public void ScanCaret() {
        // 94 is '^'; type 168.
        MatchChar(94);
        ParseDepthState.TokenType = 168;
        ParseDepthState.Channel = 0;
    }

    public void EmitToken169() {
        MatchString(StringDecoder2.GetString(1580383675));
        ParseDepthState.TokenType = 169;
        ParseDepthState.Channel = 0;
    }

    /// <summary>
    /// This matcher and the single-character matchers after it set no TokenType or Channel. Most of
    /// them are building blocks for the escape, string and regex readers, whose own final
    /// assignments decide the token. 92 is backslash.
    /// </summary>
    public void ReadBackslash() {
        MatchChar(92);
    }

    public void ReadDoubleQuote() {
        // 34 is the double quote; it opens and closes the double-quoted branch of
        // ReadStringLiteral.
        MatchChar(34);
    }

    public void ReadSingleQuote() {
        // 39 is the single quote; it opens and closes the single-quoted branch of
        // ReadStringLiteral.
        MatchChar(39);
    }

    public void ReadTabChar() {
        // 9 is horizontal tab.
        MatchChar(9);
    }

    public void ReadVerticalTabChar() {
        // 11 is vertical tab.
        MatchChar(11);
    }

    public void ReadFormFeedChar() {
        // 12 is form feed.
        MatchChar(12);
    }

    public void ReadSpaceChar() {
        // 32 is space.
        MatchChar(32);
    }

    public void ReadNbspChar() {
        // 160 is the no-break space.
        MatchChar(160);
    }

    /// <summary>
    /// Consumes exactly one character from the listed set: 5760 (U+1680), 6158 (U+180E), 8192 to
    /// 8202 (U+2000 to U+200A), 8239 (U+202F), 8287 (U+205F) and 12288 (U+3000). Input.Clear is the
    /// step this class uses to take the character it has just looked at.
    /// </summary>
    public void ReadWhitespaceRun() {
        switch (Input.LookAhead(1)) {
        case 5760:
        case 6158:
        case 8239:
        case 8287:
        case 8192:
        case 8193:
        case 8194:
        case 8195:
        case 8196:
        case 8197:
        case 8198:
        case 8199:
        case 8200:
        case 8201:
        case 8202:
        case 12288: {
            Input.Clear();
            break;
        }

        default: {
            // Recover is given the DiagnosticMessage before it is thrown, so the base class sees
            // the error as well as the caller; the other single-character checks below do the
            // same.
            DiagnosticMessage a = new DiagnosticMessage(null, Input);

            Recover(a);
            throw a;
        }
        }
    }

    /// <summary>
    /// Consumes a run of one or more whitespace characters: tab, vertical tab, form feed, space,
    /// no-break space and the Unicode spaces accepted by ReadWhitespaceRun. Line terminators are
    /// not included and become their own token. For example, space, tab, space consumes three
    /// characters and stops before the next non-space.
    /// </summary>
    public void SkipWhitespace() {
        for (Int32 a = 0; true; a += 1) {
            switch (Input.LookAhead(1)) {
            case 9:
            case 11:
            case 12:
            case 32:
            case 160:
            case 5760:
            case 6158:
            case 8239:
            case 8287:
            case 12288:
            case 8192:
            case 8193:
            case 8194:
            case 8195:
            case 8196:
            case 8197:
            case 8198:
            case 8199:
            case 8200:
            case 8201:
            case 8202: {
                Input.Clear();
                break;
            }

            default: {
                // a counts consumed characters and only serves to reject an empty run: if the very
                // first character is not whitespace, OrdinalWrapper(1, Input) is thrown.
                if (a < 1) {
                    throw new OrdinalWrapper(1, Input);
                }

                // Type 166 on channel 99, so GetStyle leaves lastSignificantToken pointing at the
                // token before the spaces.
                ParseDepthState.TokenType = 166;
                ParseDepthState.Channel = 99;
                return;
            }
            }
        }
    }

    /// <summary>
    /// Matches character 10 (line feed).
    /// </summary>
    public void ReadCarriageReturn() {
        MatchChar(10);
    }

    /// <summary>
    /// Matches character 13 (carriage return).
    /// </summary>
    public void ReadLineFeedChar() {
        MatchChar(13);
    }

    /// <summary>
    /// 8232 is U+2028, the line separator.
    /// </summary>
    public void ReadLineSeparator() {
        MatchChar(8232);
    }

    /// <summary>
    /// 8233 is U+2029, the paragraph separator.
    /// </summary>
    public void ReadParagraphSeparator() {
        MatchChar(8233);
    }

    /// <summary>
    /// Consumes exactly one of 10, 13, 8232 or 8233; any other character goes to Recover and is
    /// thrown as a DiagnosticMessage.
    /// </summary>
    public void ReadLineTerminator() {
        switch (Input.LookAhead(1)) {
        case 10:
        case 13:
        case 8232:
        case 8233: {
            Input.Clear();
            break;
        }

        default: {
            DiagnosticMessage a = new DiagnosticMessage(null, Input);

            Recover(a);
            throw a;
        }
        }
    }

    /// <summary>
    /// Reads one line break as type 47 (fc) on channel 99. The first character picks the
    /// alternative. A 13 must be followed by 10: ReadLineFeedChar matches the 13, then
    /// ReadCarriageReturn matches the 10. A 10, 8232 or 8233 stands alone. So carriage return plus
    /// line feed is one two-character token, and a carriage return followed by anything else fails
    /// in MatchChar(10).
    /// </summary>
    public void ReadNewlineSequence() {
        const int

        fc = 47;

        Int32 d = 4;
        Int32 e = Input.LookAhead(1);

        switch (e) {
        case 13: {
            d = 1;
            break;
        }

        case 10: {
            d = 2;
            break;
        }

        case 8232: {
            d = 3;
            break;
        }

        case 8233: {
            d = 4;
            break;
        }

        default: {
            // Nothing has been consumed when this DescribedItem2 is thrown. The starting value 4
            // of d is replaced on every path that reaches the second switch.
            DescribedItem2 f = new DescribedItem2(System.String.Empty, 2, 0, Input);

            throw f;
        }
        }

        switch (d) {
        case 1: {
            ReadLineFeedChar();
            ReadCarriageReturn();
            break;
        }

        case 2: {
            ReadCarriageReturn();
            break;
        }

        case 3: {
            ReadLineSeparator();
            break;
        }

        case 4: {
            ReadParagraphSeparator();
            break;
        }
        }
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = 99;
    }

    public void ReadBlockComment() {
        const int

        fc = 99;
        MatchString(StringDecoder2.GetString(1581078541));
        while (true) {
            Int32 c = 2;
            Int32 d = Input.LookAhead(1);

            if (d == 42) {
                Int32 e = Input.LookAhead(2);

                if (e == 47) {
                    c = 2;
                } else if ((e >= 0 && e <= 46) || (e >= 48 && e <= 65535)) {
                    c = 1;
                }
            } else if ((d >= 0 && d <= 41) || (d >= 43 && d <= 65535)) {
                c = 1;
            }

            // A look-ahead outside 0..65535 leaves c at 2 and ends the loop, so an unterminated
            // comment fails in the closing MatchString instead of looping.
            if (c != 1) {
                break;
            }

            Advance();
        }
        MatchString(StringDecoder2.GetString(1580864346));
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = 99;
    }

    /// <summary>
    /// Reads a line comment as type 141 on channel 99. After the opening text it consumes every
    /// character up to, but not including, the next 10, 13, 8232 or 8233, so the line break is left
    /// for ReadNewlineSequence. A look-ahead outside 0..65535 also ends the loop, so a comment at
    /// the end of the input is accepted without a line break.
    /// </summary>
    public void ReadLineComment() {
        const int

        fc = 141;
        MatchString(StringDecoder2.GetString(1580385071));

        while (true) {
            Int32 c = 2;
            Int32 d = Input.LookAhead(1);

            if ((d >= 0 && d <= 9) || (d >= 11 && d <= 12) || (d >= 14 && d <= 8231) || (d >= 8234 && d <= 65535)) {
                c = 1;
            }

            if (c != 1) {
                break;
            }

            Int32 e = Input.LookAhead(1);

            if ((e < 0 || e > 9) && (e < 11 || e > 12) && (e < 14 || e > 8231) && (e < 8234 || e > 65535)) {
                DiagnosticMessage f = new DiagnosticMessage(null, Input);

                Recover(f);
                throw f;
            }

            Input.Clear();
        }
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = 99;
    }

    /// <summary>
    /// Consumes one identifier-start unit: a lowercase or uppercase ASCII letter, '$', '_', or a
    /// backslash followed by 'u' and four hex digits. The first switch only classifies the
    /// character so the second can make the right match call. Any other character throws
    /// DescribedItem2 before anything is consumed.
    /// </summary>
    public void ReadIdentifierStart() {
        Int32 a = 5;

        switch (Input.LookAhead(1)) {
        case 97: 
        case 98: 
        case 99: 
        case 100: 
        case 101: 
        case 102: 
        case 103: 
        case 104: 
        case 105: 
        case 106: 
        case 107: 
        case 108: 
        case 109: 
        case 110: 
        case 111: 
        case 112: 
        case 113: 
        case 114: 
        case 115: 
        case 116: 
        case 117: 
        case 118: 
        case 119: 
        case 120: 
        case 121: 
        case 122: {
            a = 1;
            break;
        }

        case 65: 
        case 66: 
        case 67: 
        case 68: 
        case 69: 
        case 70: 
        case 71: 
        case 72: 
        case 73: 
        case 74: 
        case 75: 
        case 76: 
        case 77: 
        case 78: 
        case 79: 
        case 80: 
        case 81: 
        case 82: 
        case 83: 
        case 84: 
        case 85: 
        case 86: 
        case 87: 
        case 88: 
        case 89: 
        case 90: {
            a = 2;
            break;
        }

        case 36: {
            a = 3;
            break;
        }

        case 95: {
            a = 4;
            break;
        }

        case 92: {
            a = 5;
            break;
        }

        default: {
            DescribedItem2 b = new DescribedItem2(System.String.Empty, 5, 0, Input);

            throw b;
        }
        }

        switch (a) {
        case 1: {
            MatchCharRange(97, 122);
            break;
        }

        case 2: {
            MatchCharRange(65, 90);
            break;
        }

        case 3: {
            MatchChar(36);
            break;
        }

        case 4: {
            MatchChar(95);
            break;
        }

        case 5: {
            // The escape consumes six characters: backslash, 'u' and four digits checked by
            // ReadHexDigit. For example, backslash-u-1-2-g fails on 'g' at the third hex digit,
            // after reporting through Recover.
            ReadBackslash();
            MatchChar(117);
            ReadHexDigit();
            ReadHexDigit();
            ReadHexDigit();
            ReadHexDigit();
            break;
        }
        }
    }

    /// <summary>
    /// Consumes one identifier-part unit. ASCII digits go through ReadDecimalDigit. ASCII letters,
    /// '$', backslash and '_' are passed to ReadIdentifierStart, which also handles the backslash-u
    /// escape. Any other character must pass Char.IsLetterOrDigit or KeyValueNode is thrown; a
    /// passing character is taken with Advance, so 'é' (233) lands in case 3 and is consumed.
    /// </summary>
    public void ReadIdentifierPart() {
        Int32 a = 3;

        switch (Input.LookAhead(1)) {
        case 48: 
        case 49: 
        case 50: 
        case 51: 
        case 52: 
        case 53: 
        case 54: 
        case 55: 
        case 56: 
        case 57: {
            a = 1;
            break;
        }

        case 65: 
        case 66: 
        case 67: 
        case 68: 
        case 69: 
        case 70: 
        case 71: 
        case 72: 
        case 73: 
        case 74: 
        case 75: 
        case 76: 
        case 77: 
        case 78: 
        case 79: 
        case 80: 
        case 81: 
        case 82: 
        case 83: 
        case 84: 
        case 85: 
        case 86: 
        case 87: 
        case 88: 
        case 89: 
        case 90: 
        case 36: 
        case 92: 
        case 95:
        case 97: 
        case 98: 
        case 99: 
        case 100: 
        case 101: 
        case 102: 
        case 103: 
        case 104: 
        case 105: 
        case 106: 
        case 107: 
        case 108: 
        case 109: 
        case 110: 
        case 111: 
        case 112: 
        case 113: 
        case 114: 
        case 115: 
        case 116: 
        case 117: 
        case 118: 
        case 119: 
        case 120: 
        case 121: 
        case 122: {
            a = 2;
            break;
        }
        }

        switch (a) {
        case 1: {
            ReadDecimalDigit();
            break;
        }

        case 2: {
            ReadIdentifierStart();
            break;
        }

        case 3: {
            if (!IsLetterOrDigitChar(Input.LookAhead(1))) {
                throw new KeyValueNode(Input, StringDecoder2.GetString(1580883396), StringDecoder2.GetString(1580883411));
            }

            Advance();
            break;
        }
        }
    }

    /// <summary>
    /// Reads an identifier that starts with an ASCII start unit. It takes that unit, then part
    /// units while the next character is '$', backslash, '_', an ASCII letter or digit, or any
    /// Char.IsLetterOrDigit character. For example, 'a1é$' followed by a space consumes four
    /// characters.
    /// </summary>
    public void ReadIdentifierRest() {
        ReadIdentifierStart();
        while (true) {
            Int32 a = 2;
            Int32 b = Input.LookAhead(1);

            switch (b) {
            case 36:
            case 92:
            case 95: {
                a = 1;
                break;
            }

            default: {
                if ((b >= 48 && b <= 57) || (b >= 65 && b <= 90) || (b >= 97 && b <= 122)) {
                    a = 1;
                    break;
                }

                if (IsLetterOrDigitChar(Input.LookAhead(1))) {
                    a = 1;
                }

                break;
            }
            }

            if (a != 1) {
                break;
            }

            ReadIdentifierPart();
        }
    }

    /// <summary>
    /// Produces identifier tokens as type 69 on channel 0. An ASCII letter, '$', backslash or '_'
    /// as the first character goes to ReadIdentifierRest. Anything else, including a digit, goes to
    /// ReadUnicodeIdentifier, which requires Char.IsLetter. Type 69 is in IsRegexAllowed's refusal
    /// set, so a '/' after an identifier reads as an operator.
    /// </summary>
    public void ReadIdentifierOrEscape() {
        const int

        fc = 69;

        const int

        fd = 0;
        Int32 c = 2;
        Int32 d = Input.LookAhead(1);

        switch (d) {
        case 36: 
        case 65: 
        case 66: 
        case 67: 
        case 68: 
        case 69: 
        case 70: 
        case 71: 
        case 72: 
        case 73: 
        case 74: 
        case 75: 
        case 76: 
        case 77: 
        case 78: 
        case 79: 
        case 80: 
        case 81: 
        case 82: 
        case 83: 
        case 84: 
        case 85: 
        case 86: 
        case 87: 
        case 88: 
        case 89: 
        case 90: 
        case 92: 
        case 95:
        case 97: 
        case 98: 
        case 99: 
        case 100: 
        case 101: 
        case 102: 
        case 103: 
        case 104: 
        case 105: 
        case 106: 
        case 107: 
        case 108: 
        case 109: 
        case 110: 
        case 111: 
        case 112: 
        case 113: 
        case 114: 
        case 115: 
        case 116: 
        case 117: 
        case 118: 
        case 119: 
        case 120: 
        case 121: 
        case 122: {
            c = 1;
            break;
        }

        default: {
            c = 2;
            break;
        }
        }

        switch (c) {
        case 1: {
            ReadIdentifierRest();
            break;
        }

        case 2: {
            ReadUnicodeIdentifier();
            break;
        }
        }
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = fd;
    }

    /// <summary>
    /// Consumes one of '0' to '9' (48 to 57). Otherwise it reports through Recover and throws a
    /// DiagnosticMessage; ReadHexDigit and ReadOctalDigit below work the same way with their own
    /// sets.
    /// </summary>
    public void ReadDecimalDigit() {
        switch (Input.LookAhead(1)) {
        case 48:
        case 49:
        case 50:
        case 51:
        case 52:
        case 53:
        case 54:
        case 55:
        case 56:
        case 57: {
            Input.Clear();
            break;
        }

        default: {
            DiagnosticMessage a = new DiagnosticMessage(null, Input);

            Recover(a);
            throw a;
        }
        }
    }

    /// <summary>
    /// Accepts 0 to 9, A to F and a to f.
    /// </summary>
    public void ReadHexDigit() {
        switch (Input.LookAhead(1)) {
        case 48:
        case 49:
        case 50:
        case 51:
        case 52:
        case 53:
        case 54:
        case 55:
        case 56:
        case 57:
        case 65:
        case 66:
        case 67:
        case 68:
        case 69:
        case 70:
        case 97:
        case 98:
        case 99:
        case 100:
        case 101:
        case 102: {
            Input.Clear();
            break;
        }

        default: {
            DiagnosticMessage a = new DiagnosticMessage(null, Input);

            Recover(a);
            throw a;
        }
        }
    }

    /// <summary>
    /// Accepts 0 to 7 only.
    /// </summary>
    public void ReadOctalDigit() {
        switch (Input.LookAhead(1)) {
        case 48:
        case 49:
        case 50:
        case 51:
        case 52:
        case 53:
        case 54:
        case 55: {
            Input.Clear();
            break;
        }

        default: {
            DiagnosticMessage a = new DiagnosticMessage(null, Input);

            Recover(a);
            throw a;
        }
        }
    }

    /// <summary>
    /// Reads an exponent: 'E' or 'e', an optional '+' or '-', then one or more ASCII digits. For
    /// example, 'e-12' consumes four characters. 'e+' followed by a letter consumes two and then
    /// throws.
    /// </summary>
    public void ReadExponentPart() {
        switch (Input.LookAhead(1)) {
        case 69:
        case 101: {
            Input.Clear();
            break;
        }

        default: {
            DiagnosticMessage a = new DiagnosticMessage(null, Input);

            Recover(a);
            throw a;
        }
        }

        Int32 c = 2;
        Int32 d = Input.LookAhead(1);

        switch (d) {
        case 43:
        case 45: {
            c = 1;
            break;
        }
        }

        if (c == 1) {
            switch (Input.LookAhead(1)) {
            case 43:
            case 45: {
                Input.Clear();
                break;
            }

            default: {
                DiagnosticMessage e = new DiagnosticMessage(null, Input);

                Recover(e);
                throw e;
            }
            }
        }

        // f counts exponent digits; stopping with none throws OrdinalWrapper(10, Input).
        for (Int32 f = 0; true; f += 1) {
            Int32 g = Input.LookAhead(1);

            if (g < 48 || g > 57) {
                if (f < 1) {
                    throw new OrdinalWrapper(10, Input);
                }

                return;
            }

            Input.Clear();
        }
    }

    /// <summary>
    /// Reads the integer part of a decimal number: a lone '0', or a digit from 1 to 9 followed by
    /// any number of digits. A leading '0' ends the part at once, so for '007' only the first '0'
    /// is taken and the rest is left to the caller. A non-digit throws DescribedItem2 before
    /// anything is consumed.
    /// </summary>
    public void ReadIntegerPart() {
        Int32 d = 2;
        Int32 e = Input.LookAhead(1);

        switch (e) {
        case 48: {
            d = 1;
            break;
        }

        case 49:
        case 50:
        case 51:
        case 52:
        case 53:
        case 54:
        case 55:
        case 56:
        case 57: {
            d = 2;
            break;
        }

        default: {
            DescribedItem2 f = new DescribedItem2(System.String.Empty, 12, 0, Input);

            throw f;
        }
        }

        switch (d) {
        case 1: {
            MatchChar(48);
            break;
        }

        case 2: {
            MatchCharRange(49, 57);
            // Takes every following ASCII digit, with no limit on length.
            while (true) {
                Int32 b = 2;
                Int32 c = Input.LookAhead(1);

                if (c >= 48 && c <= 57) {
                    b = 1;
                }

                if (b != 1) {
                    break;
                }

                Input.Clear();
            }
            break;
        }
        }
    }

    /// <summary>
    /// Reads decimal number tokens as type 36 on channel 0. The PrimaryScanner looks ahead and
    /// returns the shape. Shape 1 is an integer part, '.' and zero or more digits. Shape 2 is '.'
    /// and at least one digit. Shape 3 is the integer part alone. Any shape may end in an exponent,
    /// read only when 'e' or 'E' follows. For example, '1.5e3' is shape 1, '.5' is shape 2 and '42'
    /// is shape 3.
    /// </summary>
    public void ReadDecimalNumber() {
        const int

        fc = 36;

        const int

        fd = 0;
        Int32 b = 3;

        b = decimalScanner.Scan(Input);

        switch (b) {
        case 1: {
            ReadIntegerPart();
            MatchChar(46);
            // Fraction digits are optional in this shape, so '1.' is a complete number.
            while (true) {
                Int32 c = 2;
                Int32 d = Input.LookAhead(1);

                if (d >= 48 && d <= 57) {
                    c = 1;
                }

                if (c != 1) {
                    break;
                }

                Input.Clear();
            }
            Int32 e = 2;
            Int32 f = Input.LookAhead(1);

            if (f == 69 || f == 101) {
                e = 1;
            }

            if (e == 1) {
                ReadExponentPart();
            }
            break;
        }

        case 2: {
            MatchChar(46);
            // a counts fraction digits; a '.' with no digit after it throws OrdinalWrapper(15,
            // Input).
            for (Int32 a = 0; true; a += 1) {
                Int32 g = Input.LookAhead(1);

                if (g < 48 || g > 57) {
                    if (a < 1) {
                        throw new OrdinalWrapper(15, Input);
                    }

                    break;
                }

                Input.Clear();
            }
            Int32 h = 2;
            Int32 i = Input.LookAhead(1);

            if (i == 69 || i == 101) {
                h = 1;
            }

            if (h == 1) {
                ReadExponentPart();
            }
            break;
        }

        case 3: {
            ReadIntegerPart();
            Int32 j = 2;
            Int32 k = Input.LookAhead(1);

            if (k == 69 || k == 101) {
                j = 1;
            }

            if (j == 1) {
                ReadExponentPart();
            }
            break;
        }
        }
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = fd;
    }

    /// <summary>
    /// Reads octal number tokens as type 112 on channel 0: a '0' and then at least one digit from 0
    /// to 7. A '0' alone throws OrdinalWrapper(19, Input). The token stops before '8' or '9', so
    /// '0178' yields '017'.
    /// </summary>
    public void ReadOctalNumber() {
        const int

        fc = 112;

        const int

        fd = 0;
        MatchChar(48);
        for (Int32 a = 0; true; a += 1) {
            Int32 c = Input.LookAhead(1);

            if (c < 48 || c > 55) {
                if (a < 1) {
                    throw new OrdinalWrapper(19, Input);
                }

                break;
            }

            Input.Clear();
        }
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = fd;
    }

    /// <summary>
    /// Reads hex number tokens as type 68 on channel 0. The input must start with '0' and then 'x'
    /// (120) or 'X' (88), and each case uses its own MatchString. Any other start throws
    /// DescribedItem2, passing 1 instead of 0 when it fails at the second character. At least one
    /// hex digit must follow, else OrdinalWrapper(21, Input); for example, '0x1F' consumes four
    /// characters.
    /// </summary>
    public void ReadHexNumber() {
        const int

        fc = 68;

        const int

        fd = 0;
        Int32 d = 2;
        Int32 e1 = Input.LookAhead(1);

        switch (e1) {
        case 48: {
            Int32 e2 = Input.LookAhead(2);

            switch (e2) {
            case 120: {
                d = 1;
                break;
            }

            case 88: {
                d = 2;
                break;
            }

            default: {
                DescribedItem2 b = new DescribedItem2(System.String.Empty, 20, 1, Input);

                throw b;
            }
            }

            break;
        }

        default: {
            DescribedItem2 g = new DescribedItem2(System.String.Empty, 20, 0, Input);

            throw g;
        }
        }

        switch (d) {
        case 1: {
            MatchString(StringDecoder2.GetString(1580464499));
            break;
        }

        case 2: {
            MatchString(StringDecoder2.GetString(1580464394));
            break;
        }
        }
        for (Int32 a = 0; true; a += 1) {
            Int32 c = Input.LookAhead(1);

            if (!((c >= 48 && c <= 57) || (c >= 65 && c <= 70) || (c >= 97 && c <= 102))) {
                if (a < 1) {
                    throw new OrdinalWrapper(21, Input);
                }

                break;
            }

            Input.Clear();
        }
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = fd;
    }

    /// <summary>
    /// Consumes the single character of a one-character escape, the one right after the backslash.
    /// It accepts anything except 10, 13, 8232, 8233 and the characters ReadEscapeSequence sends
    /// elsewhere: the digits 0 to 9, 'u' (117) and 'x' (120). For example, the 'n' after a
    /// backslash is consumed here.
    /// </summary>
    public void ReadStringChar() {
        Int32 b = Input.LookAhead(1);

        if ((b >= 0 && b <= 9) || (b >= 11 && b <= 12) || (b >= 14 && b <= 47) || (b >= 58 && b <= 116) || (b >= 118 && b <= 119) || (b >= 121 && b <= 8231) || (b >= 8234 && b <= 65535)) {
            Input.Clear();
            return;
        }

        DiagnosticMessage a = new DiagnosticMessage(null, Input);

        Recover(a);
        throw a;
    }

    /// <summary>
    /// Consumes one digit from 0 to 3, the only first digits that ReadOctalEscape allows in a
    /// three-digit escape, which keeps the value at most octal 377, or 255.
    /// </summary>
    public void ReadOctalDigitPair() {
        switch (Input.LookAhead(1)) {
        case 48:
        case 49:
        case 50:
        case 51: {
            Input.Clear();
            break;
        }

        default: {
            DiagnosticMessage a = new DiagnosticMessage(null, Input);

            Recover(a);
            throw a;
        }
        }
    }

    /// <summary>
    /// Reads the digits of an octal escape, looking up to three characters ahead. A first digit 0
    /// to 3 takes three digits if two octal digits follow (case 4), two if one follows (case 2),
    /// and one otherwise (case 1). A first digit 4 to 7 takes two if an octal digit follows (case
    /// 3), else one. For example, '101' takes three, '47' takes two, and '78' takes only the '7'.
    /// </summary>
    public void ReadOctalEscape() {
        Int32 a = 4;
        Int32 b = Input.LookAhead(1);

        switch (b) {
        case 48:
        case 49:
        case 50:
        case 51: {
            Int32 d = Input.LookAhead(2);

            switch (d) {
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55: {
                Int32 e1 = Input.LookAhead(3);

                switch (e1) {
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55: {
                    a = 4;
                    break;
                }

                default: {
                    a = 2;
                    break;
                }
                }

                break;
            }

            default: {
                a = 1;
                break;
            }
            }

            break;
        }

        case 52:
        case 53:
        case 54:
        case 55: {
            Int32 d = Input.LookAhead(2);

            switch (d) {
            case 48:
            case 49:
            case 50:
            case 51:
            case 52:
            case 53:
            case 54:
            case 55: {
                a = 3;
                break;
            }

            default: {
                a = 1;
                break;
            }
            }

            break;
        }

        default: {
            // Reached only when the next character is not 0 to 7; ReadEscapeSequence calls this
            // method only after checking for 0 to 7.
            DescribedItem2 c = new DescribedItem2(System.String.Empty, 22, 0, Input);

            throw c;
        }
        }

        switch (a) {
        case 1: {
            ReadOctalDigit();
            break;
        }

        case 2: {
            ReadOctalDigitPair();
            ReadOctalDigit();
            break;
        }

        case 3: {
            MatchCharRange(52, 55);
            ReadOctalDigit();
            break;
        }

        case 4: {
            ReadOctalDigitPair();
            ReadOctalDigit();
            ReadOctalDigit();
            break;
        }
        }
    }

    /// <summary>
    /// 'x' (120) and then exactly two hex digits; a third hex digit is left for the string loop as
    /// ordinary content.
    /// </summary>
    public void ReadHexEscape() {
        MatchChar(120);
        ReadHexDigit();
        ReadHexDigit();
    }

    /// <summary>
    /// 'u' (117) and then exactly four hex digits.
    /// </summary>
    public void ReadUnicodeEscape() {
        MatchChar(117);
        ReadHexDigit();
        ReadHexDigit();
        ReadHexDigit();
        ReadHexDigit();
    }

    /// <summary>
    /// Reads a backslash and what follows it inside a string literal, choosing by the next
    /// character. Most characters form a one-character escape through ReadStringChar. The digits 0
    /// to 7 go to ReadOctalEscape, and 'x' and 'u' go to the hex and unicode readers. 10 or 13
    /// start a line continuation. '8', '9', 8232, 8233 and values outside 0..65535 pass none of the
    /// tests and throw DescribedItem2.
    /// </summary>
    public void ReadEscapeSequence() {
        ReadBackslash();
        Int32 a = 5;
        Int32 b = Input.LookAhead(1);

        if ((b >= 0 && b <= 9) || (b >= 11 && b <= 12) || (b >= 14 && b <= 47) || (b >= 58 && b <= 116) || (b >= 118 && b <= 119) || (b >= 121 && b <= 8231) || (b >= 8234 && b <= 65535)) {
            a = 1;
        } else if (b >= 48 && b <= 55) {
            a = 2;
        } else if (b == 120) {
            a = 3;
        } else if (b == 117) {
            a = 4;
        } else if (b == 10 || b == 13) {
            a = 5;
        } else {
            DescribedItem2 c = new DescribedItem2(System.String.Empty, 24, 0, Input);

            throw c;
        }

        switch (a) {
        case 1: {
            ReadStringChar();
            break;
        }

        case 2: {
            ReadOctalEscape();
            break;
        }

        case 3: {
            ReadHexEscape();
            break;
        }

        case 4: {
            ReadUnicodeEscape();
            break;
        }

        // Line continuation: an optional 13 is consumed first, then ReadCarriageReturn requires
        // 10. So backslash plus line feed, or plus carriage return and line feed, is accepted,
        // while a backslash before a lone carriage return fails in MatchChar(10).
        case 5: {
            Int32 d = 2;

            if (Input.LookAhead(1) == 13) {
                d = 1;
            }

            if (d == 1) {
                Input.Clear();
            }

            ReadCarriageReturn();
            break;
        }
        }
    }

    /// <summary>
    /// Reads a quoted string as type 145 on channel 0. The opening quote, 39 or 34, picks the
    /// branch, and the closing quote must be the same character, so either quote may appear as
    /// plain content inside the other kind. Every character except that quote, backslash, 10, 13,
    /// 8232 and 8233 is consumed directly, and a backslash is handed to ReadEscapeSequence.
    /// </summary>
    public void ReadStringLiteral() {
        const int

        fc = 145;

        const int

        fd = 0;
        Int32 b = 2;
        Int32 c = Input.LookAhead(1);

        switch (c) {
        case 39: {
            b = 1;
            break;
        }

        case 34: {
            b = 2;
            break;
        }

        default: {
            DescribedItem2 d = new DescribedItem2(System.String.Empty, 27, 0, Input);

            throw d;
        }
        }

        switch (b) {
        case 1: {
            ReadSingleQuote();
            while (true) {
                Int32 e = 3;
                Int32 f = Input.LookAhead(1);

                // Apart from line terminators, the only gaps are 39 (the closing quote) and 92
                // (backslash); any other stop, such as end of input, ends the loop.
                if ((f >= 0 && f <= 9) || (f >= 11 && f <= 12) || (f >= 14 && f <= 38) || (f >= 40 && f <= 91) || (f >= 93 && f <= 8231) || (f >= 8234 && f <= 65535)) {
                    e = 1;
                } else if (f == 92) {
                    e = 2;
                }

                if (e == 1) {
                    Input.Clear();
                } else if (e == 2) {
                    ReadEscapeSequence();
                } else {
                    break;
                }
            }
            // If the loop stopped at a line break or at end of input, this closing match fails.
            ReadSingleQuote();
            break;
        }

        case 2: {
            ReadDoubleQuote();
            while (true) {
                Int32 g = 3;
                Int32 h = Input.LookAhead(1);

                // Same rule as the single-quoted loop, with 34 in place of 39.
                if ((h >= 0 && h <= 9) || (h >= 11 && h <= 12) || (h >= 14 && h <= 33) || (h >= 35 && h <= 91) || (h >= 93 && h <= 8231) || (h >= 8234 && h <= 65535)) {
                    g = 1;
                } else if (h == 92) {
                    g = 2;
                }

                if (g == 1) {
                    Input.Clear();
                } else if (g == 2) {
                    ReadEscapeSequence();
                } else {
                    break;
                }
            }
            ReadDoubleQuote();
            break;
        }
        }
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = fd;
    }

    /// <summary>
    /// Reads a backslash escape inside a regex: the backslash plus any one character that is not
    /// 10, 13, 8232 or 8233. The escaped character itself is not checked further.
    /// </summary>
    public void ReadRegexClassChar() {
        ReadBackslash();
        Int32 b = Input.LookAhead(1);

        if ((b >= 0 && b <= 9) || (b >= 11 && b <= 12) || (b >= 14 && b <= 8231) || (b >= 8234 && b <= 65535)) {
            Input.Clear();
            return;
        }

        DiagnosticMessage a = new DiagnosticMessage(null, Input);

        Recover(a);
        throw a;
    }

    /// <summary>
    /// Reads the first character of a regex body. Besides line terminators it refuses '*' (42) and
    /// '/' (47), so a regex can neither be empty nor start with '*'. A backslash is read as an
    /// escape by ReadRegexClassChar, and any other refused character throws DescribedItem2.
    /// </summary>
    public void ReadRegexFirstChar() {
        Int32 a = 2;
        Int32 c = Input.LookAhead(1);

        if ((c >= 0 && c <= 9) || (c >= 11 && c <= 12) || (c >= 14 && c <= 41) || (c >= 43 && c <= 46) || (c >= 48 && c <= 91) || (c >= 93 && c <= 8231) || (c >= 8234 && c <= 65535)) {
            a = 1;
        } else if (c == 92) {
            a = 2;
        } else {
            DescribedItem2 d = new DescribedItem2(System.String.Empty, 28, 0, Input);

            throw d;
        }

        switch (a) {
        case 1: {
            Input.Clear();
            break;
        }

        case 2: {
            ReadRegexClassChar();
            break;
        }
        }
    }

    /// <summary>
    /// Same as ReadRegexFirstChar except that '*' is allowed; '/' and line terminators still throw
    /// DescribedItem2.
    /// </summary>
    public void ReadRegexChar() {
        Int32 a = 2;
        Int32 c = Input.LookAhead(1);

        if ((c >= 0 && c <= 9) || (c >= 11 && c <= 12) || (c >= 14 && c <= 46) || (c >= 48 && c <= 91) || (c >= 93 && c <= 8231) || (c >= 8234 && c <= 65535)) {
            a = 1;
        } else if (c == 92) {
            a = 2;
        } else {
            DescribedItem2 d = new DescribedItem2(System.String.Empty, 29, 0, Input);

            throw d;
        }

        switch (a) {
        case 1: {
            Input.Clear();
            break;
        }

        case 2: {
            ReadRegexClassChar();
            break;
        }
        }
    }

    /// <summary>
    /// Reads a regular-expression literal as type 129 on channel 0. It first throws KeyValueNode if
    /// IsRegexAllowed is false. The body is a first character, then characters up to the next
    /// unescaped '/' or line terminator, then the closing '/', then the flag characters.
    /// </summary>
    public void ReadRegexLiteral() {
        const int

        fc = 129;

        const int

        fd = 0;

        if (!IsRegexAllowed()) {
            throw new KeyValueNode(Input, StringDecoder2.GetString(1580883334), StringDecoder2.GetString(1580883367));
        }

        ReadSlash();
        ReadRegexFirstChar();
        while (true) {
            Int32 b = 2;
            Int32 c = Input.LookAhead(1);

            // Backslash (92) lies within 48..8231, so it keeps the loop going and ReadRegexChar
            // consumes the escape pair. For example, in /a\/b/g the body is 'a', the escaped slash
            // and 'b'.
            if ((c >= 0 && c <= 9) || (c >= 11 && c <= 12) || (c >= 14 && c <= 46) || (c >= 48 && c <= 8231) || (c >= 8234 && c <= 65535)) {
                b = 1;
            }

            if (b != 1) {
                break;
            }

            ReadRegexChar();
        }
        ReadSlash();
        // Flags use the same test as ReadIdentifierRest and are read with ReadIdentifierPart. For
        // example, '/x/gi' consumes 'gi' and stops at the next non-identifier character; nothing
        // limits which letters appear.
        while (true) {
            Int32 d = 2;
            Int32 e = Input.LookAhead(1);

            switch (e) {
            case 36:
            case 92:
            case 95: {
                d = 1;
                break;
            }

            default: {
                if ((e >= 48 && e <= 57) || (e >= 65 && e <= 90) || (e >= 97 && e <= 122)) {
                    d = 1;
                    break;
                }

                if (IsLetterOrDigitChar(Input.LookAhead(1))) {
                    d = 1;
                }

                break;
            }
            }

            if (d != 1) {
                break;
            }

            ReadIdentifierPart();
        }
        // Overwrites the type 39 left by each ReadSlash call.
        ParseDepthState.TokenType = fc;
        ParseDepthState.Channel = fd;
    }

    /// <summary>
    /// Produces the next token. tokenScanner.Scan looks at the input and returns an alternative
    /// number, and this switch maps each value from 1 to 117 to one reader. The readers, not this
    /// method, set TokenType and Channel. The starting 117 in a is always replaced by Scan's
    /// result.
    /// </summary>
    public override void ParseCore() {
        Int32 a = 117;

        a = tokenScanner.Scan(Input);

        switch (a) {
        case 1: {
            ReadEqualsSign();
            break;
        }

        case 2: {
            ReadPlusSign();
            break;
        }

        case 3: {
            ReadMinusSign();
            break;
        }

        case 4: {
            ReadAmpersand();
            break;
        }

        case 5: {
            ReadPipe();
            break;
        }

        case 6: {
            ReadEqualsToken();
            break;
        }

        case 7: {
            ReadCaretToken();
            break;
        }

        case 8: {
            ReadTildeToken();
            break;
        }

        case 9: {
            ReadQuestionDot();
            break;
        }

        case 10: {
            ReadArrowToken();
            break;
        }

        case 11: {
            ReadBangToken();
            break;
        }

        case 12: {
            ReadHashToken();
            break;
        }

        case 13: {
            ReadNumberLiteral();
            break;
        }

        case 14: {
            ReadColon();
            break;
        }

        case 15: {
            ReadComma();
            break;
        }

        case 16: {
            ReadBraceToken();
            break;
        }

        case 17: {
            ReadDotToken();
            break;
        }

        case 18: {
            ReadAtToken();
            break;
        }

        case 19: {
            ReadCaretAssign();
            break;
        }

        case 20: {
            ReadBackquote();
            break;
        }

        case 21: {
            ReadDollarToken();
            break;
        }

        // Alternatives 22 (a lone '/') and 117 (a regex) both start with '/'. IsRegexAllowed is
        // consulted by ClassifyToken, the scanner's handler, and again by ReadRegexLiteral itself.
        case 22: {
            ReadSlash();
            break;
        }

        case 23: {
            ReadStarToken();
            break;
        }

        case 24: {
            ReadPercentToken();
            break;
        }

        case 25: {
            ReadPeriodToken();
            break;
        }

        case 26: {
            ReadShiftToken();
            break;
        }

        case 27: {
            ReadSemicolon();
            break;
        }

        case 28: {
            ReadTabToken();
            break;
        }

        case 29: {
            ReadLessThan();
            break;
        }

        case 30: {
            ReadGreaterThan();
            break;
        }

        case 31: {
            ReadLeftBracket();
            break;
        }

        case 32: {
            ReadRightBracket();
            break;
        }

        case 33: {
            ReadLeftParen();
            break;
        }

        case 34: {
            ReadRightParen();
            break;
        }

        case 35: {
            ReadQuestionToken();
            break;
        }

        case 36: {
            ReadLogicalAnd();
            break;
        }

        case 37: {
            ReadLogicalOr();
            break;
        }

        case 38: {
            ReadNullish();
            break;
        }

        case 39: {
            ReadSpreadToken();
            break;
        }

        case 40: {
            ReadLineBreak();
            break;
        }

        case 41: {
            ReadTemplateStart();
            break;
        }

        case 42: {
            ReadEscapeUnicode();
            break;
        }

        case 43: {
            ReadEscapeHex();
            break;
        }

        case 44: {
            ReadEscapeOctal();
            break;
        }

        case 45: {
            ReadEscapeNul();
            break;
        }

        case 46: {
            ReadEscapeBackspace();
            break;
        }

        case 47: {
            ReadEscapeFormFeed();
            break;
        }

        case 48: {
            ReadEscapeVerticalTab();
            break;
        }

        case 49: {
            ReadTildeOperator();
            break;
        }

        case 50: {
            EmitToken84();
            break;
        }

        case 51: {
            ScanOpenBrace();
            break;
        }

        case 52: {
            ScanOpenBracket();
            break;
        }

        case 53: {
            EmitToken89();
            break;
        }

        case 54: {
            EmitToken90();
            break;
        }

        case 55: {
            ScanOpenParen();
            break;
        }

        case 56: {
            ScanLessThan();
            break;
        }

        case 57: {
            EmitToken94();
            break;
        }

        case 58: {
            ScanPercent();
            break;
        }

        case 59: {
            EmitToken96();
            break;
        }

        case 60: {
            ScanAsterisk();
            break;
        }

        case 61: {
            EmitToken98();
            break;
        }

        case 62: {
            EmitToken101();
            break;
        }

        case 63: {
            EmitToken104();
            break;
        }

        case 64: {
            EmitToken105();
            break;
        }

        case 65: {
            ReadBangOperator();
            break;
        }

        case 66: {
            EmitToken107();
            break;
        }

        case 67: {
            EmitToken108();
            break;
        }

        case 68: {
            ReadPipeOperator();
            break;
        }

        case 69: {
            EmitToken114();
            break;
        }

        case 70: {
            EmitToken115();
            break;
        }

        case 71: {
            EmitToken120();
            break;
        }

        case 72: {
            EmitToken121();
            break;
        }

        case 73: {
            EmitToken123();
            break;
        }

        case 74: {
            ScanQuestion();
            break;
        }

        case 75: {
            ScanCloseBrace();
            break;
        }

        case 76: {
            ScanCloseBracket();
            break;
        }

        case 77: {
            EmitToken130();
            break;
        }

        case 78: {
            ScanCloseParen();
            break;
        }

        case 79: {
            EmitToken132();
            break;
        }

        case 80: {
            ScanSemicolon();
            break;
        }

        case 81: {
            EmitToken134();
            break;
        }

        case 82: {
            EmitToken135();
            break;
        }

        case 83: {
            EmitToken136();
            break;
        }

        case 84: {
            EmitToken137();
            break;
        }

        case 85: {
            EmitToken138();
            break;
        }

        case 86: {
            EmitToken139();
            break;
        }

        case 87: {
            EmitToken140();
            break;
        }

        case 88: {
            EmitToken144();
            break;
        }

        case 89: {
            ScanMinus();
            break;
        }

        case 90: {
            EmitToken147();
            break;
        }

        case 91: {
            EmitToken148();
            break;
        }

        case 92: {
            EmitToken149();
            break;
        }

        case 93: {
            EmitToken150();
            break;
        }

        case 94: {
            EmitToken152();
            break;
        }

        case 95: {
            EmitToken153();
            break;
        }

        case 96: {
            EmitToken154();
            break;
        }

        case 97: {
            EmitToken155();
            break;
        }

        case 98: {
            EmitToken156();
            break;
        }

        case 99: {
            EmitToken157();
            break;
        }

        case 100: {
            EmitToken158();
            break;
        }

        case 101: {
            EmitToken161();
            break;
        }

        case 102: {
            EmitToken162();
            break;
        }

        case 103: {
            EmitToken163();
            break;
        }

        case 104: {
            EmitToken165();
            break;
        }

        case 105: {
            EmitToken167();
            break;
        }

        case 106: {
            ScanCaret();
            break;
        }

        case 107: {
            EmitToken169();
            break;
        }

        // Alternatives 108 to 111 produce channel-99 tokens (whitespace, line breaks, block and
        // line comments), which GetStyle does not record.
        case 108: {
            SkipWhitespace();
            break;
        }

        case 109: {
            ReadNewlineSequence();
            break;
        }

        case 110: {
            ReadBlockComment();
            break;
        }

        case 111: {
            ReadLineComment();
            break;
        }

        // Alternatives 112 to 117 are the readers with their own loops and checks: identifiers,
        // the three number forms, strings and regexes.
        case 112: {
            ReadIdentifierOrEscape();
            break;
        }

        case 113: {
            ReadDecimalNumber();
            break;
        }

        case 114: {
            ReadOctalNumber();
            break;
        }

        case 115: {
            ReadHexNumber();
            break;
        }

        case 116: {
            ReadStringLiteral();
            break;
        }

        case 117: {
            ReadRegexLiteral();
            break;
        }
        }
    }

    /// <summary>
    /// Creates one scanner of each kind with this instance as their Context. It registers
    /// ClassifyToken as the secondary scanner's Handler, so the token choice can reach instance
    /// state (lastSignificantToken) that the static tables cannot hold; the primary scanner gets no
    /// handler.
    /// </summary>
    private void InitializeScanners() {
        decimalScanner = new PrimaryScanner(this);
        tokenScanner = new SecondaryScanner(this);
        tokenScanner.Handler =
         ClassifyToken;
    }

    /// <summary>
    /// Handler called by the secondary scanner with a state number b and the counter c; it returns
    /// the state to continue with. For b 0 or 1 it peeks one character, records c.GetTotal(), calls
    /// Increment, and passes the recorded value to Subtract before returning. Any other b is
    /// reported as DescribedItem2 with the scanner's source name, 32 and the original b (kept in
    /// h), first through the scanner's OnError, then thrown.
    /// </summary>
    protected internal int ClassifyToken(TableDrivenScanner a, int b, ICounterState c) {
        Int32 d;
        ICounterState e = c;
        Int32 f;
        Int32 h = b;

        switch (b) {
        case 0: {
            d = e.LookAhead(1);

            Int32 g = e.GetTotal();

            e.Increment();
            b = -1;

            // State 0: '=' gives 68, '*' gives 69 and '/' gives 70, whatever came before. Any
            // other character that is not a line terminator gives 72 when IsRegexAllowed is true,
            // otherwise 71. For example, 'x' after an identifier gives 71, and at the start of the
            // input it gives 72.
            switch (d) {
            case 61: {
                b = 68;
                break;
            }

            case 42: {
                b = 69;
                break;
            }

            case 47: {
                b = 70;
                break;
            }

            default: {
                if (((d >= 0 && d <= 9) || (d >= 11 && d <= 12) || (d >= 14 && d <= 41) || (d >= 43 && d <= 46) || (d >= 48 && d <= 60) || (d >= 62 && d <= 8231) || (d >= 8234 && d <= 65535)) && IsRegexAllowed()) {
                    b = 72;
                } else {
                    b = 71;
                }

                break;
            }
            }

            // Subtract(g) runs before the return, pairing with the Increment above; b is always
            // set to 68 through 72 here, so the return is taken.
            e.Subtract(g);
            if (b >= 0) {
                return b;
            }

            break;
        }

        case 1: {
            f = e.LookAhead(1);

            Int32 i = e.GetTotal();

            e.Increment();
            b = -1;

            // State 1: any character that is not a line terminator gives 72 when IsRegexAllowed is
            // true. Otherwise, including at a line terminator or a value outside 0..65535, it
            // gives 141.
            if (((f >= 0 && f <= 9) || (f >= 11 && f <= 12) || (f >= 14 && f <= 8231) || (f >= 8234 && f <= 65535)) && IsRegexAllowed()) {
                b = 72;
            } else {
                b = 141;
            }

            e.Subtract(i);
            if (b >= 0) {
                return b;
            }

            break;
        }
        }
        DescribedItem2 j =
         new DescribedItem2(a.GetSourceName(), 32, h, e);

        a.OnError(j);
        throw j;
    }

    /// <summary>
    /// Configures the base TableDrivenScanner with this instance as Context, id 18 and the primary
    /// tables; it only stores settings. ReadDecimalNumber is its only caller of Scan in this class.
    /// </summary>
    protected sealed class PrimaryScanner : TableDrivenScanner {
        public PrimaryScanner(ConfigOwner a) {
            Context = a;
            ScannerId = 18;
            TokenEndStates =
             primaryTokenEndStates;
            EndOfInputStates =
             primaryEndOfInputStates;
            RangeStarts =
             primaryRangeStarts;
            RangeEnds =
             primaryRangeEnds;
            AcceptStates =
             primaryAcceptStates;
            ActionCodes =
             primaryActionCodes;
            Transitions =
             primaryTransitions;
        }
    }

    /// <summary>
    /// Same setup with id 32 and the secondary tables; 32 is also the number ClassifyToken passes
    /// to DescribedItem2. ParseCore calls its Scan, and InitializeScanners attaches ClassifyToken
    /// as its Handler after construction.
    /// </summary>
    protected sealed class SecondaryScanner : TableDrivenScanner {
        public SecondaryScanner(ConfigOwner a) {
            Context = a;
            ScannerId = 32;
            TokenEndStates =
             secondaryTokenEndStates;
            EndOfInputStates =
             secondaryEndOfInputStates;
            RangeStarts =
             secondaryRangeStarts;
            RangeEnds =
             secondaryRangeEnds;
            AcceptStates =
             secondaryAcceptStates;
            ActionCodes =
             secondaryActionCodes;
            Transitions =
             secondaryTransitions;
        }
    }
}
