/// <summary>
/// Text writer that reports the current column and indent level, writes strings, chars and line
/// breaks, and closes.
/// </summary>
internal interface ITextBuffer
{
  int GetCurrentColumn();

  int GetIndentLevel();

  void MarkColumn();

  void WriteLineBreak();

  void WriteLine(string text);

  void Write(string text);

  void Write(char value);

  void Close();
}
