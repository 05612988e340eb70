/*
 * Shared state and helpers for reading an XML document: a namespace manager, a culture with an
 * adjusted currency separator, a URI resolver, a base URI, lists of config items, and a
 * diagnostics registry. XPath queries go through a fixed format before being evaluated with the
 * namespace manager. The parse helpers turn node values into bools, numbers and strings, each with
 * its own rule for empty input.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

internal sealed class XmlContext
{
	private CultureInfo culture;

	private XmlNamespaceManager namespaceManager;

	private ScriptContext2 drawingList;

	private Aspose.Foundation.UriResolver.UriResolver resourceLoader;

	/// <summary>
	/// The constructor always replaces this initial value with the URI it is given.
	/// </summary>
	private Uri baseUri = new Uri(StringDecoder2.GetString(1581030989));

	private List<ConfigNode> items = new List<ConfigNode>();

	private List<ConfigNode> pendingItems = new List<ConfigNode>();

	private readonly NamedStackRegistry diagnostics = new NamedStackRegistry();

	public Aspose.Foundation.UriResolver.UriResolver GetResolver()
	{
		return resourceLoader;
	}

	public List<ConfigNode> GetItemList()
	{
		return items;
	}

	public ScriptContext2 GetDocument()
	{
		return drawingList;
	}

	public XmlNamespaceManager GetNamespaces()
	{
		return namespaceManager;
	}

	internal XmlNodeList SelectNodes(string xpath, XmlNode context)
	{
		string format = StringDecoder2.GetString(1579562923);
		// The caller's expression is inserted into a fixed format string, so the expression
		// actually evaluated is not exactly what was passed in.
		string xpath2 = string.Format(format, xpath);
		return context.SelectNodes(xpath2, namespaceManager);
	}

	/// <summary>
	/// Returns the names of direct children whose Name exactly matches one of the given names, in
	/// document order. Repeats are kept, so two matching children give two entries.
	/// </summary>
	internal string[] GetChildNodeNames(XmlNode parentNode, string[] childElementNames)
	{
		List<string> list = new List<string>();
		foreach (XmlNode childNode in parentNode.ChildNodes)
		{
			bool flag = false;
			int index = 0;
			while (index < childElementNames.Length)
			{
				if (childElementNames[index] == childNode.Name)
				{
					flag = true;
					break;
				}
				index++;
			}
			if (flag)
			{
				list.Add(childNode.Name);
			}
		}
		return list.ToArray();
	}

	internal static float ParseLength(string attrVal)
	{
		// Uses 10 as the base for the relative unit.
		return ParseLength(attrVal, 10f);
	}

	/// <summary>
	/// The first suffix that matches, checked in this order, decides the scale: none, 72, 28.35,
	/// 2.835, none, or relativeTo. The number is the text before the first occurrence of that
	/// suffix, parsed with the invariant culture. For the 28.35 suffix, a value of 2 gives 56.7. A
	/// value with no suffix is parsed as it is. Any exception, including null input or a bad
	/// number, gives 0.
	/// </summary>
	internal static float ParseLength(string originalValue, float relativeTo)
	{
		try
		{
			if (originalValue.EndsWith(StringDecoder2.GetString(1580709982)))
			{
				return float.Parse(originalValue.Substring(0, originalValue.IndexOf(StringDecoder2.GetString(1580709982))), NumberStyles.Any, CultureInfo.InvariantCulture);
			}
			if (originalValue.EndsWith(StringDecoder2.GetString(1580723035)))
			{
				return float.Parse(originalValue.Substring(0, originalValue.IndexOf(StringDecoder2.GetString(1580723035))), NumberStyles.Any, CultureInfo.InvariantCulture) * 72f;
			}
			if (originalValue.EndsWith(StringDecoder2.GetString(1580723026)))
			{
				return float.Parse(originalValue.Substring(0, originalValue.IndexOf(StringDecoder2.GetString(1580723026))), NumberStyles.Any, CultureInfo.InvariantCulture) * 28.35f;
			}
			if (originalValue.EndsWith(StringDecoder2.GetString(1580723045)))
			{
				return float.Parse(originalValue.Substring(0, originalValue.IndexOf(StringDecoder2.GetString(1580723045))), NumberStyles.Any, CultureInfo.InvariantCulture) * 2.835f;
			}
			if (originalValue.EndsWith(StringDecoder2.GetString(1580711229)))
			{
				return float.Parse(originalValue.Substring(0, originalValue.IndexOf(StringDecoder2.GetString(1580711229))), NumberStyles.Any, CultureInfo.InvariantCulture);
			}
			if (originalValue.EndsWith(StringDecoder2.GetString(1580722358)))
			{
				return float.Parse(originalValue.Substring(0, originalValue.IndexOf(StringDecoder2.GetString(1580722358))), NumberStyles.Any, CultureInfo.InvariantCulture) * relativeTo;
			}
			return float.Parse(originalValue, NumberStyles.Any, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return 0f;
		}
	}

	/// <summary>
	/// Null or empty values throw ArgumentException. Any nonzero integer, such as "2", counts as
	/// true, and text that is not an integer throws from int.Parse.
	/// </summary>
	internal bool ParseBool(XmlNode inlineNode)
	{
		if (string.IsNullOrEmpty(inlineNode.Value))
		{
			throw new ArgumentException();
		}
		return int.Parse(inlineNode.Value) != 0;
	}

	/// <summary>
	/// Null gives null but empty throws, so the two cases differ. Parsing uses the adjusted culture
	/// built in the constructor.
	/// </summary>
	internal decimal? ParseDecimal(XmlNode inlineNode)
	{
		if (inlineNode.Value == null)
		{
			return null;
		}
		if (string.IsNullOrEmpty(inlineNode.Value))
		{
			throw new ArgumentException();
		}
		return decimal.Parse(inlineNode.Value, NumberStyles.Any, culture);
	}

	/// <summary>
	/// Null or empty gives null. Any other text goes through ParseLength, so unparseable text gives
	/// 0, not null.
	/// </summary>
	internal float? ParseFloat(XmlNode inlineNode)
	{
		if (string.IsNullOrEmpty(inlineNode.Value))
		{
			return null;
		}
		return ParseLength(inlineNode.Value);
	}

	/// <summary>
	/// Reads InnerText rather than Value. Empty or unparseable text gives null instead of an
	/// exception, and int.Parse uses the current culture.
	/// </summary>
	internal int? ParseInt(XmlNode inlineNode)
	{
		int? result;
		try
		{
			if (inlineNode.InnerText == null || inlineNode.InnerText.Length == 0)
			{
				throw new ArgumentException();
			}
			result = int.Parse(inlineNode.InnerText);
		}
		catch (Exception)
		{
			result = null;
		}
		return result;
	}

	internal string GetValue(XmlNode inlineNode)
	{
		return inlineNode.Value;
	}

	/// <summary>
	/// Empty inner text is reported as null.
	/// </summary>
	internal string GetText(XmlNode inlineNode)
	{
		if (inlineNode.InnerText.Length == 0)
		{
			return null;
		}
		return inlineNode.InnerText;
	}

	internal string GetInnerXml(XmlNode inlineNode)
	{
		return inlineNode.InnerXml;
	}

	public NamedStackRegistry GetDiagnostics()
	{
		return diagnostics;
	}

	internal List<ConfigNode> GetPendingItems()
	{
		return pendingItems;
	}

	public Uri GetBaseUri()
	{
		return baseUri;
	}

	internal XmlContext(XmlNamespaceManager nsManager, ScriptContext2 drawingList, Aspose.Foundation.UriResolver.UriResolver resourceLoader, Uri documentBaseUri)
	{
		// The current culture is cloned so that changing its currency decimal separator affects
		// only this context's decimal parsing and leaves the shared culture untouched.
		culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
		culture.NumberFormat.CurrencyDecimalSeparator = StringDecoder2.GetString(1580704052);
		namespaceManager = nsManager;
		this.drawingList = drawingList;
		this.resourceLoader = resourceLoader;
		baseUri = documentBaseUri;
	}
}
