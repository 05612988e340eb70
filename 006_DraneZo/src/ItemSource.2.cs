/// <summary>
/// Abstract source whose GetItems returns an ItemCollection of IDataBlock items.
/// </summary>
internal abstract class ItemSource
{
    internal abstract ItemCollection<IDataBlock> GetItems();
}
