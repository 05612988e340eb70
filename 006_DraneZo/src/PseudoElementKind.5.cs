/// <summary>
/// CSS pseudo-element kinds numbered one to eleven, with zero for unknown.
/// </summary>
internal enum PseudoElementKind
{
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
