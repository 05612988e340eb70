/*
 * Forward text cursor that peeks at a character by offset, advances by a count, and tests for the
 * end.
 */
#nullable disable
internal interface ITextCursor
{
  bool IsAtEnd();

  char PeekChar(int offset);

  void Advance(int count);
}
