/// <summary>
/// Splits a text of key:value entries into PropertyEntry pairs. SetSource must run first to set the
/// text; ParseAll then scans it with one position cursor shared by ReadKey, ReadValue and the peek
/// helpers. Pairs collect in one list that is never cleared, so repeated parses append to it.
/// </summary>
internal sealed class KeyValueParser {

  private string source;
  private int position;
  private System.Collections.Generic.List<PropertyEntry> pairs = new System.Collections.Generic.List<PropertyEntry>();

  #region 構築

  public KeyValueParser() {
  }

  #endregion

  public System.Collections.Generic.List<PropertyEntry> Pairs() {
    return pairs;
  }

  private bool IsSeparator(char e) {
    // A character counts as a separator when it appears in the table string.
    return !(StringTable.GetString2(-231470003).IndexOf(e) == -1);
  }

  private void SkipSeparators() {
    while (!IsAtEnd())
      if (!IsSeparator(CurrentChar()))
        break;
      else
        position++;
  }

  private bool IsAtEnd() {
    return position >= source.Length;
  }

  /// <summary>
  /// Pairs are added only while both key and value are non-empty; the first empty one ends the
  /// inner loop, and the outer loop resumes from wherever the cursor stopped.
  /// </summary>
  public System.Collections.Generic.List<PropertyEntry> ParseAll() {
    source = source.Replace(StringTable.GetString2(-231431388), string.Empty);
    string name = string.Empty;
    string value = string.Empty;
    System.Text.RegularExpressions.Regex style = new System.Text.RegularExpressions.Regex(StringTable.GetString2(-231449718));
    while (!IsAtEnd()) {
      name = ReadKey();
      value = ReadValue();
      while (!name.Equals(string.Empty) && !value.Equals(string.Empty)) {
        if (style.IsMatch(value))
          value = DiagramHelpers2.JoinTrimmed(style.Split(value), ' ');
        AddPair(name, value);

        name = ReadKey();
        value = ReadValue();
      }
    }
    return Pairs();
  }

  public string ReadKey() {
    System.Text.StringBuilder result = new System.Text.StringBuilder();

    SkipSeparators();

    while (!IsAtEnd()) {
      if (CurrentChar() == ':') {
        position++;
        break;
      }
      if (CurrentChar() == ';') {
        // Rewinds by the trimmed key length, so a segment with no colon is re-read as a value
        // through its ';' and then dropped, because its key is empty.
        position -= result.ToString().Trim().Length;
        return string.Empty;
      }

      result.Append(CurrentChar());
      position++;
    }

    SkipSeparators();
    return result.ToString().Trim();
  }

  public string ReadValue() {
    System.Text.StringBuilder result = new System.Text.StringBuilder();

    SkipSeparators();

    while (!IsAtEnd()) {
      // Quoted value: the text up to the closing quote is kept, including any ';'. The loop also
      // stops at '\0', which PeekChar returns past the end.
      if (CurrentChar() == '\'') {
        position++;
        char c = CurrentChar();
        while (c != '\'') {
          result.Append(c);
          position++;
          c = CurrentChar();

          if (c == '\0') {
            break;
          }
        }
        position++;
        break;
      }
      if (CurrentChar() == ';') {
        position++;
        break;
      }

      result.Append(CurrentChar());
      position++;
    }

    return result.ToString().Trim();
  }

  public void AddPair(string name, string value) {
    PropertyEntry e = new PropertyEntry(name, value);
    pairs.Add(e);
  }

  private char CurrentChar() {
    return PeekChar(0);
  }

  private char PeekChar(int e) {
    if (position + e < source.Length)
      return source[position + e];
    return '\0';
  }

  public string GetSource() {
    return source;
  }

  /// <summary>
  /// Strips one leading and one trailing table delimiter, but only when both are present.
  /// </summary>
  public void SetSource(string e) {
    if (e.StartsWith(StringTable.GetString2(-231416130)) && e.EndsWith(StringTable.GetString2(-231416130)))
      source = e.Substring(1, e.Length - 2);
    else
      source = e;
  }
}
