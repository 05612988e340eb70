/*
 * Forward cursor over objects with MoveNext, the current value and a rewind.
 */
#nullable disable
internal interface IValueCursor
{
  bool MoveNext();

  object GetCurrent();

  void Rewind();
}
