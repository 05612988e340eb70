/*
 * COM-visible filter exposed to scripts as NodeFilter; acceptNode returns a short code for each
 * DocumentNode it is given.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomAttribute]
[ApiName("NodeFilter")]
[ComponentVersion(AttributeTarget.Public)]
internal interface INodeFilter
{
    [ApiName("acceptNode")]
    short acceptNode(DocumentNode node);
}
