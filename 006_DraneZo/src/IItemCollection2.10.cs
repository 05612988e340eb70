/*
 * Indexed collection with a count and a capacity, whose Try-style insert and set calls return
 * success flags.
 */
#nullable disable
internal interface IItemCollection2
{
  int GetCount();

  int GetCapacity();

  zrk GetItem(int p0);

  bool TryInsertItem(int p0, zrk p1);

  bool TrySetItem(int p0, zrk p1);

  bool RemoveAt(int p0);

  IPdfObject[] ToArray();
}
