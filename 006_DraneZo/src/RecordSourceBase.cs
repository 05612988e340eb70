/// <summary>
/// Holds a data source and caches its item collection once at construction.
/// </summary>
internal abstract class RecordSourceBase {
    internal DataSource Source;
    internal ItemCollection<ItemRecord> Items;
    public RecordSourceBase(DataSource source) {
        Source = source;
        Items = source.GetItems();
    }
}
