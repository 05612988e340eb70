/// <summary>
/// Handler for ProcessItem that processes a whole queue of items in one call.
/// </summary>
internal abstract class ItemProcessorBase : ItemHandlerBase<ProcessItem>
{
    public abstract void ProcessItems(ItemQueue<ProcessItem> items);
}
