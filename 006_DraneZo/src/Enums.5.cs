/*
 * Defines plain int enums for deflate levels, severity, action scope, fit mode, fill style and
 * token kind. Several DeflateLevel names share a value, so None equals Level0 and Default equals
 * Level6.
 */
using System.ComponentModel;

internal enum DeflateLevel : int
{
    None = 0,
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}

internal enum Severity : int
{
    /// <summary>
    /// Values rise in the order Low, Medium, High, Critical from 1 to 4, so comparisons on the
    /// underlying int follow that order.
    /// </summary>
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}

internal enum ActionScope : int
{
    Any = 0,
    Block = 1,
    Flow = 2,
}

internal enum FitMode : int
{
    Default = 0,
    FitHeight = 1,
    FitWidth = 2,
    FitRect = 3,
}

internal enum FillStyle2 : int
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    PathGradient = 4,
}

[DescribedEnum]
internal enum TokenKind3 : int
{
    [Description("StartTag")]
    StartTag = 0,
    [Description("EndTag")]
    EndTag = 1,
    [Description("Character")]
    Character = 2,
    [Description("Comment")]
    Comment = 3,
    [Description("Doctype")]
    Doctype = 4,
    [Description("Attribute")]
    Attribute = 5,
    [Description("EOF")]
    EOF = 6,
}
