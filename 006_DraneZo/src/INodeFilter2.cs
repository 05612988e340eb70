/*
 * Exposes a DOM NodeFilter whose acceptNode returns a short verdict for a node.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("NodeFilter")]
[ComType(ExposureLevel.Dom)]
internal interface INodeFilter2
{
    [DomName("acceptNode")]
    short AcceptNode(ChildNode node);
}
