/// <summary>
/// Enumerable collection of IInfo items built on LinkedListNode nodes. It gives access to both
/// ends, removes from either end, clears, reverses, sorts, and finds the node that holds a given
/// item.
/// </summary>
internal interface ILinkedCollection : IDescribed, IItemCollection, System.Collections.Generic.IEnumerable<IInfo>, System.Collections.IEnumerable
{
    IInfo GetFirst();
    IInfo GetLast();
    System.Collections.Generic.LinkedListNode<IInfo> GetFirstNode();
    IInfo GetCurrent();
    System.Collections.Generic.LinkedListNode<IInfo> GetLastNode();
    IInfo RemoveFirst();
    void Clear();
    IInfo RemoveLast();
    ILinkedCollection Reverse();
    void Sort();
    System.Collections.Generic.LinkedListNode<IInfo> FindNode(IInfo item);
}
