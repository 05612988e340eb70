/*
 * Access by index to IPathSource items, an int-keyed presence test, the current item and an
 * INumericValue2 count.
 */
#nullable disable
internal interface IItemCollection2
{
  IPathSource GetItemAt(int p0);

  IPathSource GetEntryAt(int p0);

  bool HasItem(int p0);

  IPathSource GetCurrent();

  INumericValue2 GetCount();
}
