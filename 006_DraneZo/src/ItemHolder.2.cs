/// <summary>
/// Holds a record list that only its private setter assigns; the getter returns that same
/// reference.
/// </summary>
internal sealed class ItemHolder : StoredObject
{
    private RecordList2<StoredRecord> _itemSource;

    internal RecordList2<StoredRecord> GetItemSource()
    {
        return _itemSource;
    }

    private void SetItemSource(RecordList2<StoredRecord> itemSource)
    {
        _itemSource = itemSource;
    }
}
