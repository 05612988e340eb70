/*
 * Document node that acts as an indexable, enumerable list of document nodes. It supports adding
 * single items or arrays, inserting, removing, clearing and searching by index, and the whole list
 * can be read or replaced.
 */
using System.Collections;
using System.Collections.Generic;

internal interface PdfArray : IDocumentNode2, IEnumerable<IDocumentNode2>, IEnumerable, IDocumentNode
{
    IDocumentNode2 this[int index]
    {
        get;
        set;
    }
    int GetCount();
    void Add(IDocumentNode2 item);
    void Add(IDocumentNode2[] items);
    /// <summary>
    /// The item comes before the index here, which is the reverse of the argument order in
    /// List&lt;T&gt;.Insert.
    /// </summary>
    void Insert(IDocumentNode2 item, int index);
    void Remove(IDocumentNode2 item);
    void RemoveAt(int index);
    void Clear();
    int IndexOf(IDocumentNode2 item);
    List<IDocumentNode2> ToList();
    List<IDocumentNode2> GetElements();
    void SetElements(List<IDocumentNode2> elements);
}
