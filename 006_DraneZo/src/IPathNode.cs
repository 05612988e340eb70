/*
 * Path node that can simplify itself, combine with another, and resolve against an XmlNode.
 */
using System.Xml;

internal interface IPathNode
{
	IPathNode Simplify();

	IPathNode Combine(IPathNode other);

	NodeKind4 Resolve(XmlNode node);
}
