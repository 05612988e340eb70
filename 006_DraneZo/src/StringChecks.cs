/// <summary>
/// Substring search with optional case folding, plus a non-empty check.
/// </summary>
internal sealed class StringChecks {
  internal static bool ContainsText(string text, string value, bool ignoreCase) {
    if (!ignoreCase) return text.Contains(value);
    // Uppercases both strings first, so "abc" contains "BC".
    return text.ToUpper().Contains(value.ToUpper());
  }
  internal static bool HasText(string text) {
    return !string.IsNullOrEmpty(text);
  }
}
