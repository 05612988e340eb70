/// <summary>
/// Names twelve kinds; Unknown comes first and so is the zero default.
/// </summary>
internal enum IRevision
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
    FileSelectorButton,
}
