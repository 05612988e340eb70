/*
 * Cursor over a sequence of T: step forward or back, report position and count, and edit at the
 * cursor.
 */
#nullable disable
internal interface IQueue<T>
{
  bool MoveNext();

  T Next();

  bool HasPrevious();

  T Previous();

  int GetPosition();

  int GetCount();

  void RemoveCurrent();

  void Replace(T p0);

  void Insert(T p0);
}
