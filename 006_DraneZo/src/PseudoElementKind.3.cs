/// <summary>
/// CSS pseudo-element identifiers from 0 (Unknown) through 11 (FileSelectorButton); Unknown is also
/// the default value.
/// </summary>
internal enum PseudoElementKind : int {
    Unknown = 0,
    FirstLine = 1,
    FirstLetter = 2,
    Selection = 3,
    Before = 4,
    After = 5,
    TargetText = 6,
    SpellingError = 7,
    GrammarError = 8,
    Placeholder = 9,
    Marker = 10,
    FileSelectorButton = 11,
}
