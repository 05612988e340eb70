/*
 * Fills the static lookup data of ExpressionParser once, when the type is first initialized: a
 * table of token names, a number format, a text encoding, three groups of scanner tables and a
 * long run of BitSet values. Every string here comes from StringDecoder2.GetString with an integer
 * key, so none of the text appears as a literal in this code. The three table groups share one
 * shape: a string array is assigned first, six fields are expanded from single decoded strings by
 * TableDrivenScanner, and a seventh is expanded from that string array, so the array must already
 * be set. Each BitSet field is built from a fixed ulong array, and many of them share identical
 * arrays.
 */
using System.Globalization;
using System.Text;

internal sealed partial class ExpressionParser
    : NodeBinding
{
    /// <summary>
    /// C# runs a static constructor at most once, before the first access to a static member or the
    /// creation of the first instance, and the runtime serializes that run across threads. An
    /// exception thrown here, whether from a decoder call, from GetEncoding or from a table
    /// expansion, surfaces as TypeInitializationException. After that the type stays unusable for
    /// the life of the application domain, so every later use of ExpressionParser fails too.
    /// Statements run top to bottom, which is why each string array comes before the table built
    /// from it.
    /// </summary>
    static ExpressionParser()
    {
        // Holds 171 entries, five per row plus one on the last row, and each one comes from a
        // separate StringDecoder2.GetString call during initialization. Only the keys are visible,
        // so checking or changing an entry means going through the decoder. An entry's index is
        // fixed by the order of these calls, and inserting or removing one shifts every later
        // index.
        TokenNames = new string[]
        {
            StringDecoder2.GetString(1580396414), StringDecoder2.GetString(1580396302), StringDecoder2.GetString(1580396290), StringDecoder2.GetString(1580396305), StringDecoder2.GetString(1580883036),
            StringDecoder2.GetString(1580883053), StringDecoder2.GetString(1580883047), StringDecoder2.GetString(1580640647), StringDecoder2.GetString(1580883066), StringDecoder2.GetString(1580882953),
            StringDecoder2.GetString(1581165977), StringDecoder2.GetString(1580882946), StringDecoder2.GetString(1580882961), StringDecoder2.GetString(1580883001), StringDecoder2.GetString(1580883149),
            StringDecoder2.GetString(1580883139), StringDecoder2.GetString(1580883159), StringDecoder2.GetString(1580883178), StringDecoder2.GetString(1580883192), StringDecoder2.GetString(1580883086),
            StringDecoder2.GetString(1580883075), StringDecoder2.GetString(1580883092), StringDecoder2.GetString(1580883113), StringDecoder2.GetString(1580883133), StringDecoder2.GetString(1580883121),
            StringDecoder2.GetString(1580883786), StringDecoder2.GetString(1580883816), StringDecoder2.GetString(1580384990), StringDecoder2.GetString(1580396493), StringDecoder2.GetString(1580883836),
            StringDecoder2.GetString(1580883824), StringDecoder2.GetString(1581196378), StringDecoder2.GetString(1580883713), StringDecoder2.GetString(1580883734), StringDecoder2.GetString(1580883752),
            StringDecoder2.GetString(1580883765), StringDecoder2.GetString(1580883929), StringDecoder2.GetString(1580883940), StringDecoder2.GetString(1580270127), StringDecoder2.GetString(1580441842),
            StringDecoder2.GetString(1580883962), StringDecoder2.GetString(1581031651), StringDecoder2.GetString(1580396535), StringDecoder2.GetString(1580883849), StringDecoder2.GetString(1580883868),
            StringDecoder2.GetString(1580883859), StringDecoder2.GetString(1580883876), StringDecoder2.GetString(1580883897), StringDecoder2.GetString(1580883891), StringDecoder2.GetString(1580883530),
            StringDecoder2.GetString(1580883537), StringDecoder2.GetString(1580883554), StringDecoder2.GetString(1580883569), StringDecoder2.GetString(1580883466), StringDecoder2.GetString(1580396099),
            StringDecoder2.GetString(1580367618), StringDecoder2.GetString(1580883480), StringDecoder2.GetString(1580883500), StringDecoder2.GetString(1580396119), StringDecoder2.GetString(1580883490),
            StringDecoder2.GetString(1580883508), StringDecoder2.GetString(1580883658), StringDecoder2.GetString(1580883672), StringDecoder2.GetString(1580883689), StringDecoder2.GetString(1580352108),
            StringDecoder2.GetString(1580883682), StringDecoder2.GetString(1580883700), StringDecoder2.GetString(1580883589), StringDecoder2.GetString(1580883629), StringDecoder2.GetString(1580883637),
            StringDecoder2.GetString(1580882244), StringDecoder2.GetString(1580883396), StringDecoder2.GetString(1580882277), StringDecoder2.GetString(1581036256), StringDecoder2.GetString(1580882190),
            StringDecoder2.GetString(1580882201), StringDecoder2.GetString(1580396083), StringDecoder2.GetString(1580882220), StringDecoder2.GetString(1580882214), StringDecoder2.GetString(1581165985),
            StringDecoder2.GetString(1580882225), StringDecoder2.GetString(1580882369), StringDecoder2.GetString(1580882395), StringDecoder2.GetString(1580882412), StringDecoder2.GetString(1580882429),
            StringDecoder2.GetString(1580882422), StringDecoder2.GetString(1580882309), StringDecoder2.GetString(1580882328), StringDecoder2.GetString(1580882323), StringDecoder2.GetString(1580882366),
            StringDecoder2.GetString(1580882355), StringDecoder2.GetString(1580396184), StringDecoder2.GetString(1581207562), StringDecoder2.GetString(1580355077), StringDecoder2.GetString(1580881989),
            StringDecoder2.GetString(1580882015), StringDecoder2.GetString(1580882001), StringDecoder2.GetString(1580387659), StringDecoder2.GetString(1580882020), StringDecoder2.GetString(1580882043),
            StringDecoder2.GetString(1580881920), StringDecoder2.GetString(1580881939), StringDecoder2.GetString(1580881958), StringDecoder2.GetString(1580881979), StringDecoder2.GetString(1580882125),
            StringDecoder2.GetString(1580882119), StringDecoder2.GetString(1580882137), StringDecoder2.GetString(1580882131), StringDecoder2.GetString(1580476797), StringDecoder2.GetString(1580449372),
            StringDecoder2.GetString(1580882151), StringDecoder2.GetString(1580882166), StringDecoder2.GetString(1580882072), StringDecoder2.GetString(1580882082), StringDecoder2.GetString(1580882101),
            StringDecoder2.GetString(1580882761), StringDecoder2.GetString(1580882783), StringDecoder2.GetString(1580882797), StringDecoder2.GetString(1580882790), StringDecoder2.GetString(1580882811),
            StringDecoder2.GetString(1580882701), StringDecoder2.GetString(1580882691), StringDecoder2.GetString(1581206222), StringDecoder2.GetString(1580320861), StringDecoder2.GetString(1580882707),
            StringDecoder2.GetString(1580882725), StringDecoder2.GetString(1580882744), StringDecoder2.GetString(1580882895), StringDecoder2.GetString(1580882899), StringDecoder2.GetString(1580883334),
            StringDecoder2.GetString(1580882930), StringDecoder2.GetString(1580394932), StringDecoder2.GetString(1580882817), StringDecoder2.GetString(1580882842), StringDecoder2.GetString(1580882862),
            StringDecoder2.GetString(1580882848), StringDecoder2.GetString(1580882871), StringDecoder2.GetString(1580882507), StringDecoder2.GetString(1580882525), StringDecoder2.GetString(1580882512),
            StringDecoder2.GetString(1580882538), StringDecoder2.GetString(1580882553), StringDecoder2.GetString(1581197229), StringDecoder2.GetString(1580882433), StringDecoder2.GetString(1580882452),
            StringDecoder2.GetString(1580882475), StringDecoder2.GetString(1580882487), StringDecoder2.GetString(1580882633), StringDecoder2.GetString(1580882652), StringDecoder2.GetString(1580882640),
            StringDecoder2.GetString(1580882663), StringDecoder2.GetString(1580882672), StringDecoder2.GetString(1580882570), StringDecoder2.GetString(1580882591), StringDecoder2.GetString(1580882579),
            StringDecoder2.GetString(1580882598), StringDecoder2.GetString(1580395331), StringDecoder2.GetString(1580882614), StringDecoder2.GetString(1580836168), StringDecoder2.GetString(1580836191),
            StringDecoder2.GetString(1580836195), StringDecoder2.GetString(1580394264), StringDecoder2.GetString(1580836213), StringDecoder2.GetString(1580836110), StringDecoder2.GetString(1581188034),
            StringDecoder2.GetString(1580836127), StringDecoder2.GetString(1580836115), StringDecoder2.GetString(1580836130), StringDecoder2.GetString(1580836151), StringDecoder2.GetString(1580836297),
            StringDecoder2.GetString(1580836316),
        };
        // A NumberFormatInfo built with the parameterless constructor is culture-independent and
        // writable, and it uses invariant settings such as '.' as the decimal separator. Numbers
        // handled through numberFormat therefore do not change with the current thread's culture.
        // The instance is static and writable, so any code that changes its properties changes
        // them for every later user of this field.
        numberFormat = new NumberFormatInfo();
        // Encoding.GetEncoding looks the name up among the encodings the runtime knows and throws
        // ArgumentException when it finds none. On .NET Core and later, most code-page encodings
        // resolve only after a provider such as CodePagesEncodingProvider has been registered. A
        // failure here aborts the whole static constructor, so none of the tables below get
        // assigned.
        textEncoding = Encoding.GetEncoding(StringDecoder2.GetString(1580485676));

        // Forty entries. The first three come from the decoder, and the second and third use the
        // same key, so they hold the same decoded text. The other thirty-seven are empty strings.
        // ExpandRunsToShortTables reads the whole array at the end of this group to build Rows, so
        // this assignment must stay ahead of that call.
        RowData = new string[]
        {
            StringDecoder2.GetString(1580836334), StringDecoder2.GetString(1580835957), StringDecoder2.GetString(1580835957), string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty
        };

        // Transitions and Actions on the next line are expanded from the same decoder key, so both
        // start from identical text. Whether the two fields end up referring to one array or to
        // two depends only on what ExpandRunsToShorts returns. Each of the six single-string
        // expansions in this group takes only its own decoded string, so their order among
        // themselves does not matter, unlike the Rows line.
        Transitions = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580835854));
        Actions = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580835854));
        // Delimiters and Separators go through ExpandRunsToChars instead of ExpandRunsToShorts.
        // The same pair position recurs in the other two groups, with Prefixes and Suffixes and
        // with Openers and Closers.
        Delimiters = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580835843));
        Separators = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580835884));
        // Checks and Offsets end this group's single-string expansions with two more
        // ExpandRunsToShorts calls, each from its own key.
        Checks = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580835897));
        Offsets = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580836034));
        // ExpandRunsToShortTables gets the whole RowData array rather than one decoded string.
        // Thirty-seven of that array's forty entries are empty, so only its first three entries
        // carry decoded text into Rows.
        Rows = TableDrivenScanner.ExpandRunsToShortTables(RowData);

        // Fifteen entries. Only the first and fifth come from the decoder, and the other thirteen
        // are empty. Matrix is built from this array at the end of the group, the same way Rows is
        // built from RowData.
        Mnemonics = new string[]
        {
            StringDecoder2.GetString(1580836071), string.Empty, string.Empty, string.Empty, StringDecoder2.GetString(1580836626),
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
        };
        // Classes, Ranges, Flags and Widths go through ExpandRunsToShorts, and Prefixes and
        // Suffixes go through ExpandRunsToChars. This matches the first group field for field, but
        // here each of the six fields has a distinct key.
        Classes = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580836427));
        Ranges = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580836444));
        Prefixes = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580836457));
        Suffixes = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580836470));
        Flags = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580836383));
        Widths = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580836568));
        // Depends on Mnemonics having been assigned above. Its thirteen empty entries are passed
        // to ExpandRunsToShortTables exactly as they stand.
        Matrix = TableDrivenScanner.ExpandRunsToShortTables(Mnemonics);

        // Thirty-nine entries: the first two come from the decoder and the rest are empty. The
        // second key is the same one used twice in RowData, so that decoded text appears in both
        // arrays.
        Symbols = new string[]
        {
            StringDecoder2.GetString(1580836585), StringDecoder2.GetString(1580835957), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
        };
        // Indices and Steps share one decoder key, just as Transitions and Actions do in the first
        // group, so both are expanded from identical text.
        Indices = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580835195));
        Steps = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580835195));
        // Openers and Closers are this group's ExpandRunsToChars pair, and Weights and Limits
        // below are its last two ExpandRunsToShorts calls. All four keys differ.
        Openers = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580835084));
        Closers = TableDrivenScanner.ExpandRunsToChars(StringDecoder2.GetString(1580835097));
        Weights = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580835114));
        Limits = TableDrivenScanner.ExpandRunsToShorts(StringDecoder2.GetString(1580835123));
        // Built last in the group because it reads Symbols. Until Symbols is assigned, that static
        // field still holds its default null, so moving this line above it would pass null to
        // ExpandRunsToShortTables.
        Grid = TableDrivenScanner.ExpandRunsToShortTables(Symbols);

        // From here to the end, each line builds one BitSet from a literal ulong array, 340 sets
        // in all. The numeric suffixes in names such as TokenKind010, TokenKind059 and
        // TokenKind336 match each set's position in this run, counting StatementRule as 1.
        // Reordering, inserting or removing lines therefore breaks the match between those names
        // and their positions.
        StatementRule = new BitSet(new ulong[] { 2ul });
        // StatementRule and the 26 sets after it, through ChainRuleKind, are all built from { 2ul
        // }, so they start with identical contents. OpenBracketKind is the first set with a
        // different array.
        ExpressionRule = new BitSet(new ulong[] { 2ul });
        DeclarationRule = new BitSet(new ulong[] { 2ul });
        DirectiveRule = new BitSet(new ulong[] { 2ul });
        TerminatorRule = new BitSet(new ulong[] { 2ul });
        ArgumentRule = new BitSet(new ulong[] { 2ul });
        IndexRule = new BitSet(new ulong[] { 2ul });
        CallRule = new BitSet(new ulong[] { 2ul });
        MemberAccessRule = new BitSet(new ulong[] { 2ul });
        TokenKind010 = new BitSet(new ulong[] { 2ul });
        TokenKind011 = new BitSet(new ulong[] { 2ul });
        TokenKind012 = new BitSet(new ulong[] { 2ul });
        IdentifierKind = new BitSet(new ulong[] { 2ul });
        BooleanKind = new BitSet(new ulong[] { 2ul });
        NumberKind = new BitSet(new ulong[] { 2ul });
        StringKind = new BitSet(new ulong[] { 2ul });
        NameKind = new BitSet(new ulong[] { 2ul });
        TokenKind018 = new BitSet(new ulong[] { 2ul });
        FalseKind = new BitSet(new ulong[] { 2ul });
        DecimalKind = new BitSet(new ulong[] { 2ul });
        OctalKind = new BitSet(new ulong[] { 2ul });
        HexKind = new BitSet(new ulong[] { 2ul });
        ThisKind = new BitSet(new ulong[] { 2ul });
        OpenParenKind = new BitSet(new ulong[] { 2ul });
        LiteralRuleKind = new BitSet(new ulong[] { 2ul });
        ListRuleKind = new BitSet(new ulong[] { 2ul });
        ChainRuleKind = new BitSet(new ulong[] { 2ul });
        // These three words recur unchanged in dozens of later sets. Among them are ColonToken,
        // ChainDotToken and the Times, Div, Modulo, Plus, Minus, shift, relational and equality
        // operator sets, so each of those starts from the same contents as OpenBracketKind.
        OpenBracketKind = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        // The only non-zero word is the third one, 8. The same array recurs in TokenKind226,
        // TokenExpectation05, TokenExpectation10, TokenExpectation15, ExpectAssignValue,
        // ExpectSelectItem and ExpectWhereValue.
        ArgumentRuleKind = new BitSet(new ulong[] { 0ul, 0ul, 8ul });
        CloseKind = new BitSet(new ulong[] { 2ul });
        // Each word is the numeric sum of the matching words of OpenBracketKind and ItemRuleKind.
        // The first word is 4629700769124188192 + 268435456, the second is 305664373170224 +
        // 4611686018427387904, and the third equals OpenBracketKind's. CommaKind repeats this
        // array, and CommaItemRuleKind repeats ItemRuleKind's.
        ListStartKind = new BitSet(new ulong[] { 4629700769392623648ul, 4611991682800558128ul, 18539216898ul });
        ItemRuleKind = new BitSet(new ulong[] { 268435456ul, 4611686018427387904ul });
        CommaKind = new BitSet(new ulong[] { 4629700769392623648ul, 4611991682800558128ul, 18539216898ul });
        CommaItemRuleKind = new BitSet(new ulong[] { 268435456ul, 4611686018427387904ul });
        TokenKind035 = new BitSet(new ulong[] { 2ul });
        TokenKind036 = new BitSet(new ulong[] { 2ul });
        // AccessorStartToken and SeparatorToken differ only in the middle word. The gap between
        // them, 2305843009213693952, is the same value as NameRule's second word. AccessorRule
        // repeats SeparatorToken's array exactly.
        AccessorStartToken = new BitSet(new ulong[] { 68719476736ul, 2306124484190404656ul, 131072ul });
        NameRule = new BitSet(new ulong[] { 268435456ul, 2305843009213693952ul });
        SeparatorToken = new BitSet(new ulong[] { 68719476736ul, 281474976710704ul, 131072ul });
        ItemRule = new BitSet(new ulong[] { 268435456ul, 2305843009213693952ul });
        BlockEndToken = new BitSet(new ulong[] { 2ul });
        AccessorRule = new BitSet(new ulong[] { 68719476736ul, 281474976710704ul, 131072ul });
        // ModifierRule, ArgumentListRule, ChainLeadingSegmentRule, FunctionRule and ParameterRule
        // are all built from { 0ul, 136314880ul }.
        ModifierRule = new BitSet(new ulong[] { 0ul, 136314880ul });
        ArgumentListRule = new BitSet(new ulong[] { 0ul, 136314880ul });
        ReturnRule = new BitSet(new ulong[] { 2ul });
        ParameterNameRule = new BitSet(new ulong[] { 134217728ul });
        ColonToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        DefaultValueRule = new BitSet(new ulong[] { 2ul });
        AccessorKeywordToken = new BitSet(new ulong[] { 2ul });
        IdentifierToken = new BitSet(new ulong[] { 2ul });
        StringLiteralToken = new BitSet(new ulong[] { 2ul });
        QualifiedNameRule = new BitSet(new ulong[] { 2ul });
        SimpleTypeRule = new BitSet(new ulong[] { 2ul });
        GenericTypeRule = new BitSet(new ulong[] { 2ul });
        MemberAccessRule2 = new BitSet(new ulong[] { 2ul });
        // DotToken's array is lower than OpenBracketKind's in each of its three words, even though
        // the two sit among sets that mostly reuse OpenBracketKind's words.
        DotToken = new BitSet(new ulong[] { 4629700485656346624ul, 301266326519856ul, 285343746ul });
        MemberSuffixRule = new BitSet(new ulong[] { 2ul });
        // Identical to OpenBracketKind except for the third word, which is 18539216906 instead of
        // 18539216898. The difference of 8 is the value ArgumentRuleKind holds in its third word.
        OpenBracketToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216906ul });
        TokenKind059 = new BitSet(new ulong[] { 268435456ul, 0ul, 8ul });
        TokenKind060 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind061 = new BitSet(new ulong[] { 268435456ul, 0ul, 8ul });
        CloseAngleToken = new BitSet(new ulong[] { 2ul });
        OpenBlockToken = new BitSet(new ulong[] { 4629700769124188192ul, 2306148673586864176ul, 18539216898ul });
        ObjectItemRule = new BitSet(new ulong[] { 268435456ul, 2305843009213693952ul });
        ObjectSeparatorToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ObjectValueRule = new BitSet(new ulong[] { 268435456ul, 2305843009213693952ul });
        ObjectEndToken = new BitSet(new ulong[] { 2ul });
        // TokenKind068, TokenKind070, ChainCloseToken and TokenKind075 share { 4398046511106ul,
        // 140509184ul }.
        TokenKind068 = new BitSet(new ulong[] { 4398046511106ul, 140509184ul });
        ChainLeadingSegmentRule = new BitSet(new ulong[] { 0ul, 136314880ul });
        TokenKind070 = new BitSet(new ulong[] { 4398046511106ul, 140509184ul });
        ChainDotToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ChainBracketRule = new BitSet(new ulong[] { 0ul, 4611686018427387904ul });
        ChainCloseToken = new BitSet(new ulong[] { 4398046511106ul, 140509184ul });
        TokenKind074 = new BitSet(new ulong[] { 0ul, 32ul });
        TokenKind075 = new BitSet(new ulong[] { 4398046511106ul, 140509184ul });
        TokenKind076 = new BitSet(new ulong[] { 8589934594ul, 8192ul });
        QualifierPrefixRule = new BitSet(new ulong[] { 2ul });
        NegateOperatorToken = new BitSet(new ulong[] { 2ul });
        PlusOperatorToken = new BitSet(new ulong[] { 2ul });
        TokenKind080 = new BitSet(new ulong[] { 2ul });
        PrefixSequenceOperatorRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        PrefixSequenceRestRule = new BitSet(new ulong[] { 2ul });
        OperandParenRule = new BitSet(new ulong[] { 2ul });
        OperandIndexRule = new BitSet(new ulong[] { 2ul });
        OperandLiteralRule = new BitSet(new ulong[] { 2ul });
        OperandNameRule = new BitSet(new ulong[] { 2ul });
        OperandCallRule = new BitSet(new ulong[] { 2ul });
        OperandCastRule = new BitSet(new ulong[] { 2ul });
        OperandUnaryRule = new BitSet(new ulong[] { 2ul });
        OperandNewRule = new BitSet(new ulong[] { 2ul });
        OperandThisRule = new BitSet(new ulong[] { 2ul });
        // MultiplicativeStartRule and MultiplicativeOperandRule share one array. The start and
        // operand sets of the additive, shift, relational, equality and bitwise levels below pair
        // up the same way. The operator sets placed between each pair reuse OpenBracketKind's
        // three words.
        MultiplicativeStartRule = new BitSet(new ulong[] { 549755813890ul, 10737418240ul });
        TimesOperatorToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        DivOperatorToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ModuloOperatorToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        MultiplicativeOperandRule = new BitSet(new ulong[] { 549755813890ul, 10737418240ul });
        AdditiveStartRule = new BitSet(new ulong[] { 34ul, 0ul, 262144ul });
        PlusToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        MinusToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        AdditiveOperandRule = new BitSet(new ulong[] { 34ul, 0ul, 262144ul });
        ShiftStartRule = new BitSet(new ulong[] { 2ul, 0ul, 2624ul });
        LeftShiftToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        RightShiftToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind104 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ShiftOperandRule = new BitSet(new ulong[] { 2ul, 0ul, 2624ul });
        // RelationalStartRule's second word is 1610633219, and RelationalNoInStartRule's is
        // 1610629123, which is 4096 lower. EqualityStartRule and EqualityNoInStartRule, by
        // contrast, are built from the same array.
        RelationalStartRule = new BitSet(new ulong[] { 2ul, 1610633219ul });
        LessThanRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        GreaterThanRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        LessOrEqualRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        GreaterOrEqualRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        InstanceOfRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        InRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        RelationalOperandRule = new BitSet(new ulong[] { 2ul, 1610633219ul });
        RelationalNoInStartRule = new BitSet(new ulong[] { 2ul, 1610629123ul });
        LessThanNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        GreaterThanNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        LessOrEqualNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        GreaterOrEqualNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        InstanceOfNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        RelationalNoInOperandRule = new BitSet(new ulong[] { 2ul, 1610629123ul });
        EqualityStartRule = new BitSet(new ulong[] { 281474976710658ul, 9895604649984ul, 16ul });
        EqualRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        NotEqualRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        SameRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        NotSameRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        EqualityOperandRule = new BitSet(new ulong[] { 281474976710658ul, 9895604649984ul, 16ul });
        EqualityNoInStartRule = new BitSet(new ulong[] { 281474976710658ul, 9895604649984ul, 16ul });
        EqualNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        NotEqualNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        SameNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        NotSameNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        EqualityNoInOperandRule = new BitSet(new ulong[] { 281474976710658ul, 9895604649984ul, 16ul });
        BitwiseAndStartRule = new BitSet(new ulong[] { 130ul });
        BitwiseAndRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        BitwiseAndOperandRule = new BitSet(new ulong[] { 130ul });
        BitwiseAndNoInStartRule = new BitSet(new ulong[] { 130ul });
        BitwiseAndNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        BitwiseAndNoInOperandRule = new BitSet(new ulong[] { 130ul });
        // TokenKind139 begins the xor level: it shares its array with BitwiseXorOperandRule and
        // with both NoIn xor start and operand sets.
        TokenKind139 = new BitSet(new ulong[] { 2ul, 0ul, 1099511627776ul });
        BitwiseXorRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        BitwiseXorOperandRule = new BitSet(new ulong[] { 2ul, 0ul, 1099511627776ul });
        BitwiseXorNoInStartRule = new BitSet(new ulong[] { 2ul, 0ul, 1099511627776ul });
        BitwiseXorNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        BitwiseXorNoInOperandRule = new BitSet(new ulong[] { 2ul, 0ul, 1099511627776ul });
        BitwiseOrStartRule = new BitSet(new ulong[] { 2ul, 562949953421312ul });
        BitwiseOrRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        BitwiseOrOperandRule = new BitSet(new ulong[] { 2ul, 562949953421312ul });
        BitwiseOrNoInStartRule = new BitSet(new ulong[] { 2ul, 562949953421312ul });
        BitwiseOrNoInRule = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        BitwiseOrNoInOperandRule = new BitSet(new ulong[] { 2ul, 562949953421312ul });
        // The next levels follow the same pattern. TokenKind151, TokenAndOperand,
        // TokenComparisonStart and TokenComparisonOperand share { 2ul, 1048576ul }. TokenKind157,
        // TokenKind159, TokenKind160 and TokenKind162 share { 2ul, 67108864ul }, and the two sets
        // between them reuse OpenBracketKind's words.
        TokenKind151 = new BitSet(new ulong[] { 2ul, 1048576ul });
        TokenAndSeparator = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenAndOperand = new BitSet(new ulong[] { 2ul, 1048576ul });
        TokenComparisonStart = new BitSet(new ulong[] { 2ul, 1048576ul });
        TokenComparisonSeparator = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenComparisonOperand = new BitSet(new ulong[] { 2ul, 1048576ul });
        TokenKind157 = new BitSet(new ulong[] { 2ul, 67108864ul });
        TokenKind158 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind159 = new BitSet(new ulong[] { 2ul, 67108864ul });
        TokenKind160 = new BitSet(new ulong[] { 2ul, 67108864ul });
        TokenKind161 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind162 = new BitSet(new ulong[] { 2ul, 67108864ul });
        // TokenKind163 and TokenChainStart share { 2ul, 1152921504606846976ul }. TokenKind165 and
        // TokenChainThen share { 134217728ul }, the same single word used by ParameterNameRule,
        // ExpectOrderItem, ExpectGroupKeyword and ExpectTableKeyword.
        TokenKind163 = new BitSet(new ulong[] { 2ul, 1152921504606846976ul });
        TokenKind164 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind165 = new BitSet(new ulong[] { 134217728ul });
        TokenColon = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind167 = new BitSet(new ulong[] { 2ul });
        TokenChainStart = new BitSet(new ulong[] { 2ul, 1152921504606846976ul });
        TokenChainQuestion = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenChainThen = new BitSet(new ulong[] { 134217728ul });
        TokenChainColon = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind172 = new BitSet(new ulong[] { 2ul });
        // TokenKind173 and TokenKind177 are built from the same three-word array.
        TokenKind173 = new BitSet(new ulong[] { 1099511630146ul, 1125921381679104ul, 2199023785088ul });
        TokenKind174 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind175 = new BitSet(new ulong[] { 2ul });
        TokenKind176 = new BitSet(new ulong[] { 2ul });
        TokenKind177 = new BitSet(new ulong[] { 1099511630146ul, 1125921381679104ul, 2199023785088ul });
        TokenKind178 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind179 = new BitSet(new ulong[] { 2ul });
        // TokenKind180, TokenExpressionListItem, TokenKind183 and TokenKind185 use { 268435458ul
        // }. That word is 268435456 + 2: ItemRuleKind's first word plus the single word of { 2ul
        // }.
        TokenKind180 = new BitSet(new ulong[] { 268435458ul });
        TokenExpressionListComma = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenExpressionListItem = new BitSet(new ulong[] { 268435458ul });
        TokenKind183 = new BitSet(new ulong[] { 268435458ul });
        TokenKind184 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind185 = new BitSet(new ulong[] { 268435458ul });
        TokenKind186 = new BitSet(new ulong[] { 2ul });
        TokenKind187 = new BitSet(new ulong[] { 2ul });
        TokenKind188 = new BitSet(new ulong[] { 2ul });
        TokenKind189 = new BitSet(new ulong[] { 2ul });
        TokenKind190 = new BitSet(new ulong[] { 2ul });
        AssignToken = new BitSet(new ulong[] { 2ul });
        CloseAngleToken2 = new BitSet(new ulong[] { 2ul });
        SemicolonToken = new BitSet(new ulong[] { 2ul });
        TokenKind194 = new BitSet(new ulong[] { 2ul });
        DoKeywordToken = new BitSet(new ulong[] { 2ul });
        TokenKind196 = new BitSet(new ulong[] { 2ul });
        ForKeywordToken = new BitSet(new ulong[] { 2ul });
        ReturnKeywordToken = new BitSet(new ulong[] { 2ul });
        IfKeywordToken = new BitSet(new ulong[] { 2ul });
        ElseKeywordToken = new BitSet(new ulong[] { 2ul });
        SwitchKeywordToken = new BitSet(new ulong[] { 2ul });
        CaseKeywordToken = new BitSet(new ulong[] { 2ul });
        TokenKind203 = new BitSet(new ulong[] { 2ul });
        ThrowKeywordToken = new BitSet(new ulong[] { 2ul });
        TokenKind205 = new BitSet(new ulong[] { 2ul });
        LockKeywordToken = new BitSet(new ulong[] { 2ul });
        // OpenParenToken, StatementStartToken, TokenKind335 and TokenKind336 share one array. Its
        // outer words match OpenChevronToken's, and its middle word is larger by
        // 2305843009213693952.
        OpenParenToken = new BitSet(new ulong[] { 5206163721524641824ul, 2306148673586864688ul, 714896441382ul });
        StatementStartToken = new BitSet(new ulong[] { 5206163721524641824ul, 2306148673586864688ul, 714896441382ul });
        CloseBraceToken = new BitSet(new ulong[] { 2ul });
        OpenBracketToken2 = new BitSet(new ulong[] { 0ul, 32ul });
        // TokenKind211, ListItemToken, CaseLabelToken, TokenExpectation06, ExpectUseName,
        // ExpectShowName, ExpectSetTarget and ExpectJoinOn share this array. ExpectUseKeyword and
        // ExpectShowKeyword use it with 32 added to the middle word.
        TokenKind211 = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });
        CommaToken = new BitSet(new ulong[] { 0ul, 32ul });
        ListItemToken = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });
        EndListToken = new BitSet(new ulong[] { 2ul });
        // IdentifierToken2 and ParameterIdentifierToken use { 2050ul }, which is 2048 + 2.
        IdentifierToken2 = new BitSet(new ulong[] { 2050ul });
        ColonToken2 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        DeclaratorStartToken = new BitSet(new ulong[] { 2ul });
        ParameterIdentifierToken = new BitSet(new ulong[] { 2050ul });
        ParameterColonToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ParameterStartToken = new BitSet(new ulong[] { 2ul });
        BreakKeywordToken = new BitSet(new ulong[] { 2ul });
        CaseLabelToken = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });
        CaseEndToken = new BitSet(new ulong[] { 2ul });
        OpenSquareToken = new BitSet(new ulong[] { 0ul, 134217728ul });
        CloseSquareToken = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenKind226 = new BitSet(new ulong[] { 0ul, 0ul, 8ul });
        // OpenChevronToken, OpenBlockToken2, TokenExpectation01, TokenExpectation11,
        // TokenExpectation16, ExpectAssignSeparator and ExpectTableAlias share this array.
        // ProgramItemRule, ExpectOrderDirection, ExpectOrderEnd, ExpectGroupBy and ExpectGroupItem
        // use it with the first word raised by 2.
        OpenChevronToken = new BitSet(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });
        TokenKind228 = new BitSet(new ulong[] { 35184372088834ul });
        OpenBlockToken2 = new BitSet(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });
        BlockStartToken = new BitSet(new ulong[] { 2ul });
        ReturnValueToken = new BitSet(new ulong[] { 2ul });
        ThrowValueToken = new BitSet(new ulong[] { 2ul });
        LabelToken = new BitSet(new ulong[] { 2ul });
        TokenExpectation01 = new BitSet(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });
        TokenExpectation02 = new BitSet(new ulong[] { 0ul, 0ul, 137438953472ul });
        TokenExpectation03 = new BitSet(new ulong[] { 0ul, 134217728ul });
        TokenExpectation04 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenExpectation05 = new BitSet(new ulong[] { 0ul, 0ul, 8ul });
        TokenExpectation06 = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });
        TokenExpectation07 = new BitSet(new ulong[] { 2ul });
        TokenExpectation08 = new BitSet(new ulong[] { 0ul, 134217728ul });
        TokenExpectation09 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenExpectation10 = new BitSet(new ulong[] { 0ul, 0ul, 8ul });
        TokenExpectation11 = new BitSet(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });
        TokenExpectation12 = new BitSet(new ulong[] { 2ul });
        TokenExpectation13 = new BitSet(new ulong[] { 0ul, 134217728ul });
        // TokenExpectation14 differs from OpenBracketKind only in the third word: 27129151522
        // instead of 18539216898. TokenExpectation27, TokenExpectation34 and TokenExpectation38
        // differ from OpenBracketKind by 32 in the third word. TokenExpectation29,
        // TokenExpectation36 and TokenExpectation40 differ by 2 in the first word.
        TokenExpectation14 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 27129151522ul });
        TokenExpectation15 = new BitSet(new ulong[] { 0ul, 0ul, 8ul });
        TokenExpectation16 = new BitSet(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });
        TokenExpectation17 = new BitSet(new ulong[] { 2ul });
        TokenExpectation18 = new BitSet(new ulong[] { 2ul });
        TokenExpectation19 = new BitSet(new ulong[] { 2ul });
        TokenExpectation20 = new BitSet(new ulong[] { 2ul });
        TokenExpectation21 = new BitSet(new ulong[] { 0ul, 32ul });
        // TokenExpectation22 is { 268435456, 4096, 32 }. TokenExpectation26 drops the 4096,
        // TokenExpectation31 drops the 268435456, and TokenExpectation28, TokenExpectation35 and
        // TokenExpectation39 keep only the third word, 32.
        TokenExpectation22 = new BitSet(new ulong[] { 268435456ul, 4096ul, 32ul });
        TokenExpectation23 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenExpectation24 = new BitSet(new ulong[] { 2ul });
        TokenExpectation25 = new BitSet(new ulong[] { 0ul, 32ul });
        TokenExpectation26 = new BitSet(new ulong[] { 268435456ul, 0ul, 32ul });
        TokenExpectation27 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216930ul });
        TokenExpectation28 = new BitSet(new ulong[] { 0ul, 0ul, 32ul });
        TokenExpectation29 = new BitSet(new ulong[] { 4629700769124188194ul, 305664373170224ul, 18539216898ul });
        TokenExpectation30 = new BitSet(new ulong[] { 2ul });
        TokenExpectation31 = new BitSet(new ulong[] { 0ul, 4096ul, 32ul });
        TokenExpectation32 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        TokenExpectation33 = new BitSet(new ulong[] { 2ul });
        TokenExpectation34 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216930ul });
        TokenExpectation35 = new BitSet(new ulong[] { 0ul, 0ul, 32ul });
        TokenExpectation36 = new BitSet(new ulong[] { 4629700769124188194ul, 305664373170224ul, 18539216898ul });
        TokenExpectation37 = new BitSet(new ulong[] { 2ul });
        TokenExpectation38 = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216930ul });
        TokenExpectation39 = new BitSet(new ulong[] { 0ul, 0ul, 32ul });
        TokenExpectation40 = new BitSet(new ulong[] { 4629700769124188194ul, 305664373170224ul, 18539216898ul });
        TokenExpectation41 = new BitSet(new ulong[] { 2ul });
        ExpectUseKeyword = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432352ul, 32ul });
        ExpectUseName = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });
        ExpectUseEnd = new BitSet(new ulong[] { 2ul });
        ExpectShowKeyword = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432352ul, 32ul });
        ExpectShowName = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });
        ExpectShowEnd = new BitSet(new ulong[] { 2ul });
        // Each word here is the numeric sum of the matching words of OpenBracketKind and
        // TokenKind211. For example, the third word is 18539216898 + 32 = 18539216930.
        ExpectSetKeyword = new BitSet(new ulong[] { 4629841506880978976ul, 2306148707946602544ul, 18539216930ul });
        ExpectSetTarget = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });
        ExpectSetEnd = new BitSet(new ulong[] { 2ul });
        ExpectAssignKeyword = new BitSet(new ulong[] { 0ul, 134217728ul });
        ExpectAssignEquals = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ExpectAssignValue = new BitSet(new ulong[] { 0ul, 0ul, 8ul });
        ExpectAssignSeparator = new BitSet(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });
        ExpectAssignTail = new BitSet(new ulong[] { 2ul });
        ExpectSelectKeyword = new BitSet(new ulong[] { 0ul, 134217728ul });
        ExpectSelectEquals = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ExpectSelectItem = new BitSet(new ulong[] { 0ul, 0ul, 8ul });
        // ExpectSelectFrom, ExpectFromKeyword, ExpectWhereEnd and ExpectLimitKeyword share { 0ul,
        // 2097152ul }. Adding 134217728 to that middle word gives 136314880, ModifierRule's middle
        // word.
        ExpectSelectFrom = new BitSet(new ulong[] { 0ul, 2097152ul });
        // ExpectSelectComma, ExpectSelectAlias and ExpectSelectNext are built from one array. Its
        // second word, 2305843009213693952, is also NameRule's second word.
        ExpectSelectComma = new BitSet(new ulong[] { 137441050624ul, 2305843009213693952ul });
        ExpectSelectAlias = new BitSet(new ulong[] { 137441050624ul, 2305843009213693952ul });
        ExpectSelectNext = new BitSet(new ulong[] { 137441050624ul, 2305843009213693952ul });
        ExpectSelectEnd = new BitSet(new ulong[] { 2ul });
        ExpectOrderKeyword = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ExpectOrderItem = new BitSet(new ulong[] { 134217728ul });
        ExpectOrderDirection = new BitSet(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });
        ExpectOrderEnd = new BitSet(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });
        ExpectGroupKeyword = new BitSet(new ulong[] { 134217728ul });
        ExpectGroupBy = new BitSet(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });
        ExpectGroupItem = new BitSet(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });
        ExpectTableKeyword = new BitSet(new ulong[] { 134217728ul });
        ExpectTableAlias = new BitSet(new ulong[] { 5206163721524641824ul, 305664373170736ul, 714896441382ul });
        ExpectTableEnd = new BitSet(new ulong[] { 2ul });
        ExpectJoinKeyword = new BitSet(new ulong[] { 4629700769124188192ul, 305664373170224ul, 18539216898ul });
        ExpectJoinOn = new BitSet(new ulong[] { 140737756790784ul, 2305843043573432320ul, 32ul });
        ExpectJoinEnd = new BitSet(new ulong[] { 2ul });
        ExpectFromKeyword = new BitSet(new ulong[] { 0ul, 2097152ul });
        ExpectFromItem = new BitSet(new ulong[] { 144115188080050176ul });
        // ExpectFromJoin's single word is ExpectFromItem's plus 2.
        ExpectFromJoin = new BitSet(new ulong[] { 144115188080050178ul });
        ExpectFromWhere = new BitSet(new ulong[] { 2ul });
        ExpectFromTable = new BitSet(new ulong[] { 2ul });
        ExpectWhereKeyword = new BitSet(new ulong[] { 0ul, 134217728ul });
        ExpectWhereEquals = new BitSet(new ulong[] { 0ul, 32ul });
        ExpectWhereValue = new BitSet(new ulong[] { 0ul, 0ul, 8ul });
        ExpectWhereEnd = new BitSet(new ulong[] { 0ul, 2097152ul });
        ExpectWhereCondition = new BitSet(new ulong[] { 2ul });
        ExpectLimitKeyword = new BitSet(new ulong[] { 0ul, 2097152ul });
        ExpectLimitValue = new BitSet(new ulong[] { 2ul });
        // DeclarationRule2 uses the same { 0ul, 32ul } as TokenKind074, OpenBracketToken2,
        // CommaToken, TokenExpectation21, TokenExpectation25, ExpectWhereEquals and SeparatorRule.
        // TokenKind326 adds IdentifierRule's 134217728 to that middle word.
        DeclarationRule2 = new BitSet(new ulong[] { 0ul, 32ul });
        IdentifierRule = new BitSet(new ulong[] { 0ul, 134217728ul });
        FunctionRule = new BitSet(new ulong[] { 0ul, 136314880ul });
        BlockRule = new BitSet(new ulong[] { 2ul });
        TokenKind326 = new BitSet(new ulong[] { 0ul, 134217760ul });
        TokenKind327 = new BitSet(new ulong[] { 0ul, 134217728ul });
        ParameterRule = new BitSet(new ulong[] { 0ul, 136314880ul });
        ReturnRule2 = new BitSet(new ulong[] { 2ul });
        // TokenKind330 puts SeparatorRule's 32 and TokenKind226's third-word 8 into one array.
        // TokenKind331 and NameRule2 repeat the array of TokenKind059 and TokenKind061.
        TokenKind330 = new BitSet(new ulong[] { 0ul, 32ul, 8ul });
        TokenKind331 = new BitSet(new ulong[] { 268435456ul, 0ul, 8ul });
        SeparatorRule = new BitSet(new ulong[] { 0ul, 32ul });
        NameRule2 = new BitSet(new ulong[] { 268435456ul, 0ul, 8ul });
        TokenKind334 = new BitSet(new ulong[] { 2ul });
        TokenKind335 = new BitSet(new ulong[] { 5206163721524641824ul, 2306148673586864688ul, 714896441382ul });
        TokenKind336 = new BitSet(new ulong[] { 5206163721524641824ul, 2306148673586864688ul, 714896441382ul });
        CloseBlockRule = new BitSet(new ulong[] { 2ul });
        ProgramItemRule = new BitSet(new ulong[] { 5206163721524641826ul, 305664373170736ul, 714896441382ul });
        FunctionBodyRule = new BitSet(new ulong[] { 2ul });
        // DeclaratorRule ends the run at position 340. Like BlockRule, CloseBlockRule and
        // FunctionBodyRule, it is built from { 2ul }.
        DeclaratorRule = new BitSet(new ulong[] { 2ul });
    }
}
