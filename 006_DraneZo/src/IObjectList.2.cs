/*
 * Indexed, enumerable list of IPdfObject items that is itself a PDF object.
 */
using System.Collections.Generic;

internal interface IObjectList : IPdfObject, IEnumerable<IPdfObject>, System.Collections.IEnumerable, INodeInfo {
    /// <summary>
    /// Read-write indexer; other .NET languages see it as Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    IPdfObject this[int index] {
        get;
        set;
    }
    int GetCount();
    void Add(IPdfObject item);
    void AddRange(IPdfObject[] items);
    /// <summary>
    /// Takes the item first and the index second, the reverse of List&lt;T&gt;.Insert.
    /// </summary>
    void InsertAt(IPdfObject item, int index);
    void Remove(IPdfObject item);
    void RemoveAt(int index);
    void Clear();
    int IndexOf(IPdfObject item);
    System.Collections.Generic.List<IPdfObject> ToList();
    /// <summary>
    /// GetInner and SetInner exchange a whole List&lt;IPdfObject&gt; with the implementer.
    /// </summary>
    System.Collections.Generic.List<IPdfObject> GetInner();
    void SetInner(System.Collections.Generic.List<IPdfObject> items);
}
