/*
 * Element factory for one XML element name from StringTable2. When reading a node, it hands the
 * node to reader.ehqu before the base handling.
 */
using System.Xml;
internal sealed class XmlElementHandler : ElementFactory2
{
	internal override void __nfad59f3d34e4d035fe07af8f(qof reader, XmlNode node)
	{
		reader.ehqu(node);
		base.__nfad59f3d34e4d035fe07af8f(reader, node);
	}
	internal override ElementFactory2 CreateInstance()
	{
		return new XmlElementHandler();
	}
	internal static string ElementName()
	{
		return StringTable2.GetString2(2121475617);
	}
	internal override string GetElementName()
	{
		return ElementName();
	}
}
