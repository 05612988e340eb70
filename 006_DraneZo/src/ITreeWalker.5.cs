/*
 * COM-visible DOM TreeWalker with a settable currentNode and moves to the parent, first and last
 * child, siblings, and the previous or next node. Each move returns an OpcodeEntry, and DomName
 * attributes supply the script-facing names.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("TreeWalker")]
[Exposure(ExposureLevel.All)]
internal interface ITreeWalker : INodeIterator, IDisposable
{
	[DomName("currentNode")]
	OpcodeEntry CurrentNode
	{
		get;
		set;
	}

	[DomName("parentNode")]
	OpcodeEntry GetParentNode();

	[DomName("firstChild")]
	OpcodeEntry GetFirstChild();

	[DomName("lastChild")]
	OpcodeEntry GetLastChild();

	[DomName("previousSibling")]
	OpcodeEntry GetPreviousSibling();

	[DomName("nextSibling")]
	OpcodeEntry GetNextSibling();

	[DomName("previousNode")]
	OpcodeEntry GetPreviousNode();

	[DomName("nextNode")]
	OpcodeEntry GetNextNode();
}
