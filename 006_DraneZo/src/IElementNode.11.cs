/*
 * Element node that combines several node roles and gives name, children, parent, owner document,
 * depth and index; only the owner document is settable.
 */
using System.Collections.Generic;

#pragma warning disable CS1591
internal interface IElementNode : INode, INodeContainer, IPdfElement, IDrawableNode
{
	string GetName3();

	List<IPdfElement> GetChildren3();

	IPdfElement GetParentElement();

	DocumentNode GetOwnerDocument();

	void SetOwnerDocument(DocumentNode document);

	int GetDepth();

	int GetIndex2();
}
#pragma warning restore CS1591
