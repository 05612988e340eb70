/*
 * COM-visible INodeIterator whose members carry odl attributes with the matching DOM TreeWalker
 * names. CurrentNode can be set, and each of the other members returns a ChildNode.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[lda]
[odl("TreeWalker")]
[pmt((kar)3)]
internal interface TreeWalker : INodeIterator, System.IDisposable
{
	[odl("currentNode")]
	ChildNode CurrentNode { get; set; }

	[odl("parentNode")]
	ChildNode ParentNode();

	[odl("firstChild")]
	ChildNode FirstChild();

	[odl("lastChild")]
	ChildNode LastChild();

	[odl("previousSibling")]
	ChildNode PreviousSibling();

	[odl("nextSibling")]
	ChildNode NextSibling();

	[odl("previousNode")]
	ChildNode PreviousNode();

	[odl("nextNode")]
	ChildNode NextNode();
}
