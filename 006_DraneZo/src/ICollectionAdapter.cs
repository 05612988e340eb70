/*
 * Accessor that creates generic lists and maps and manages integer-keyed slots: find, test,
 * remove, reserve and enumerate.
 */
#nullable disable
internal interface ICollectionAdapter : IPropertyAccessor, IAccessor
{
  object CreateList<T>();

  object CreateMap<TKey, TValue>();

  int FindSlot(int p0);

  bool ContainsKey(int p0);

  bool Remove(int p0);

  void Reserve(int p0);

  object GetEntries();
}
