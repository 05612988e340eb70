/// <summary>
/// Stores erq items by index with an overwrite flag and reads them back.
/// </summary>
internal interface IItemStore
{
    void SetItem(int index, erq item, bool overwrite);
    erq GetItem(int index);
}
