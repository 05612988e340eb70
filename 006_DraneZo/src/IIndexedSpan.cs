/*
 * Mutable span record with get and set pairs for index, start, end, length, level and a string
 * label.
 */
#nullable disable
internal interface IIndexedSpan
{
  int GetIndex();

  void SetIndex(int p0);

  int GetStart();

  void SetStart(int p0);

  int GetEnd();

  void SetEnd(int p0);

  int GetLength();

  void SetLength(int p0);

  int GetLevel();

  void SetLevel(int p0);

  string GetLabel();

  void SetLabel(string p0);
}
