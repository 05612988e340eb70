/// <summary>
/// Chain step that processes an item into a ColorValue, can clone itself, and exposes its list of
/// items for reading and replacing.
/// </summary>
internal interface IChainableNode : IChainStep
{
    ColorValue Process(IBufferFactory factory, ChainItem item);
    IChainableNode Clone();
    System.Collections.Generic.List<ChainItem> GetItems();
    void SetItems(System.Collections.Generic.List<ChainItem> items);
}
