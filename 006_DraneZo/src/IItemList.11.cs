/*
 * Mutable list of PdfObject items that is itself a PdfObject and an IDocumentNode3. It can be
 * enumerated and indexed, and GetItems and SetItems can replace its whole backing list.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemList : PdfObject, System.Collections.Generic.IEnumerable<PdfObject>, System.Collections.IEnumerable, IDocumentNode3
{
    PdfObject this[int p0] { get; set; }
    int GetCount();
    void Add(PdfObject p0);
    void Add(PdfObject[] p0);
    /// <summary>
    /// The object comes first and the position second, the reverse of List&lt;T&gt;.Insert.
    /// </summary>
    void Insert(PdfObject p0, int p1);
    void Remove(PdfObject p0);
    void RemoveAt(int p0);
    void Clear();
    int IndexOf(PdfObject p0);
    System.Collections.Generic.List<PdfObject> ToList();
    System.Collections.Generic.List<PdfObject> GetItems();
    void SetItems(System.Collections.Generic.List<PdfObject> p0);
}
