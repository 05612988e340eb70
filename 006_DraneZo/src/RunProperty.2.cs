/// <summary>
/// Enumerates twenty-six text run properties, from AlternativeLanguage at zero through
/// ComplexScriptFont at twenty-five. Reordering the members changes their values.
/// </summary>
internal enum RunProperty
{
	AlternativeLanguage,
	Bold,
	Baseline,
	BookmarkLinkTarget,
	Capitalization,
	IsDirty,
	HasSpellingError,
	Italics,
	Kerning,
	Kumimoji,
	Language,
	NoProofing,
	NormalizeHeights,
	SmartTagsClean,
	SmartTagID,
	Spacing,
	Strikethrough,
	FontSize,
	Underline,
	Fill,
	Outline,
	HighlightColor,
	LatinFont,
	EastAsianFont,
	SymbolFont,
	ComplexScriptFont
}
