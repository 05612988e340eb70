/*
 * Exposes a DOM NodeIterator to script and COM, which steps forward and back relative to a
 * reference node. It adds IDisposable alongside the DOM detach call.
 */
using System.Runtime.InteropServices;
using DraneZo.Tagged;
using DraneZo;
using System;

[ComVisible(true)]
[Scriptable]
[Tag("NodeIterator")]
[Scope(ElementKind.All)]
internal interface INodeIterator2 : INodeIterator, IDisposable
{
	[Tag("referenceNode")] Node4 ReferenceNode2 { get; }
	[Tag("pointerBeforeReferenceNode")] bool PointerBeforeReferenceNode2 { get; }
	[Tag("nextNode")] Node4 NextNode();
	[Tag("previousNode")] Node4 PreviousNode();
	[Tag("detach")] void Detach();
}
