/// <summary>
/// Paragraph property identifiers with implicit values in declaration order, from Alignment at 0 to
/// SpaceBefore at 13.
/// </summary>
internal enum ParagraphProperty : int
{
    Alignment,
    DefaultTabSize,
    IsEastAsianLineBreakAllowed,
    FontAlignment,
    IsHangingPunctuationAllowed,
    TextIdentation,
    IsLatinLineBreakAllowed,
    LeftMargin,
    RightMargin,
    RightToLeftFlowDirection,
    DefaultRunProperties,
    LineSpacing,
    SpaceAfter,
    SpaceBefore
}
