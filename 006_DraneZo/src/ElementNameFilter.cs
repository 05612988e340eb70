/*
 * Accepts a node when its name is in a configured set: plain names are compared with NodeName, and
 * namespace/local-name pairs with an element's NamespaceURI and LocalName. A configured name equal
 * to validName (in pair mode, both parts) makes every node match.
 */
using System.Collections.Generic;

internal sealed class ElementNameFilter : Filter2
{
	private readonly IList<string> names;

	private readonly IList<KeyValuePair<string, string>> qualifiedNames;

	private readonly bool matchAll;

	private readonly bool matchAllQualified;

	public ElementNameFilter(IEnumerable<string> names, string validName)
	{
		this.names = new List<string>(names);
		qualifiedNames = null;
		matchAll = this.names.Contains(validName);
	}

	public ElementNameFilter(IEnumerable<KeyValuePair<string, string>> qualifiedNames, string validName)
	{
		names = null;
		this.qualifiedNames = new List<KeyValuePair<string, string>>(qualifiedNames);
		matchAllQualified = this.qualifiedNames.Contains(new KeyValuePair<string, string>(validName, validName));
	}

	/// <summary>
	/// The chained constructor sees an empty list and sets matchAll to false, so matchAll is
	/// recomputed here.
	/// </summary>
	public ElementNameFilter(string name, string validName)
		: this(new List<string>(), validName)
	{
		names.Add(name);
		matchAll = name == validName;
	}

	public ElementNameFilter(string namespaceUri, string name, string validName)
		: this(new List<KeyValuePair<string, string>>(), validName)
	{
		qualifiedNames.Add(new KeyValuePair<string, string>(namespaceUri, name));
		matchAllQualified = namespaceUri == validName && name == validName;
	}

	/// <summary>
	/// Returns 1 on a match and 3 otherwise. In pair mode the node must be an Element6, or the cast
	/// throws.
	/// </summary>
	public override short Accept(Node3 node)
	{
		if (names != null)
		{
			if (matchAll || names.Contains(node.NodeName))
			{
				return 1;
			}
		}
		else
		{
			Element6 element = (Element6)node;
			KeyValuePair<string, string> item = new KeyValuePair<string, string>(element.NamespaceURI, element.LocalName);
			if (matchAllQualified || qualifiedNames.Contains(item))
			{
				return 1;
			}
		}
		return 3;
	}
}
