/// <summary>
/// Kinds of CSS at-rules.
/// </summary>
internal enum CssRuleKind
{
    /// <summary>
    /// Members follow the CSS at-rule names; with no explicit values, Charset is 0 and
    /// FontFeatureValues is 11.
    /// </summary>
    Charset,
    Import,
    Namespace,
    Media,
    Supports,
    Document,
    Page,
    FontFace,
    Keyframes,
    Viewport,
    CounterStyle,
    FontFeatureValues,
}

/// <summary>
/// Kinds of CSS tokens.
/// </summary>
internal enum CssTokenKind
{
    IdentToken,
    FunctionToken,
    AtKeywordToken,
    HashToken,
    StringToken,
    BadStringToken,
    UrlToken,
    BadUrlToken,
    DelimToken,
    NumberToken,
    PercentageToken,
    DimensionToken,
    UnicodeRangeToken,
    /// <summary>
    /// The five match tokens stand for the CSS attribute operators ~=, |=, ^=, $= and *=, and
    /// ColumnToken stands for ||.
    /// </summary>
    IncludeMatchToken,
    DashMatchToken,
    PrefixMatchToken,
    SuffixMatchToken,
    SubstringMatchToken,
    ColumnToken,
    WhitespaceToken,
    /// <summary>
    /// CdoToken and CdcToken stand for the &lt;!-- and --&gt; markers that CSS tokenizing passes
    /// through.
    /// </summary>
    CdoToken,
    CdcToken,
    ColonToken,
    SemicolonToken,
    CommaToken,
    OpeningSquareBracketToken,
    ClosingSquareBracketToken,
    OpeningRoundBracketToken,
    ClosingRoundBracketToken,
    OpeningCurlyBracketToken,
    ClosingCurlyBracketToken,
    EofToken,
}

internal enum FillRule : byte
{
    NonZero,
    EvenOdd,
}

internal enum BaselineAlignment : byte
{
    Baseline,
    FirstBaseline,
    LastBaseline,
}

internal enum JustifyContent : byte
{
    Center,
    Start,
    End,
    FlexStart,
    FlexEnd,
    Left,
    Right,
}

internal enum ContentDistribution : byte
{
    SpaceBetween,
    SpaceAround,
    SpaceEvenly,
    Stretch,
}

internal enum OverflowSafety : byte
{
    /// <summary>
    /// None is the zero value, so a default OverflowSafety means neither the safe nor the unsafe
    /// keyword.
    /// </summary>
    None,
    Safe,
    Unsafe,
}

internal enum AlignItems : byte
{
    Center,
    Start,
    End,
    SelfStart,
    SelfEnd,
    FlexStart,
    FlexEnd,
}

internal enum TextCase : byte
{
    LowerCase,
    UpperCase,
    FirstLetterUpperCase,
}
