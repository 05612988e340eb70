/// <summary>
/// Supplies an array of resource references through one method.
/// </summary>
internal interface IRenderItemsProvider
{
    ResourceRef[] GetItems();
}
