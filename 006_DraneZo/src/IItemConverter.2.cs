/// <summary>
/// Converts one source item into a converted item.
/// </summary>
internal interface IItemConverter
{
    ConvertedItem ConvertItem(SourceItem item);
}
