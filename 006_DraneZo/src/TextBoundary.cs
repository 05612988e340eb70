/// <summary>
/// Names the kinds of text boundary; Unknown is zero, the enum default.
/// </summary>
internal enum TextBoundary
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
