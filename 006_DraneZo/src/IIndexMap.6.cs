/// <summary>
/// Maps uint indexes to items: get an index, link two indexes, or get, find or create an item.
/// </summary>
internal interface IIndexMap
{
    uint GetIndex(ynj item);
    void Map(uint from, uint to);
    ynj GetItem(uint index);
    ynj FindItem(uint index);
    ynj CreateItem(sdv source, uint index);
}
