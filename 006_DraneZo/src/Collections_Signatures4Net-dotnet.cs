/*
 * Declares plain data holders and enums. Two classes hold only public mutable fields and no logic.
 * The enums name hash algorithms, numbered modes, colour profile flags, paragraph properties, PDF
 * conformance levels, fill kinds, pixel formats and priorities.
 */
using System;
using System.Drawing;

/// <summary>
/// Length and Offset are long while Id and Position are int, so only the first two can describe
/// ranges past 2 GB.
/// </summary>
internal class FileRange
{
    public int Id;

    public long Length;

    public int Position;

    public long Offset;
}

internal sealed class LabelPoint
{
    public PointF Position;

    public string Label;
}

internal enum HashAlgorithmKind
{
    Sha1 = 0,
    Sha256 = 1,
    Sha384 = 2,
    Sha512 = 3,
    Md5 = 4,
}

internal enum ModeKind
{
    Mode0 = 0,
    Mode1 = 1,
    Mode2 = 2,
    Mode3 = 3,
    Mode4 = 4,
    Mode5 = 5,
    Mode6 = 6,
    Mode7 = 7,
    Mode8 = 8,
    Mode9 = 9,
    Mode10 = 10,
    Mode11 = 11,
}

/// <summary>
/// Members combine bitwise, so both flags give 3u. There is no zero member, so an empty set has no
/// name.
/// </summary>
[Flags]
internal enum ProfileFlags : uint
{
    EmbeddedProfile = 1u,
    UseWithEmbeddedDataOnly = 2u,
}

internal enum ParagraphProperty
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

internal enum PdfConformance
{
    Pdf15 = 0,
    PdfA1a = 1,
    PdfA1b = 2,
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Level3)]
internal enum FillKind
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}

internal enum PixelFormat2
{
    UBYTE = 0,
    SBYTE = 1,
    UINT16 = 2,
    SINT16 = 3,
}

/// <summary>
/// Values run downward in declaration order, so a larger number means higher priority.
/// default(Priority) is 0, which matches no member.
/// </summary>
internal enum Priority
{
    Critical = 4,
    High = 3,
    Medium = 2,
    Low = 1,
}
