/// <summary>
/// Collection of PageSetup items built on the base InnerList. AppendItem returns the new item's
/// index, which is Count minus one after the add.
/// </summary>
internal sealed class ItemCollection10 : Aspose.Diagram.Collection<PageSetup>
{
    internal ItemCollection10()
    {
    }

    public int AppendItem(PageSetup style)
    {
        InnerList.Add(style);
        int index = InnerList.Count - 1;

        return index;
    }

    public void RemoveItem(PageSetup style)
    {
        InnerList.Remove(style);
    }

    public void InsertItem(int index, PageSetup style)
    {
        InnerList.Insert(index, style);
    }
}
