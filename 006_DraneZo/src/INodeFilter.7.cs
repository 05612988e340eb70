/// <summary>
/// A script-visible NodeFilter whose acceptNode call returns a short verdict for a ChildNode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("NodeFilter")]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface INodeFilter {
    [DomName("acceptNode")]
    short AcceptNode(ChildNode node);
}
