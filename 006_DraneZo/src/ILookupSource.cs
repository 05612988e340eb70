/// <summary>
/// Resolves a FontDescriptor from an item collection.
/// </summary>
internal interface ILookupSource
{
    FontDescriptor Lookup(IItemCollection items);
}
