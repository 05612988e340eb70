/*
 * Reads a name and a value from an XML node's attributes: Read creates an empty instance and
 * ReadAttributes walks every attribute, storing the value of each one whose local name matches one
 * of two looked-up strings, ignoring case.
 */
using System;
using System.Collections;
using System.Xml;

internal sealed class ElementAttributes
{
	private string attributeName;
	private string attributeValue;

	internal string GetName()
	{
		return (attributeName);
	}

	internal void SetName(string value)
	{
		attributeName = value;
	}

	internal string GetValue()
	{
		return (attributeValue);
	}

	internal void SetValue(string value)
	{
		attributeValue = value;
	}

	internal static ElementAttributes Read(XmlNode node)
	{
		ElementAttributes result = new ElementAttributes();
		ReadAttributes(node, result);
		return (result);
	}

	private static void ReadAttributes(XmlNode node, ElementAttributes result)
	{
		XmlAttribute attribute;
		IEnumerator everything = node.Attributes.GetEnumerator();
		try
		{
			// A repeated matching attribute overwrites the earlier value; attributes matching
			// neither string are skipped, and a field with no match stays null.
			while (everything.MoveNext())
			{
				attribute = (XmlAttribute) everything.Current;
				if (attribute.LocalName.Equals(StringTable5.Lookup(-844454797), StringComparison.OrdinalIgnoreCase))
				{
					result.SetName(attribute.Value);
				}
				else if (attribute.LocalName.Equals(StringTable5.Lookup(-844454906), StringComparison.OrdinalIgnoreCase))
				{
					result.SetValue(attribute.Value);
				}
			}
		}
		finally
		{
			IDisposable keys = everything as IDisposable;
			if (keys != null)
			{
				keys.Dispose();
			}
		}
	}
}
