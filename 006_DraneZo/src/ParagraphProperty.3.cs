/// <summary> Paragraph properties tag property. </summary>
internal enum ParagraphProperty
{
/// <summary>
/// Alignment is zero, so a default value selects Alignment.
/// </summary>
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
} // END enum
