/*
 * Tree node combining styled, PdfObject and object-node roles, with parent and child navigation,
 * cloning, detaching, and replace, find and append operations keyed by PdfObject.
 */
using System.Collections.Generic;

internal interface ITreeNode : IStyledNode, PdfObject, IObjectNode
{
	ITreeNode[] GetChildren();

	IBrushList GetParent();

	uom[] GetAttributes();

	bool IsLeaf();

	bool IsRoot2();

	bool IsEmpty();

	ITreeNode CloneNode();

	ITreeNode Detach();

	void Replace(PdfObject oldNode, PdfObject newNode);

	List<uom> Find(PdfObject node);

	void Append(PdfObject node);
}
