/*
 * Script-exposed DOM NodeFilter whose acceptNode returns a short verdict for a ContentItem.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[ApiVersion(ApiVersionKind.Level3)]
[DomName("NodeFilter")]
internal interface NodeFilter
{
    [DomName("acceptNode")]
    short AcceptNode(ContentItem node);
}
