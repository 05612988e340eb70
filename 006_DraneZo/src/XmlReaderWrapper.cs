/*
 * Wraps an XmlTextReader for forward-only, element-by-element parsing with typed attribute and
 * text reads. Both constructors leave the reader on the first content node. AdvanceTo steps to the
 * next element, or to a selected text or whitespace node, and returns false at the named parent's
 * end tag, so callers loop on it to walk children. The attribute getters scan the current node's
 * attributes and then return to the element, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal class XmlReaderWrapper
{
	private readonly XmlTextReader reader;

	/// <summary>
	/// The stream is rewound to position 0, so it must be seekable, and parsing always starts from
	/// its beginning.
	/// </summary>
	public XmlReaderWrapper(System.IO.Stream inStrm)
	{
		inStrm.Position = 0L;
		reader = XmlHelper.CreateXmlReader(inStrm);
		reader.MoveToContent();
	}

	public XmlReaderWrapper(string xml, Dictionary<string, string> nsmap)
	{
		reader = XmlHelper.CreateXmlReaderWithNamespaces(xml, nsmap);
		reader.MoveToContent();
	}

	/// <summary>
	/// No node-type flags are passed, so only elements stop the walk.
	/// </summary>
	public bool AdvanceToEnd(string lName)
	{
		return AdvanceTo(lName, default(pgl));
	}

	/// <summary>
	/// An empty element named lName has no children or end tag, so this returns false at once.
	/// Example: for &lt;a&gt;&lt;b/&gt;&lt;/a&gt;, calling with "a" from &lt;a&gt; returns true at
	/// &lt;b&gt;. Calling again from &lt;b&gt; reads &lt;/a&gt; and returns false.
	/// </summary>
	public bool AdvanceTo(string lName, pgl nodeTypes)
	{
		reader.MoveToElement();
		if (IsEmptyElement() && GetLocalName() == lName)
		{
			return false;
		}
		while (reader.Read())
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.Element:
					return true;
				case XmlNodeType.Text:
					if ((nodeTypes & pgl.Text) != 0)
					{
						return true;
					}
					break;
				case XmlNodeType.SignificantWhitespace:
					if ((nodeTypes & pgl.SignificantWhitespace) != 0)
					{
						return true;
					}
					break;
				case XmlNodeType.Whitespace:
					if ((nodeTypes & pgl.Whitespace) != 0)
					{
						return true;
					}
					break;
				case XmlNodeType.EndElement:
					if (IsAtEndOf(lName))
					{
						return false;
					}
					break;
			}
		}
		return false;
	}

	/// <summary>
	/// Each child element is passed over with Skip, so a nested element with the same local name
	/// cannot end the loop early. An empty element is left where it is.
	/// </summary>
	public void SkipCurrentElement()
	{
		reader.MoveToElement();
		if (IsEmptyElement())
		{
			return;
		}
		string name = GetLocalName();
		while (!IsAtEndOf(name))
		{
			reader.Read();
			while (reader.NodeType == XmlNodeType.Element)
			{
				reader.Skip();
			}
		}
	}

	public bool IsAtEndOf(string lName)
	{
		if (reader.NodeType == XmlNodeType.EndElement)
		{
			return GetLocalName() == lName;
		}
		return false;
	}

	/// <summary>
	/// The first attribute whose local name matches wins, and any prefix is ignored. The reader is
	/// always moved back to the element afterwards.
	/// </summary>
	public string GetAttributeOrDefault(string name, string pDef)
	{
		string result = pDef;
		while (reader.MoveToNextAttribute())
		{
			if (GetLocalName() == name)
			{
				result = reader.Value;
				break;
			}
		}
		reader.MoveToElement();
		return result;
	}

	public int GetIntAttribute(string aName, int rDef)
	{
		string text = GetAttributeOrDefault(aName, null);
		if (text == null)
		{
			return rDef;
		}
		// rDef applies only when the attribute is absent. Present text, even empty, goes to the
		// parser.
		return Conversions.ParseIntLenient(text);
	}

	public double GetDoubleAttribute(string aName, double rDef)
	{
		string text = GetAttributeOrDefault(aName, null);
		if (text == null)
		{
			return rDef;
		}
		return Conversions.ParseDoubleOrZero(text);
	}

	public bool GetBoolAttribute(string aName, bool rDef)
	{
		string text = GetAttributeOrDefault(aName, null);
		if (text == null)
		{
			return rDef;
		}
		return IsTrueText(text);
	}

	/// <summary>
	/// Only exactly "true", "1" or "T" count as true, case-sensitively, so "True" is false.
	/// </summary>
	private static bool IsTrueText(string value)
	{
		if (!(value == "true") && !(value == "1"))
		{
			return value == "T";
		}
		return true;
	}

	public Guid GetGuidAttribute(string aName, Guid rDef)
	{
		string text = GetAttributeOrDefault(aName, null);
		if (text == null)
		{
			return rDef;
		}
		// Malformed text throws FormatException from the Guid constructor instead of falling back
		// to rDef.
		return new Guid(text);
	}

	public bool MoveToOwnerElement()
	{
		return reader.MoveToElement();
	}

	/// <summary>
	/// This stops only at attributes with a nonempty Prefix, so unprefixed attributes are passed
	/// over.
	/// </summary>
	public bool MoveToNextNonNamespaceAttribute()
	{
		while (reader.MoveToNextAttribute())
		{
			if (reader.Prefix != "")
			{
				return true;
			}
		}
		return false;
	}

	public string ReadText()
	{
		return reader.ReadString();
	}

	public int ReadInt()
	{
		return Conversions.ParseIntLenient(ReadText());
	}

	public bool ReadBool()
	{
		return Conversions.ParseBool(ReadText());
	}

	/// <summary>
	/// ReadOuterXml moves past the element. The loop then skips any following whitespace and text,
	/// leaving the reader on the next markup node or at the end.
	/// </summary>
	public string ReadOuterXmlSkippingSpace()
	{
		string outerXml = reader.ReadOuterXml();
		while (reader.NodeType == XmlNodeType.Whitespace || reader.NodeType == XmlNodeType.Text)
		{
			reader.Read();
		}
		return outerXml;
	}

	public string GetPrefix()
	{
		return reader.Prefix;
	}

	public string GetLocalName()
	{
		return reader.LocalName;
	}

	private bool IsEmptyElement()
	{
		return reader.IsEmptyElement;
	}

	public string GetValue()
	{
		return reader.Value;
	}

	public int GetValueAsInt()
	{
		return Conversions.ParseIntLenient(GetValue());
	}

	public double GetValueAsDouble()
	{
		return Conversions.ParseDoubleOrZero(GetValue());
	}

	internal virtual bool GetValueAsBool()
	{
		return IsTrueText(GetValue());
	}

	public int GetValueAsUnsignedInt()
	{
		// The parsed long is masked to its low 32 bits before the int cast. For example,
		// "4294967295" gives -1 and "4294967296" gives 0.
		return (int)(Conversions.ParseLong(reader.Value) & uint.MaxValue);
	}

	public string GetNamespaceUri()
	{
		return reader.NamespaceURI;
	}
}
