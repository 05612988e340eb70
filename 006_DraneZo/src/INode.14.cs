/*
 * Tree node contract that adds a leaf test, the parent, the next sibling, and the children as both
 * an array and a list.
 */
using System.Collections.Generic;

internal interface INode : IDocumentNode3, IActivatable, IDomElement, IObjectNode, INodeCollection2
{
	bool IsLeaf();
	INode GetParent();
	INode GetNextSibling();
	INode[] GetChildren5();
	IList<INode> GetChildList();
}
