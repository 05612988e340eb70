/*
 * Scriptable NodeFilter whose acceptNode maps a Node4 to a short result code.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scriptable]
[Tag("NodeFilter")]
[Scope(ElementKind.Level3)]
internal interface INodeFilter
{
  [Tag("acceptNode")]
  short ResolveKind(Node4 p0);
}
