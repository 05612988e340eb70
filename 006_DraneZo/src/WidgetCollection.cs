/*
 * Holds a root element, either the document's RootElement or a given element. It returns that root
 * as a single PageNode under the given parent, and the context goes unused.
 */
using System.Collections.Generic;

internal sealed class WidgetCollection : DocumentNodeBase
{
	internal WidgetCollection(SourceDocument document)
		: base(document)
	{
		root = document.RootElement;
	}

	internal WidgetCollection(SourceElement element)
		: base(element.OwnerDocument)
	{
		root = element;
	}

	internal override IEnumerable<INode> PageSourceDescendants(NodeContext context, DocumentNodeBase parent)
	{
		return new INode[1] { new PageNode(root, parent) };
	}
}
