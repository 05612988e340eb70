/// <summary>
/// Node that returns a parent node and a next node, each as an INamedValue.
/// </summary>
internal interface IDocumentNode3 : INode2
{
    INamedValue GetParentNode();

    INamedValue GetNextNode();
}
