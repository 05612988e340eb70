/// <summary>
/// Get and set pair for a single IStyleHolder2 item.
/// </summary>
internal interface IItemAccessor
{
    IStyleHolder2 GetItem();
    void SetItem(IStyleHolder2 item);
}
