/// <summary>
/// Script-visible filter whose AcceptNode returns a short verdict for a ChildNode.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[odl("NodeFilter")]
[pmt((kar)3)]
internal interface INodeFilter
{
    [odl("acceptNode")]
    short AcceptNode(ChildNode node);
}
