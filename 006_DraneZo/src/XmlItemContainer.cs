/*
 * Builds a container whose items are objects loaded from an XML node's direct children. read walks
 * the children in document order and compares each local name, ignoring case, against five decoded
 * names. A matching child goes to the loader for that name; other children are skipped.
 */
#nullable disable
#pragma warning disable
using System;
using System.Collections;
using System.Xml;

internal class XmlItemContainer
{
	private object[] _objs;

	internal object[] GetItems()
	{
		return this._objs;
	}

	internal void SetItems(object[] a)
	{
		this._objs = a;
	}

	internal static XmlItemContainer FromXml(XmlNode a)
	{
		XmlItemContainer unh = new XmlItemContainer();
		XmlItemContainer.read(a, unh);
		return unh;
	}

	private static void read(XmlNode a, XmlItemContainer b)
	{
		XmlNode xmlNode;
		ArrayList arrayList = new ArrayList();
		foreach (XmlNode xmlNode2 in a.ChildNodes)
		{
			xmlNode = xmlNode2;
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949875), StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(ShapeXmlModel.FromXml(xmlNode));
			}
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949762), StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(XmlElementModel.FromXml(xmlNode));
			}
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949805), StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(XmlElementLoader.Load(xmlNode));
			}
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949823), StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(XmlSettingsParser.FromXml(xmlNode));
			}
			if (xmlNode.LocalName.Equals(StringDecoder2.GetString(1580949957), StringComparison.OrdinalIgnoreCase))
			{
				arrayList.Add(CompositeXmlNode.FromXml3(xmlNode));
			}
		}
		// The result replaces any earlier item array; with no matching child it is an empty array,
		// not null.
		b.SetItems(arrayList.ToArray());
	}
}
