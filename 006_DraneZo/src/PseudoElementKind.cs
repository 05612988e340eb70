/// <summary>
/// Twelve CSS pseudo-element kinds, with Unknown first at zero.
/// </summary>
internal enum PseudoElementKind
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
