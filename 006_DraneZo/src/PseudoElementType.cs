/// <summary>
/// CSS pseudo-element kinds, with Unknown first and so the default zero value.
/// </summary>
internal enum PseudoElementType {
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
