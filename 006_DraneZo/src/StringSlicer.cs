internal sealed class StringSlicer
{
  /// <summary>
  /// Takes an end index that is excluded, not a length. For example Slice("abcdef", 1, 4) gives
  /// "bcd".
  /// </summary>
  internal static string Slice(string text, int start, int end) => text.Substring(start, end - start);
}
