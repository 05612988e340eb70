/// <summary>
/// Linked sequence of IMetadata2 items. First, Last and Peek return items, while Pop, Remove and
/// Clear change the sequence. FirstNode, LastNode and Find return System LinkedListNode objects,
/// which let callers follow their Next and Previous links. Copy and Reverse act on the whole list.
/// </summary>
internal interface IRangeList : INamed2, ILinkedComparer, System.Collections.Generic.IEnumerable<global::IMetadata2>, System.Collections.IEnumerable
{
    global::IMetadata2 First();

    global::IMetadata2 Last();

    System.Collections.Generic.LinkedListNode<global::IMetadata2> FirstNode();

    global::IMetadata2 Peek();

    System.Collections.Generic.LinkedListNode<global::IMetadata2> LastNode();

    global::IMetadata2 Pop();

    void Clear();

    global::IMetadata2 Remove();

    global::IRangeList Copy();

    void Reverse();

    System.Collections.Generic.LinkedListNode<global::IMetadata2> Find(
        global::IMetadata2 p0);
}
