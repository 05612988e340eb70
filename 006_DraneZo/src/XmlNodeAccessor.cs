/*
 * Loads an XML string into a document and answers name lookups against a current element that the
 * base class can move. ProcessName must run first: it parses the text and points both the root and
 * the current element at the document element. Each lookup has two modes chosen by
 * GetScope().djti(): when true, the names become an expression passed to SelectNodes; otherwise
 * child elements are matched by name, ignoring case. Single-value lookups return the first match's
 * InnerText or an empty string, while list lookups gather every match into a FilteredList built
 * with Host.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class XmlNodeAccessor : TemplateExpander
{
	private XmlDocument document;

	private XmlElement rootElement;

	private XmlElement currentElement;

	private XmlElement GetRootElement()
	{
		return rootElement;
	}

	private void SetRootElement(XmlElement rootElement)
	{
		this.rootElement = rootElement;
	}

	private XmlElement GetCurrentElement()
	{
		return currentElement;
	}

	private void SetCurrentElement(XmlElement currentElement)
	{
		this.currentElement = currentElement;
	}

	public override void ProcessName(string xml)
	{
		document = new XmlDocument();
		// With XmlResolver set to null, LoadXml does not fetch external DTDs or entities while
		// parsing.
		document.XmlResolver = null;
		document.LoadXml(xml);
		SetRootElement(document.DocumentElement);
		SetCurrentElement(GetRootElement());
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetCurrentValue()
	{
		return GetCurrentElement();
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override void SetCurrentValue(object value)
	{
		// Any value that is not an XmlElement becomes null through the as cast, so later lookups
		// would have no current element.
		SetCurrentElement(value as XmlElement);
	}

	protected override string ResolveValue(string name)
	{
		if (GetScope().djti())
		{
			// The name is prefixed with a string from StringDecoder2 to form the SelectNodes
			// expression; only the first matching node's text is returned.
			string text = StringDecoder2.GetString(1580450821) + name;
			XmlNodeList xmlNodeList = GetCurrentElement().SelectNodes(text);
			if (xmlNodeList.Count > 0)
			{
				return xmlNodeList[0].InnerText;
			}
			return string.Empty;
		}
		List<XmlElement> list = new List<XmlElement>();
		// Only direct children are checked, and both names are lowered first, so a child named
		// "Item" matches the name "ITEM". Text and comment nodes fail the as cast and are skipped.
		foreach (XmlNode childNode in GetCurrentElement().ChildNodes)
		{
			XmlElement xmlElement = childNode as XmlElement;
			if (xmlElement != null && xmlElement.Name.ToLower() == name.ToLower())
			{
				list.Add(xmlElement);
			}
		}
		if (list.Count > 0)
		{
			return list[0].InnerText;
		}
		return string.Empty;
	}

	protected override string ResolveValues(string[] names)
	{
		GetCurrentElement();
		if (GetScope().djti())
		{
			string text = string.Empty;
			for (int i = 0; i < names.Length; i++)
			{
				string text2 = names[i];
				// The separator goes between names, never before the first, so three names produce
				// two separators.
				text += ((i == 0) ? string.Empty : StringDecoder2.GetString(1580711127));
				text += text2;
			}
			XmlNodeList xmlNodeList = GetCurrentElement().SelectNodes(text);
			if (xmlNodeList.Count > 0)
			{
				return xmlNodeList[0].InnerText;
			}
			return string.Empty;
		}
		List<XmlElement> list = new List<XmlElement>();
		XmlElement xmlElement = GetCurrentElement();
		// num is the last step's index, the only step whose match is collected rather than
		// descended into.
		int num = names.Length - 1;
		// Each step descends into the first matching child only; if a step finds nothing, the
		// walk stops and yields an empty string.
		for (int j = 0; j < names.Length; j++)
		{
			bool found = false;
			foreach (XmlNode childNode in xmlElement.ChildNodes)
			{
				XmlElement xmlElement2 = childNode as XmlElement;
				if (xmlElement2 != null && xmlElement2.Name.ToLower() == names[j].ToLower())
				{
					found = true;
					if (j == num)
					{
						list.Add(xmlElement2);
						break;
					}
					xmlElement = xmlElement2;
					break;
				}
			}
			if (!found)
			{
				return string.Empty;
			}
		}
		if (list.Count > 0)
		{
			return list[0].InnerText;
		}
		return string.Empty;
	}

	protected override IList<object> __n26abac883ec4d059409da3bd(object nativeValue, string name)
	{
		IList<object> list = new TemplateExpander.FilteredList<object>(Host);
		if (GetScope().djti())
		{
			string text = StringDecoder2.GetString(1580450821) + name;
			foreach (object item in GetCurrentElement().SelectNodes(text))
			{
				list.Add(item);
			}
			return list;
		}
		foreach (XmlNode childNode in GetCurrentElement().ChildNodes)
		{
			XmlElement xmlElement = childNode as XmlElement;
			if (xmlElement != null && xmlElement.Name.ToLower() == name.ToLower())
			{
				list.Add(xmlElement);
			}
		}
		return list;
	}

	protected override IList<object> __n26abac883ec4d059409da3bd(object value, string[] names)
	{
		// The non-expression walk starts from this argument rather than from the current element.
		XmlElement xmlElement = value as XmlElement;
		IList<object> list = new TemplateExpander.FilteredList<object>(Host);
		if (GetScope().djti())
		{
			string text = string.Empty;
			for (int i = 0; i < names.Length; i++)
			{
				string arg = names[i];
				text = text + ((i == 0) ? string.Empty : StringDecoder2.GetString(1580711127)) + arg;
			}
			foreach (object item in GetCurrentElement().SelectNodes(text))
			{
				list.Add(item);
			}
			return list;
		}
		int num = names.Length - 1;
		List<XmlElement> list2 = new List<XmlElement>();
		// list2 holds every element matched at the previous step, starting with value alone, so
		// all branches are followed. For example, names {"a","b"} from an element with two "a"
		// children, each holding one "b", return both "b" elements.
		list2.Add(xmlElement);
		for (int j = 0; j < names.Length; j++)
		{
			string text2 = names[j].ToLower();
			List<XmlElement> list3 = new List<XmlElement>();
			foreach (XmlElement current in list2)
			{
				foreach (XmlNode childNode in current.ChildNodes)
				{
					XmlElement xmlElement2 = childNode as XmlElement;
					if (xmlElement2 != null && xmlElement2.Name.ToLower() == text2)
					{
						if (j == num)
						{
							list.Add(xmlElement2);
						}
						else
						{
							list3.Add(xmlElement2);
						}
					}
				}
			}
			// Before the last step, the next step's matches replace the frontier; if that set is
			// empty, later steps add nothing and the result stays empty.
			if (j < num)
			{
				list2.Clear();
				list2 = list3;
			}
		}
		return list;
	}
}
