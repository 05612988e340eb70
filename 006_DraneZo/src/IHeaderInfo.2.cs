/// <summary>
/// Header data with a SourceRef, its text and a validity check.
/// </summary>
internal interface IHeaderInfo {
  SourceRef GetSource();
  string GetText();
  bool IsValid();
}
