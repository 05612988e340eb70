/// <summary>
/// Key–value store over EntryKey and EntryValue with storing, a presence check, fetching and access
/// to its entries.
/// </summary>
interface IKeyedStore {
  EntryStore Entries();
  void Store(EntryKey key, EntryValue value);
  bool Has(EntryKey key);
  EntryValue Fetch(EntryKey key);
}
