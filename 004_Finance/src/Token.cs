/*
 * Holds a lexical token: its kind, the position that owns it, a mutable text and a flag. Helpers
 * test the text for content and strip leading whitespace or one leading newline in place. Except
 * for IsEmpty, the methods that read the text assume it is not null, which the constructor's
 * default does not ensure.
 */
using Aspose.Finance.Ofx;

internal class Token
{
  private readonly EntryKind2 kind;
  private readonly TextPosition owner;
  private string text;
  private bool flagged;

  public Token(EntryKind2 kind, TextPosition owner, string text = null)
  {
    this.kind = kind;
    this.owner = owner;
    this.text = text;
  }

  /// <summary>
  /// An empty text returns false. A null text throws NullReferenceException, so callers must set
  /// text first.
  /// </summary>
  public bool HasNonWhitespace()
  {
    for (int index = 0; index < this.text.Length; ++index)
    {
      if (!CharRules.IsWhitespace(this.text[index]))
        return true;
    }
    return false;
  }

  public string GetText() => this.text;

  public void SetText(string value) => this.text = value;

  public bool IsEmpty() => string.IsNullOrEmpty(this.text);

  public string GetTextValue() => this.text;

  public TextPosition GetOwner() => this.owner;

  /// <summary>
  /// The result is true only for the Name and Keyword kinds.
  /// </summary>
  public bool HasKindOneOrFour()
  {
    if (this.kind != EntryKind2.Name)
      return this.kind == EntryKind2.Keyword;
    return true;
  }

  public EntryKind2 GetKind() => this.kind;

  public bool IsFlagged() => this.flagged;

  internal void SetFlagged(bool value) => this.flagged = value;

  /// <summary>
  /// The leading whitespace is removed from the text and returned. For example, "  ab" returns "  "
  /// and leaves "ab", and an all-whitespace text returns everything and leaves "".
  /// </summary>
  public string ReadLeadingSpace()
  {
    int index;
    for (index = 0; index < this.text.Length && CharRules.IsWhitespace(this.text[index]); ++index)
      ;
    string str = this.text.Substring(0, index);
    this.text = this.text.Substring(index);
    return str;
  }

  /// <summary>
  /// At most one newline is removed, and only when StringUtil.HasCharAt reports '\n' at index 0.
  /// </summary>
  public void SkipNewline()
  {
    if (!StringUtil.HasCharAt(this.text, '\n', 0))
      return;
    this.text = this.text.Substring(1);
  }

  /// <summary>
  /// The explicit cast succeeds only when the runtime object is a ValueSpec. Otherwise it throws
  /// InvalidCastException.
  /// </summary>
  public ValueSpec AsInterface() => (ValueSpec) this;

  /// <summary>
  /// Tokens of any other kind never match. For a Name token the comparison is ordinal and
  /// case-sensitive.
  /// </summary>
  public bool MatchesName(string name)
  {
    if (this.kind == EntryKind2.Name)
      return this.text.Equals(name);
    return false;
  }
}
