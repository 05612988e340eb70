/*
 * Keeps an ordered list of IXmpField items on top of XmpNodeBase. Add, Remove and RemoveAt take a
 * lock on the object amma() returns. Count, the indexer, ToArray and enumeration read the list
 * without taking that lock.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

#nullable disable

internal abstract class ItemCollection12 : 
    XmpNodeBase,
    IItemList2,
    IEnumerable<IXmpField>,
    IEnumerable
{
    private readonly List<IXmpField> items = new List<IXmpField>();

    protected ItemCollection12(DraneZo.XmpField xmlObject, INamespaceResolver xmp, bool initialize = false)
        : base(xmlObject, xmp, initialize)
    {
    }

    protected ItemCollection12(INamespaceResolver xmp, bool initialize = false)
        : base(xmp, initialize)
    {
    }

    protected ItemCollection12(XmlNode xmlNode, INamespaceResolver xmp, bool initialize = false)
        : base(xmlNode, xmp, initialize)
    {
    }

    [SpecialName]
    public int GetCount() => this.items.Count;

    public IXmpField this[int index]
    {
        get
        {
            return this.items[index];
        }
    }

    [SpecialName]
    public IXmpField[] ToArray() => this.items.ToArray();

    /// <summary>
    /// Items rejected by IsValidItem are dropped silently. By default only null is rejected, and
    /// subclasses can narrow this.
    /// </summary>
    public void Add(IXmpField item)
    {
        lock (this.amma())
        {
            if (!this.IsValidItem(item))
                return;
            this.items.Add(item);
        }
    }

    /// <summary>
    /// List.Remove drops only the first equal item and does nothing if the item is absent. RemoveAt
    /// throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
    /// </summary>
    public void Remove(IXmpField item)
    {
        lock (this.amma())
            this.items.Remove(item);
    }

    public void RemoveAt(int itemIndex)
    {
        lock (this.amma())
            this.items.RemoveAt(itemIndex);
    }

    protected virtual bool IsValidItem(IXmpField item) => item != null;

    IEnumerator IEnumerable.GetEnumerator() => this.items.GetEnumerator();

    public IEnumerator<IXmpField> GetEnumerator() => this.items.GetEnumerator();
}
