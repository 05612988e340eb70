/*
 * COM-visible DOM TreeWalker: a disposable node iterator with a settable currentNode and DOM-named
 * methods that step to the parent, the first or last child, the previous or next sibling, or the
 * previous or next node in document order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropMarker]
[DomProperty("TreeWalker")]
[ComVersionAttribute(ComVersion.Version3)]
internal interface ITreeWalker : INodeIterator2, IDisposable
{
	[DomProperty("currentNode")]
	ElementRef2 CurrentNode
	{
		get;
		set;
	}

	[DomProperty("parentNode")]
	ElementRef2 ParentNode();

	[DomProperty("firstChild")]
	ElementRef2 FirstChild();

	[DomProperty("lastChild")]
	ElementRef2 LastChild();

	[DomProperty("previousSibling")]
	ElementRef2 PreviousSibling();

	[DomProperty("nextSibling")]
	ElementRef2 NextSibling();

	[DomProperty("previousNode")]
	ElementRef2 PreviousNode();

	[DomProperty("nextNode")]
	ElementRef2 NextNode();
}
