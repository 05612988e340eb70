/*
 * Node contract with a list of children, an owner node, a kind that can be set, and start and end
 * positions.
 */
using System.Collections.Generic;

internal interface INodeContainer : FontProgramRef, IFontInfo2, INode2, IDocumentContext
{
	string GetName2();

	List<INode2> GetChildren();

	INode2 GetOwnerNode();

	NodeKind GetKind();

	void SetKind(NodeKind kind);

	int GetStart();

	int GetEnd();
}
