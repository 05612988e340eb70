/*
 * Edits a ChildNode tree. It can insert before a node, remove a node, insert a subtree, append,
 * update a node, and open an IDisposable update scope over a range.
 */
using System;

internal interface IRegionAccessor
{
	void InsertBefore(ChildNode newNode, ChildNode existingNode);

	void RemoveNode(ChildNode node);

	/// <summary>
	/// The requestSubtree flag and the referenced node come with the new node, so the insert
	/// position is given relative to an existing child.
	/// </summary>
	void InsertSubtree(ChildNode parent, ChildNode refencedNode, IXmlDocumentNode newNode, bool requestSubtree);

	void AppendNode(ChildNode parent, IXmlDocumentNode newNode);

	void UpdateNode(ChildNode node);

	IDisposable BeginUpdate(IRangeOperations range);
}
