/// <summary>
/// Maps EntryKey to EntryValue with add, find and full-collection access, and Remove reports
/// success as a bool.
/// </summary>
internal interface IEntryMap
{
    EntryCollection GetEntries();
    void Add(EntryKey key, EntryValue value);
    bool Remove(EntryKey key);
    EntryValue Find(EntryKey key);
}
