/// <summary>
/// CSS pseudo-element kinds, with Unknown at zero as the default value.
/// </summary>
internal enum PseudoElementKind {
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
