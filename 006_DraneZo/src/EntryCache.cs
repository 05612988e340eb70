/// <summary>
/// Caches RecordDescriptor2 entries under a key formatted from index, count and suffix. For a
/// repeated key, AddEntry keeps the first entry, even if first, second or flag differ.
/// </summary>
internal class EntryCache
{
    public DefaultValueDictionary<string, RecordDescriptor2> Entries = new DefaultValueDictionary<string, RecordDescriptor2>();

    public virtual void AddEntry(string first, string second, int index, int count, string suffix, bool flag)
    {
        string text = string.Format(StringDecoder2.GetString(1581145347), index, count, suffix);
        if (!Entries.ContainsKey(text))
        {
            RecordDescriptor2 value = new RecordDescriptor2(first, second, index, count, suffix, flag);
            Entries.Add(text, value);
        }
    }
}
