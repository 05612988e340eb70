/*
 * Exposes to script, as NodeFilter, an acceptNode call that returns a short verdict for a node.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ScriptName("NodeFilter")]
[Flags2(DispatchKind.Inspectable)]
internal interface INodeFilter
{
    [ScriptName("acceptNode")]
    short AcceptNode(Node2 node);
}
