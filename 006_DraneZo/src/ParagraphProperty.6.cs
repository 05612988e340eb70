/// <summary>
/// Fourteen paragraph property keys, numbered from zero in declaration order, so Alignment is 0 and
/// SpaceBefore is 13.
/// </summary>
internal enum ParagraphProperty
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
    SpaceBefore,
}
