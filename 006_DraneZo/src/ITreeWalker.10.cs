/*
 * Script-visible, disposable DOM TreeWalker with a settable current node and moves to parent,
 * first and last child, previous and next sibling, and previous and next node, each returning a
 * DomNodeBase.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[SerialName("TreeWalker")]
[Provider(ProviderKind.Script)]
internal interface ITreeWalker : IDomTreeWalker, IDisposable
{
	[SerialName("currentNode")]
	DomNodeBase CurrentNode
	{
		get;
		set;
	}

	[SerialName("parentNode")]
	DomNodeBase ParentNode();

	[SerialName("firstChild")]
	DomNodeBase FirstChild();

	[SerialName("lastChild")]
	DomNodeBase LastChild();

	[SerialName("previousSibling")]
	DomNodeBase PreviousSibling();

	[SerialName("nextSibling")]
	DomNodeBase NextSibling();

	[SerialName("previousNode")]
	DomNodeBase PreviousNode();

	[SerialName("nextNode")]
	DomNodeBase NextNode();
}
