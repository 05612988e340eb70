/// <summary>
/// Returns the ListItem at the given int index.
/// </summary>
internal interface IItemProvider2
{
    ListItem GetItemAt(int index);
}
