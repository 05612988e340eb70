/// <summary>
/// Describes a range by offset and length, plus prefix and suffix strings.
/// </summary>
internal interface IRangeInfo
{
  int GetOffset();

  int GetLength();

  string GetPrefix();

  string GetSuffix();
}
