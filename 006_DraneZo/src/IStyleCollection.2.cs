/// <summary>
/// String-keyed enumeration of objects, with getters for first, last, next, previous, parent,
/// child, sibling and root tree nodes; Remove drops an entry by name.
/// </summary>
internal interface IStyleCollection : IEnumerable2, IObject, IDisposableHost, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IObject>>, System.Collections.IEnumerable {
    INodeTree GetFirst();
    INodeTree GetLast();
    INodeTree GetNext();
    INodeTree GetPrevious();
    INodeTree GetParent();
    INodeTree GetChild();
    INodeTree GetSibling();
    INodeTree GetRoot();
    INodeTree GetFirstChild();
    INodeTree GetLastChild();
    void Remove(string name);
}
