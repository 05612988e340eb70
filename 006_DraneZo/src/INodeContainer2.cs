/*
 * Tree node contract over PDF objects: a children array, first and last child, empty, root and
 * has-children tests, attribute lookup, and insert and remove of children. InsertChild takes a
 * second object as the reference sibling for placement.
 */
using System.Collections.Generic;

internal interface INodeContainer2 : IParagraphState, IPdfObject, IDocumentNode
{
	INodeContainer2[] GetChildren();

	INodeList3 GetOwnerBox();

	IdTreeNode[] GetAttributes();

	bool IsEmpty();

	bool IsRootNode();

	bool HasChildren();

	INodeContainer2 GetFirstChild();

	INodeContainer2 GetLastChild();

	void InsertChild(IPdfObject child, IPdfObject before);

	List<IdTreeNode> FindAttributes(IPdfObject node);

	void RemoveChild(IPdfObject child);
}
