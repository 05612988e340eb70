/*
 * Parses an XML node into a ValueRecord: ReadChildren turns child elements into objects through
 * one of five parsers chosen by local name, and ReadAttributes takes the record's name from one
 * attribute. All name checks ignore case.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ValueRecord
{
	internal object[] GetValues()
	{
		return this.values;
	}

	internal void SetValues(object[] value)
	{
		this.values = value;
	}

	internal string GetName()
	{
		return this.name;
	}

	internal void SetName(string value)
	{
		this.name = value;
	}

	internal static ValueRecord Parse(XmlNode xmlNode)
	{
		ValueRecord result = new ValueRecord();
		ValueRecord.ReadChildren(xmlNode, result);
		ValueRecord.ReadAttributes(xmlNode, result);
		return result;
	}

	private static void ReadChildren(XmlNode xmlNode, ValueRecord outObject)
	{
		List<object> tempAttributes = new List<object>();
		foreach (object obj in xmlNode.ChildNodes)
		{
			XmlNode childNode = (XmlNode)obj;
			// The five tests are separate ifs, so a child is added once for each name it matches
			// and skipped if it matches none; values keep document order.
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844165497), StringComparison.OrdinalIgnoreCase))
			{
				tempAttributes.Add(scm.evdm(childNode));
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457049), StringComparison.OrdinalIgnoreCase))
			{
				tempAttributes.Add(ceq.augy(childNode));
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844767433), StringComparison.OrdinalIgnoreCase))
			{
				tempAttributes.Add(AttributeValue4.FromNode(childNode));
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457035), StringComparison.OrdinalIgnoreCase))
			{
				tempAttributes.Add(fdz.bmbb(childNode));
			}
			if (childNode.LocalName.Equals(StringTable5.Lookup(-844457030), StringComparison.OrdinalIgnoreCase))
			{
				tempAttributes.Add(ElementAttributes.Read(childNode));
			}
		}
		// The array mixes the parsers' result types, so readers must test each element's type; it
		// is empty, not null, when nothing matched.
		outObject.SetValues(tempAttributes.ToArray());
	}

	private static void ReadAttributes(XmlNode xmlNode, ValueRecord outObject)
	{
		foreach (object obj in xmlNode.Attributes)
		{
			XmlAttribute xmlAttribute = (XmlAttribute)obj;
			{
				if (!xmlAttribute.LocalName.Equals(StringTable5.Lookup(-844463349), StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				// A later matching attribute overwrites an earlier one; without any, the name
				// stays null.
				outObject.SetName(xmlAttribute.Value);
			}
		}
	}

	private object[] values;

	private string name;
}
