/*
 * Tree walker exposed to script with a settable current node and moves to the parent, children,
 * siblings, and the previous or next node. Each move returns a DomNode.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[ElementName("TreeWalker")]
[ExtensionKind(ElementKind.Public)]
internal interface ITreeWalker : ITreeWalker2, IDisposable
{
	/// <summary>
	/// Because it is settable, callers can move the walker to any node before the next step.
	/// </summary>
	[ElementName("currentNode")]
	DomNode CurrentNode
	{
		get;
		set;
	}

	[ElementName("parentNode")]
	DomNode ParentNode();

	[ElementName("firstChild")]
	DomNode FirstChild();

	[ElementName("lastChild")]
	DomNode LastChild();

	[ElementName("previousSibling")]
	DomNode PreviousSibling();

	[ElementName("nextSibling")]
	DomNode NextSibling();

	[ElementName("previousNode")]
	DomNode PreviousNode();

	[ElementName("nextNode")]
	DomNode NextNode();
}
#pragma warning restore CS1591
