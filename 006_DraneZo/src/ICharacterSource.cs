/// <summary>
/// Character reader that also reports its current position, line and column.
/// </summary>
internal interface ICharacterSource
{
  char ReadChar();

  int GetPosition();

  int GetLine();

  int GetColumn();
}
