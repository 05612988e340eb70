/// <summary>
/// Script-bound NodeFilter whose acceptNode returns a short code for each node.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("NodeFilter")]
[ElementType(ElementKind.Public)]
internal interface INodeFilter
{
    [BindingName("acceptNode")]
    short AcceptNode(NodeRef node);
}
