/// <summary>
/// Exposes a layout entity's paragraph and table-row locators through the base GetItems&lt;T&gt;
/// lookup.
/// </summary>
abstract internal class ResourceBase : LayoutEntity
{
    protected ResourceBase()
    {
    }

    public ItemSequence<ParagraphLocator> GetCkItems()
    {
        return this.GetItems<ParagraphLocator>();
    }

    public ItemSequence<TableRowLocator> GetFgItems()
    {
        return this.GetItems<TableRowLocator>();
    }
}
