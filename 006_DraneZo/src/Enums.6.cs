/// <summary>
/// Integer enumerations for CSS token kinds, colour slots, severity, line joins, aliasing,
/// rendering intent, platform ids, image kinds, length units, render quality, blip and filter
/// types, and font file formats. Every value is explicit, so values can be stored or compared
/// numerically. In CssTokenType, EOF is -1 and the other tokens start at 1, so a zero-initialised
/// field holds no named token.
/// </summary>
internal enum CssTokenType : int
{
    EOF = -1,
    Whitespace = 1,
    String = 2,
    BadString = 3,
    Hash = 4,
    Delimiter = 5,
    SuffixMatch = 6,
    LeftParenthesis = 7,
    RightParenthesis = 8,
    SubstringMatch = 9,
    Number = 10,
    Dimension = 11,
    Percentage = 12,
    Comma = 13,
    Ident = 14,
    Function = 15,
    AtKeyword = 16,
    Url = 17,
    BadUrl = 18,
    CDC = 19,
    CDO = 20,
    Comment = 21,
    Column = 22,
    Semicolon = 23,
    Colon = 24,
    LeftSquareBracket = 25,
    RightSquareBracket = 26,
    PrefixMatch = 27,
    LeftCurlyBracket = 28,
    RightCurlyBracket = 29,
    UnicodeRange = 30,
    DashMatch = 31,
    IncludeMatch = 32,
}

internal enum ColorSlot : int
{
    Slot0 = 0,
    Slot1 = 1,
    Slot2 = 2,
    Slot3 = 3,
    Slot4 = 4,
    Slot5 = 5,
    Slot6 = 6,
}

internal enum SeverityLevel : int
{
    /// <summary>
    /// Declared highest first, but the values rise with severity, so Critical &gt; Low compares as
    /// expected. No member is 0, so a default SeverityLevel is unnamed.
    /// </summary>
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}

internal enum LineJoinStyle : int
{
    Miter = 0,
    Bevel = 1,
    Round = 2,
}

internal enum AliasingMode : int
{
    None = 0,
    Aliased = 1,
}

internal enum RenderingIntent : int
{
    Perceptual = 0,
    RelativeColorimetric = 1,
    Saturation = 2,
    AbsoluteColorimetric = 3,
    /// <summary>
    /// Undefined lies far outside the 0 to 3 range used by the four intents.
    /// </summary>
    Undefined = 1061109567,
}

/// <summary>
/// Backed by uint, and Unknown = 0 is what a zero-initialised field holds.
/// </summary>
internal enum PlatformId : uint
{
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u,
}

internal enum ImageKind : int
{
    Default = 0,
    Picture = 1,
    Photo = 2,
    Graph = 3,
    Last = 4,
}

internal enum LengthUnit2 : int
{
    FontRelative = 1,
    ViewportRelative = 2,
    Length = 3,
    Angle = 4,
    Time = 5,
    Frequency = 6,
    Resolution = 7,
    Percentage = 8,
}

internal enum RenderQuality2 : int
{
    /// <summary>
    /// Invalid = -1 sits below Default, so a zero-initialised field reads as Default, not Invalid.
    /// </summary>
    Invalid = -1,
    Default = 0,
    HighSpeed = 1,
    HighQuality = 2,
    None = 3,
    AntiAlias = 4,
}

internal enum BlipType : int
{
    MsoblipError = 0,
    MsoblipUnknown = 1,
    MsoblipEmf = 2,
    MsoblipWmf = 3,
    MsoblipPict = 4,
    MsoblipJpeg = 5,
    MsoblipPng = 6,
    MsoblipDib = 7,
    /// <summary>
    /// Numbering jumps from 7 to 17, so casting an int in between yields an unnamed value.
    /// </summary>
    MsoblipTiff = 17,
    MsoblipCmykjpeg = 18,
}

internal enum ImageFilter2 : int
{
    Auto = 0,
    None = 1,
    Rle = 2,
    Flate = 3,
    LzwBaselinePredictor = 4,
    LzwOptimizedPredictor = 5,
    Jpeg = 6,
    Ccitt3 = 7,
    Ccitt4 = 8,
}

internal enum FontFileType : int
{
    TTF = 0,
    Type1 = 1,
    CFF = 2,
    OTF = 3,
}
