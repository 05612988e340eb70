/*
 * Integer-backed enumerations used as fixed sets of choices: baseline positions, content levels,
 * PlatformVendor values held as unsigned integers, a DOM-exposed shadow root mode, brush kinds,
 * syntax node kinds, cell alignment, key length choices and PDF standard choices. Every one has a
 * member equal to zero, which is the value an unassigned field of that type holds.
 */
using System.Runtime.InteropServices;

internal enum BaselineKind : int
{
    NormalVertical = 0,
    Top = 1,
    Cap = 2,
    Half = 3,
    Base = 4,
    Bottom = 5,
    ContinuousVertical = 6,
}

/// <summary>
/// Undefined is -1, so default(ContentLevel) is Level0, not Undefined; any code that needs
/// Undefined must assign it explicitly.
/// </summary>
internal enum ContentLevel : int
{
    Undefined = -1,
    Level0 = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Level6 = 6,
}

/// <summary>
/// Unknown is 0, so default(PlatformVendor) is Unknown; the other values are explicit, so
/// reordering the members leaves them unchanged.
/// </summary>
internal enum PlatformVendor : uint
{
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u,
}

/// <summary>
/// DomName attaches the strings "open" and "closed" to the two members, so renaming the C# members
/// leaves those strings unchanged.
/// </summary>
[ComVisible(true)]
[Exposed]
[DomName("ShadowRootMode")]
[ComType(ExposureLevel.All)]
internal enum ShadowRootMode : int
{
    [DomName("open")]
    Open = 0,
    [DomName("closed")]
    Closed = 1,
}

internal enum CodeKind : int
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

internal enum BrushKind : int
{
    Solid = 0,
    Hatch = 1,
    Texture = 2,
    LinearGradient = 3,
    RadialGradient = 4,
    PathGradient = 5,
    Tiling = 6,
}

internal enum SyntaxKind : int
{
    Attribute = 0,
    ClosingElement = 1,
    ClosingFragment = 2,
    Element = 3,
    EmptyExpression = 4,
    ExpressionContainer = 5,
    Identifier = 6,
    MemberExpression = 7,
    NamespacedName = 8,
    OpeningElement = 9,
    OpeningFragment = 10,
    SpreadAttribute = 11,
    Text = 12,
}

internal enum CellAlignment : int
{
    Automatic = 0,
    Top = 1,
    Center = 2,
    Baseline = 3,
    Bottom = 4,
}

internal enum Rc4KeyLength2 : int
{
    RC4_40 = 0,
    RC4_128 = 1,
}

internal enum ChunkKind : int
{
    Kind0 = 0,
    Kind1 = 1,
    Kind2 = 2,
    Kind3 = 3,
    Kind4 = 4,
    Kind5 = 5,
    Kind6 = 6,
}

internal enum PdfStandard2 : int
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}
