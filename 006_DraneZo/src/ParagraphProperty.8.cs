/// <summary>
/// Fourteen paragraph settings, such as alignment, margins, spacing, line breaking and flow
/// direction, valued 0 to 13.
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
	SpaceBefore
}
