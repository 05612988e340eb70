/*
 * Abstract processor that handles one XmlNode within an item container.
 */
using System.Xml;

internal abstract class XmlNodeProcessor
{
	public abstract void ProcessNode(ItemContainer container, XmlNode node);
}
