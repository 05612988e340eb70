/// <summary>
/// Supplies an array of names and an array of items.
/// </summary>
internal interface IResourceLists
{
    aaua[] GetNames();

    avv[] GetItems();
}
