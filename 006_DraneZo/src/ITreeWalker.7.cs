/*
 * Script and COM view of the DOM TreeWalker. It has a settable current node, plus moves to the
 * parent, first and last child, previous and next sibling, and previous and next node. It is also
 * disposable.
 */
using System;
using System.Runtime.InteropServices;

[ComType(ExposureLevel.Full)]
[DomName("TreeWalker")]
[Exposed]
[ComVisible(true)]
internal interface ITreeWalker : INodeIterator2, IDisposable
{
	[DomName("currentNode")]
	ChildNode CurrentNode
	{
		get;
		set;
	}

	[DomName("parentNode")]
	ChildNode ParentNode();

	[DomName("firstChild")]
	ChildNode FirstChild();

	[DomName("lastChild")]
	ChildNode LastChild();

	[DomName("previousSibling")]
	ChildNode PreviousSibling();

	[DomName("nextSibling")]
	ChildNode NextSibling();

	[DomName("previousNode")]
	ChildNode PreviousNode();

	[DomName("nextNode")]
	ChildNode NextNode();
}
