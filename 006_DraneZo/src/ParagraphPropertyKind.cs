/// <summary>
/// Paragraph property keys numbered 0 to 13 without gaps, covering alignment, tabs, line breaking,
/// margins, flow direction, default run properties and spacing; Alignment is 0, so it is the
/// default value.
/// </summary>
internal enum ParagraphPropertyKind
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
    SpaceBefore = 13
}
