/*
 * Tree node with a leaf check, previous and next nodes, and children as array or list.
 */
using System.Collections.Generic;

internal interface INodeTree : IElement, IGraphicsNode, IDocumentNode, INodeBase, ISegmentList
{
	bool IsLeaf();

	INodeTree GetNext();

	INodeTree GetPrevious();

	INodeTree[] GetChildren4();

	IList<INodeTree> GetChildList();
}
