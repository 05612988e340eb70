using System;
internal static class TextNormalizer {
  /// <summary>
  /// Trims the text, turns CRLF, CR and form feed into LF, and replaces NUL with U+FFFD.
  /// </summary>
  internal static StringScanner NormalizeText(string text) {
    return new StringScanner(text.Trim().Replace(System.Environment.NewLine, '\n'.ToString()).Replace('\r', '\n').Replace('\u000C', '\n').Replace('\0', '�'));
  }
}
