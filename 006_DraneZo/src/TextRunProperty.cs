/*
 * Twenty-six text run property identifiers covering fonts, formatting and proofing flags, numbered
 * 0 to 25 in declaration order, so AlternativeLanguage is 0 and ComplexScriptFont is 25.
 */
using System.Runtime.CompilerServices;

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
