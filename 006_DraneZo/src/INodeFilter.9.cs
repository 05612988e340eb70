/// <summary>
/// DOM NodeFilter callback: acceptNode returns a short code for the given node.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exclude]
[SerialName("NodeFilter")]
[Provider((ProviderKind)3)]
internal interface INodeFilter
{
    [SerialName("acceptNode")]
    short AcceptNode(DomNodeBase node);
}
