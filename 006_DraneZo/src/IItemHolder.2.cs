/// <summary>
/// Returns the items it holds as an array.
/// </summary>
internal interface IItemHolder
{
    idf[] GetItems();
}
