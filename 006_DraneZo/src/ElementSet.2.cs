/// <summary>
/// Declares an indexable, enumerable collection of IXmpProperty items with a count, array copy,
/// add, and removal by item or index.
/// </summary>
internal interface ElementSet : System.Collections.Generic.IEnumerable<IXmpProperty>, System.Collections.IEnumerable
{
    int GetCount();

    IXmpProperty this[int index]
    {
        get;
    }

    IXmpProperty[] ToArray();

    void Add(IXmpProperty property);

    void Remove(IXmpProperty property);

    void RemoveAt(int index);
}
