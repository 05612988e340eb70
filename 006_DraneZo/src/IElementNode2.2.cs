/*
 * Tree node with a leaf test, first and last child, and its children as an array or a list.
 */
using System.Collections.Generic;

internal interface IElementNode2 : IDocumentCore, IContentElement, IStyleContext2, IDocumentNode, ITreeWalker2
{
	bool IsLeaf();

	IElementNode2 GetFirstChild();

	IElementNode2 GetLastChild();

	IElementNode2[] GetChildren();

	IList<IElementNode2> GetChildList();
}
