/// <summary>
/// Text run property identifiers: 26 members numbered implicitly from AlternativeLanguage at 0 to
/// ComplexScriptFont at 25, so, for example, FontSize is 17.
/// </summary>
internal enum TextRunProperty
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
