/// <summary>
/// Owns a list of node linkers that callers can read, add to, remove from, and pass to a handler
/// for processing.
/// </summary>
internal interface IListHolder2
{
  System.Collections.Generic.List<INodeLinker> GetItems();
  void AddItem(INodeLinker item);
  void RemoveItem(INodeLinker item);
  void Process(IItemHandler handler);
}
