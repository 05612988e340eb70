/// <summary>
/// Keys for paragraph settings, numbered 0 to 13: alignment, tab size, line-break rules, margins,
/// direction, spacing and default run properties.
/// </summary>
internal enum ParagraphProperty : int {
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
