using System.Runtime.InteropServices;
/// <summary>
/// Script-visible DOM NodeFilter whose acceptNode returns a short verdict for a node.
/// </summary>
[ComVisible(true)]
[ElementKind((ApiLevel)3)]
[Scriptable]
[SvgElement("NodeFilter")]
internal interface INodeFilter
{
    [SvgElement("acceptNode")]
    short AcceptNode(ChildNode node);
}
