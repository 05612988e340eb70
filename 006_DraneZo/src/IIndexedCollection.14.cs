/*
 * Counted, indexable collection of IMetaCollection items that can also be found by name, with a
 * read-only switch.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IIndexedCollection
{
  void SetReadOnly(bool readOnly);

  int GetCount();

  IMetaCollection this[int index] { get; }

  IMetaCollection GetNamedItem(string name);
}
