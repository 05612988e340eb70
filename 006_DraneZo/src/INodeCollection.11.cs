/// <summary>
/// Collection of named nodes, enumerable as INamedNode, with a vwi first item, adding, export to a
/// kbu array, and removal by string.
/// </summary>
internal interface INodeCollection : INamedNode, IXmlNodeHolder, IItemList2, System.Collections.Generic.IEnumerable<INamedNode>, System.Collections.IEnumerable
{
    vwi GetFirst();

    void Add(vwi p0);

    kbu[] ToArray2();

    void Remove(string p0);
}
