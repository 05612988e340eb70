/// <summary>
/// Contract exposing two arrays, one of MetadataEntry items and one of ResourceEntry items.
/// </summary>
internal interface ICollectionSource
{
    MetadataEntry[] GetFirstItems();
    ResourceEntry[] GetSecondItems();
}
