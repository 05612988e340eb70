/*
 * Node contract for cloning, combining with another node, and converting an XmlNode into a
 * NodeKey.
 */
using System.Xml;

internal interface IDelegateNode
{
	IDelegateNode Clone();

	IDelegateNode Combine(IDelegateNode other);

	NodeKey Convert(XmlNode node);
}
