/*
 * Builds an array of ListElement from the matching child nodes of an XML node, each parsed by
 * ListElement.Parse2.
 */
using System;
using System.Collections.Generic;
using System.Xml;

#nullable disable

internal sealed class ElementList8
{
	private ListElement[] items;

	internal ListElement[] GetItems()
	{
		return items;
	}

	internal void SetItems(ListElement[] value)
	{
		items = value;
	}

	internal static ElementList8 FromXml(XmlNode node)
	{
		ElementList8 elementList = new ElementList8();
		Populate(node, elementList);
		return elementList;
	}

	private static void Populate(XmlNode node, ElementList8 target)
	{
		List<ListElement> list = new List<ListElement>();
		foreach (XmlNode child in node.ChildNodes)
		{
			if (child.LocalName.Equals(StringDecoder2.GetString(1580231921), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(ListElement.Parse2(child));
			}
		}
		// Children with other names are skipped; with no matches the array is empty rather than
		// null.
		target.SetItems(list.ToArray());
	}
}
