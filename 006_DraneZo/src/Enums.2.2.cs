/*
 * Enumerations for tokens, hash algorithms, paragraph attributes, scalar and node kinds, color
 * spaces, input types, font simulation, pattern extension, lookup tables, fill rules, stream
 * compression and link state. Every value is assigned explicitly, so stored numbers keep their
 * meaning only while these assignments stay the same.
 */
using System.Runtime.InteropServices;

/// <summary>
/// The enum is backed by byte, so Extension at 255 is the largest value it can hold.
/// </summary>
internal enum TokenType : byte
{
    Unknown = 0,
    BooleanLiteral = 1,
    EOF = 2,
    Identifier = 3,
    Keyword = 4,
    NullLiteral = 5,
    NumericLiteral = 6,
    Punctuator = 7,
    StringLiteral = 8,
    RegularExpression = 9,
    Template = 10,
    BigIntLiteral = 11,
    Extension = 255,
}

internal enum HashAlgorithmKind2
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}

internal enum ParagraphAttribute
{
    Alignment = 0,
    DefaultTabSize = 1,
    IsEastAsianLineBreakAllowed = 2,
    FontAlignment = 3,
    IsHangingPunctuationAllowed = 4,
    TextIdentation = 5,
    IsLatinLineBreakAllowed = 6,
    LeftMargin = 7,
    RightMargin = 8,
    RightToLeftFlowDirection = 9,
    DefaultRunProperties = 10,
    LineSpacing = 11,
    SpaceAfter = 12,
    SpaceBefore = 13,
}

/// <summary>
/// Plain, single-quoted, double-quoted, literal and folded are the YAML scalar styles, and Any at 0
/// is the default value.
/// </summary>
internal enum ScalarStyle
{
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}

internal enum ColorSpaceKind2
{
    RGB = 0,
    CMYK = 1,
    GRAY = 2,
}

/// <summary>
/// Numbering starts at 1 with no zero member, so default(InputType) is 0 and matches no named
/// value.
/// </summary>
[ComVisible(true)]
[ComponentVersion((AttributeTarget)1)]
internal enum InputType
{
    Hidden = 1,
    Text = 2,
    Search = 3,
    Telephone = 4,
    Url = 5,
    Email = 6,
    Password = 7,
    Date = 8,
    Month = 9,
    Week = 10,
    Time = 11,
    LocalDateTime = 12,
    Number = 13,
    Range = 14,
    Color = 15,
    Checkbox = 16,
    Radio = 17,
    File = 18,
    Submit = 19,
    Image = 20,
    Reset = 21,
    Button = 22,
}

internal enum FontSimulation
{
    None = 0,
    ItalicSimulation = 1,
    BoldSimulation = 2,
    /// <summary>
    /// BoldItalicSimulation is 3, the bitwise OR of ItalicSimulation 1 and BoldSimulation 2, even
    /// though the enum has no Flags attribute.
    /// </summary>
    BoldItalicSimulation = 3,
}

/// <summary>
/// The member names match WrapMode, but Repeat and Reflect have swapped values (Repeat is 1 here
/// and 2 there), so convert between the two by name, not by casting.
/// </summary>
internal enum PatternExtend
{
    Pad = 0,
    Repeat = 1,
    Reflect = 2,
}

internal enum LutKind
{
    MatrixTrc = 0,
    N3DLut = 1,
    N4DLut = 2,
    NdLut = 3,
    NamedColor = 4,
    Mpe = 5,
    Monochrome = 6,
    Unknown = 134217727,
}

internal enum FillRule2
{
    EvenOdd = 0,
    NonZero = 1,
}

internal enum ShapeKind
{
    Kind0 = 0,
    Kind1 = 1,
    Kind2 = 2,
    Kind3 = 3,
    Kind4 = 4,
    Kind5 = 5,
    Kind6 = 6,
    Kind7 = 7,
    Kind8 = 8,
}

internal enum TokenKind3
{
    Unknown = 0,
    Identifier = 1,
    Text = 2,
}

/// <summary>
/// Rle is 1 here but 2 in CompressionKind, while Flate is 3 in both, so the two enums cannot be
/// cast into each other.
/// </summary>
internal enum StreamFilterKind
{
    None = 0,
    Rle = 1,
    Lzw = 2,
    Flate = 3,
}

internal enum WrapMode
{
    Pad = 0,
    Reflect = 1,
    Repeat = 2,
}

internal enum AccessKind
{
    Data = 0,
    Get = 1,
    Set = 2,
}

internal enum NodeKind
{
    Alias = 0,
    Mapping = 1,
    Scalar = 2,
    Sequence = 3,
}

internal enum CompressionKind
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
}

/// <summary>
/// The values rise from Unlinked at 0 to Evaluated at 5, so numeric comparisons follow the declared
/// order.
/// </summary>
internal enum LinkState
{
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}
