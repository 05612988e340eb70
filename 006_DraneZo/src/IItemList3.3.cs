/*
 * Declares an indexed, enumerable IDomElement list; GetSnapshot, GetCopy and SetItems exchange its
 * contents as a List.
 */
using System.Collections.Generic;

internal interface IItemList3 : IDomElement, IEnumerable<IDomElement>, System.Collections.IEnumerable, IObjectNode
{
    IDomElement this[int p0] { get; set; }

    int GetCount();

    void Add(IDomElement p0);

    void AddRange(IDomElement[] p0);

    /// <summary>
    /// Unlike List&lt;T&gt;.Insert, the element comes first and the index second.
    /// </summary>
    void Insert(IDomElement p0, int p1);

    void Remove(IDomElement p0);

    void RemoveAt(int p0);

    void Clear();

    int IndexOf(IDomElement p0);

    List<IDomElement> GetSnapshot();

    List<IDomElement> GetCopy();

    void SetItems(List<IDomElement> p0);
}
