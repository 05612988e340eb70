/*
 * Character cursor with an end test, a character read by index and a position setter.
 */
#nullable disable
internal interface ITextCursor
{
  bool IsAtEnd();

  char GetCharAt(int p0);

  void SetPosition(int p0);
}
