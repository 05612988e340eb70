/*
 * Extends the path-builder base with getters and setters for an owner map and a current node, plus
 * a list of children.
 */
using System.Collections.Generic;

internal interface IContext : IPathBuilderBase
{
	IFontResourceMap GetOwner();

	IDocumentObject GetNode();

	System.Collections.Generic.List<pax> GetChildren();

	void SetNode(IDocumentObject node);

	void SetOwner(IFontResourceMap value);
}
