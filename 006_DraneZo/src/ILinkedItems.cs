/// <summary>
/// Cloneable, enumerable sequence of metadata headers that is also a named item and a range merger.
/// It exposes first and last items and their LinkedListNode wrappers, next and previous items,
/// removal from the front, clearing, reset, and appending that returns the new node.
/// </summary>
internal interface ILinkedItems : INamedItem3, IRangeMerger, System.Collections.Generic.IEnumerable<IMetadataHeader>, System.Collections.IEnumerable
{
    IMetadataHeader GetFirstItem();
    IMetadataHeader GetLastItem();
    System.Collections.Generic.LinkedListNode<IMetadataHeader> GetFirstNode();
    IMetadataHeader GetNextItem();
    System.Collections.Generic.LinkedListNode<IMetadataHeader> GetLastNode();
    IMetadataHeader GetPreviousItem();
    void ClearItems();
    IMetadataHeader RemoveFirstItem();
    ILinkedItems Clone();
    void Reset();
    System.Collections.Generic.LinkedListNode<IMetadataHeader> AddItem(IMetadataHeader p0);
}
