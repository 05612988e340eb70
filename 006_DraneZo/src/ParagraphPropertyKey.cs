/// <summary>
/// Keys for paragraph properties such as alignment, margins, spacing and line breaking; Alignment
/// is zero.
/// </summary>
internal enum ParagraphPropertyKey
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
