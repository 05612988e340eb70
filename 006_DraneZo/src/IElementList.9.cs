/*
 * Indexed, enumerable list of document nodes that is itself a document node and data source, with
 * list editing and conversion to and from List<IDocumentNode>.
 */
using System.Collections;
using System.Collections.Generic;
internal interface IElementList : IEnumerable<IDocumentNode>, IEnumerable, IDataSource, IDocumentNode
{
    [System.Runtime.CompilerServices.IndexerName("hfjo")]
    IDocumentNode this[int index] { get; set; }
    int GetCount();
    void Add(IDocumentNode node);
    void AddRange(IDocumentNode[] nodes);
    /// <summary>
    /// Takes the node before the index, the reverse of List&lt;T&gt;.Insert.
    /// </summary>
    void Insert(IDocumentNode node, int index);
    void Remove(IDocumentNode node);
    void RemoveAt(int index);
    void Clear();
    int IndexOf(IDocumentNode node);
    List<IDocumentNode> ToList();
    List<IDocumentNode> GetItems2();
    void SetItems(List<IDocumentNode> items);
}
