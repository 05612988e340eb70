/*
 * Text writer contract that reports row and column, writes strings, characters and lines, and
 * supports unindent and flush.
 */
#nullable disable
namespace DraneZo;

internal interface ITextWriter
{
  int GetColumn();

  int GetRow();

  void NewLine();

  void Unindent();

  void WriteLine(string arg0);

  void WriteText(string arg0);

  void WriteChar(char arg0);

  void Flush();
}
