/*
 * Typed list of Element items over CollectionBase; Add writes through InnerList, which bypasses
 * CollectionBase's OnInsert and OnValidate hooks.
 */
using System.Diagnostics;

internal sealed class ElementCollection : System.Collections.CollectionBase
{
    internal ElementCollection()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Element this[int index] => (Element)base.InnerList[index];

    internal void Add(Element element)
    {
        base.InnerList.Add(element);
    }
}
