/// <summary>
/// A node contract with list, object and node-info roles, plus getters for an annotation, a named
/// value and an object list.
/// </summary>
internal interface IAnnotatedNode : IListNode, IPdfObject, INodeInfo
{
    kue GetAnnotation();
    INamedValue GetRoot();
    IObjectList GetParent3();
}
