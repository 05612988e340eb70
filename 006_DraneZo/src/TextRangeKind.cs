/// <summary>
/// Names twelve kinds of text range with implicit values 0 through 11, from Unknown to
/// FileSelectorButton.
/// </summary>
internal enum TextRangeKind
{
	Unknown,
	FirstLine,
	FirstLetter,
	Selection,
	Before,
	After,
	TargetText,
	SpellingError,
	GrammarError,
	Placeholder,
	Marker,
	FileSelectorButton
}
