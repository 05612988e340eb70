/// <summary>
/// Works on lists of IDataCache items: merges a whole list or from an index, checks containment the
/// same two ways, and slices by start and count. It also reads a key for a cdu source as a string
/// and sets it as an sjw value.
/// </summary>
internal interface IListProcessor : INodeTree3, hix
{
    System.Collections.Generic.List<IDataCache> Merge(System.Collections.Generic.List<IDataCache> items);

    System.Collections.Generic.List<IDataCache> Merge(System.Collections.Generic.List<IDataCache> items, int index);

    string GetKey(cdu source);

    void SetKey(cdu source, sjw key);

    bool Contains(System.Collections.Generic.List<IDataCache> items);

    bool Contains(System.Collections.Generic.List<IDataCache> items, int index);

    System.Collections.Generic.List<IDataCache> Slice(System.Collections.Generic.List<IDataCache> items, int start, int count);
}
