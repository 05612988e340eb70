/*
 * Reads an element's child nodes into a name and a list of text values, matched by local name
 * against two table strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

/// <summary>
/// Named element holding a list of text values read from XML.
/// </summary>
internal sealed class XmlItem
{
	internal XmlItem(XmlNode element)
	{
		foreach (XmlNode node in element.ChildNodes)
		{
			if (node.LocalName.Equals(StringTable2.GetString(1901572356)))
			{
				this.name = node.InnerText;
			}
			else if (node.LocalName.Equals(StringTable2.GetString(1901572658)))
			{
				// Values creates the list on first use, so repeated matching children accumulate
				// in document order.
				this.Values.Add(node.InnerText);
			}
		}
	}

	private string name;
	private List<string> val;

	public string Name { get { return name; } set { name = value; } }
	public List<string> Values { get { if (val == null) val = new List<string>(); return val; } }
	public void SetValues(List<string> values) { val = values; }
}
