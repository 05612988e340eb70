/*
 * Node iterator exposed to script that steps forward or back from a reference node and can be
 * detached.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[ElementName("NodeIterator")]
[ExtensionKind(ElementKind.Public)]
internal interface INodeIterator : ITreeWalker2, IDisposable
{
	[ElementName("referenceNode")]
	DomNode ReferenceNode
	{
		get;
	}

	/// <summary>
	/// Tells whether the current position lies before ReferenceNode rather than after it.
	/// </summary>
	[ElementName("pointerBeforeReferenceNode")]
	bool PointerBeforeReferenceNode
	{
		get;
	}

	[ElementName("nextNode")]
	DomNode NextNode();

	[ElementName("previousNode")]
	DomNode PreviousNode();

	[ElementName("detach")]
	void Detach();
}
#pragma warning restore CS1591
