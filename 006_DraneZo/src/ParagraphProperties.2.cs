/// <summary>
/// Keys for paragraph settings: alignment, tabs, line breaking, indentation, margins, direction,
/// run defaults and spacing. Alignment is zero.
/// </summary>
internal enum ParagraphProperties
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
