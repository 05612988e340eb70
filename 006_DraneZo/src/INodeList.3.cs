/// <summary>
/// An indexable, mutable list of IPdfNode items with add, insert, remove and search operations and
/// whole-list get and set access.
/// </summary>
internal interface INodeList : IPdfNode, System.Collections.Generic.IEnumerable<IPdfNode>, System.Collections.IEnumerable, IDocumentNode {
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IPdfNode this[int index] {
        get;
        set;
    }
    int GetCount();
    void Add(IPdfNode node);
    void AddRange(IPdfNode[] nodes);
    /// <summary>
    /// Insert takes the node before the index, which is the reverse of the argument order in
    /// List&lt;T&gt;.Insert.
    /// </summary>
    void Insert(IPdfNode node, int index);
    void Remove(IPdfNode node);
    void RemoveAt(int index);
    void Clear();
    int IndexOf(IPdfNode node);
    System.Collections.Generic.List<IPdfNode> GetList();
    System.Collections.Generic.List<IPdfNode> GetItems();
    void SetItems(System.Collections.Generic.List<IPdfNode> items);
}
