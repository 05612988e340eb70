/*
 * Walks a System.Xml node tree depth first and replays it as calls on an IWriter: a call before
 * and after a document's children, element start and end calls with an attribute list, character
 * data, processing instructions, and paired calls when a prefix binding opens and closes.
 * Namespace scope is tracked with one stack of URIs per prefix, so a binding is reported only when
 * it changes the URI on top of that stack, and each element closes exactly the bindings it opened
 * once its end call is made. When the writer also implements IXmlRawSink, CDATA bounds and
 * comments are reported too; otherwise CDATA text arrives as plain characters and comments are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Xml;
internal sealed class XmlTreeWalker
{
	private IWriter writer;

	private IXmlRawSink rawSink;

	/// <summary>
	/// The top of each stack is the URI currently reported for that prefix; an empty stack means
	/// the prefix is out of scope.
	/// </summary>
	private Dictionary<string, Stack<string>> prefixStacks = new Dictionary<string, Stack<string>>();

	private static string emptyPrefix = string.Empty;

	private static string xmlnsPrefix = StringTable5.Lookup(-844732482);

	/// <summary>
	/// rawSink stays null unless the writer also implements IXmlRawSink, and that null decides how
	/// CDATA and comments are handled.
	/// </summary>
	public XmlTreeWalker(IWriter writer)
	{
		this.writer = writer;
		if (writer is IXmlRawSink)
		{
			rawSink = (IXmlRawSink)writer;
		}
	}

	/// <summary>
	/// Walks the document's children directly instead of visiting the document node, because Visit
	/// always emits the calls around a document and this way omitDocumentEvents can suppress them.
	/// </summary>
	public void WriteDocument(XmlDocument document, bool omitDocumentEvents)
	{
		if (!omitDocumentEvents)
		{
			writer.__n3531feaa21bc42d190eeb9d9();
		}
		XmlNode firstChild;
		for (firstChild = document.FirstChild; firstChild != null; firstChild = firstChild.NextSibling)
		{
			Visit(firstChild);
		}
		if (!omitDocumentEvents)
		{
			writer.__nae0152a860b7ba66b8319960();
		}
	}

	public void WriteNode(XmlNode node)
	{
		Visit(node);
	}

	/// <summary>
	/// Returns true and reports the binding when the prefix is new, its stack is empty, or its top
	/// URI differs; returns false with no writer call when the top already equals uri. For example,
	/// with "a" bound to u1 by a parent, a child redeclaring "a" as u1 gets false, while u2 gives
	/// true and the stack u1, u2.
	/// </summary>
	private bool PushPrefix(string prefix, string uri)
	{
		bool result = true;
		Stack<string> stack = prefixStacks.ContainsKey(prefix) ? prefixStacks[prefix] : null;
		if (stack != null)
		{
			if (stack.Count == 0)
			{
				writer.__n1d1d9944642fc3253ed5714a(prefix, uri);
				stack.Push(uri);
			}
			else
			{
				string text = stack.Peek();
				if (!text.Equals(uri))
				{
					writer.__n1d1d9944642fc3253ed5714a(prefix, uri);
					stack.Push(uri);
				}
				else
				{
					result = false;
				}
			}
		}
		else
		{
			writer.__n1d1d9944642fc3253ed5714a(prefix, uri);
			stack = new Stack<string>();
			prefixStacks.Add(prefix, stack);
			stack.Push(uri);
		}
		return result;
	}

	/// <summary>
	/// Reports the close and removes the top, so the outer URI for the prefix, such as u1 above, is
	/// in scope again.
	/// </summary>
	private void PopPrefix(string prefix)
	{
		Stack<string> stack = prefixStacks[prefix];
		if (stack != null)
		{
			writer.__n33cc8613f39d3778ebec5d99(prefix);
			stack.Pop();
		}
	}

	/// <summary>
	/// When LocalName is null or empty, takes the text after the last colon in Name, so "x:item"
	/// gives "item"; a name with no colon, or only a leading one, comes back whole.
	/// </summary>
	private static string GetLocalName(XmlNode node)
	{
		string localName = node.LocalName;
		if (string.IsNullOrEmpty(localName))
		{
			string name = node.Name;
			int num = name.LastIndexOf(':');
			if (num <= 0)
			{
				return name;
			}
			return name.Substring(num + 1);
		}
		return localName;
	}

	private void Visit(XmlNode node)
	{
		if (node == null)
		{
			return;
		}
		if (node is XmlCDataSection)
		{
			string value = node.Value;
			// With a raw sink the text is bracketed by its two calls; without one, CDATA text
			// looks the same as ordinary text to the writer.
			if (rawSink != null)
			{
				rawSink.__nb45c43c043d4b77ee873d73d();
				writer.__n21840909414e17a1f5455bfa(value.ToCharArray(), 0, value.Length);
				rawSink.__n2331f057649dbb6279f93980();
			}
			else
			{
				writer.__n21840909414e17a1f5455bfa(value.ToCharArray(), 0, value.Length);
			}
			return;
		}
		if (node is XmlComment)
		{
			if (rawSink != null)
			{
				string value2 = node.Value;
				rawSink.__n9ebe11a31b07c77ebe912caa(value2.ToCharArray(), 0, value2.Length);
			}
			return;
		}
		if (node is XmlDocument)
		{
			writer.__n3531feaa21bc42d190eeb9d9();
			for (XmlNode firstChild = node.FirstChild; firstChild != null; firstChild = firstChild.NextSibling)
			{
				Visit(firstChild);
			}
			writer.__nae0152a860b7ba66b8319960();
			return;
		}
		string prefix;
		string localName;
		string text;
		if (node is XmlElement)
		{
			// list records each prefix this element pushed, in order, so exactly those are popped
			// after its end call; a prefix pushed twice here is popped twice.
			List<string> list = new List<string>();
			ItemList2 itemList = new ItemList2();
			XmlAttributeCollection attributes = node.Attributes;
			int count = attributes.Count;
			// First pass handles only namespace declarations: the prefix is the text after the
			// last colon, or emptyPrefix for the default declaration, and declarations never enter
			// itemList.
			for (int i = 0; i < count; i++)
			{
				XmlAttribute xmlAttribute = attributes[i];
				string name = xmlAttribute.Name;
				if (!name.StartsWith(xmlnsPrefix))
				{
					continue;
				}
				string value3 = xmlAttribute.Value;
				int num = name.LastIndexOf(':');
				prefix = ((num > 0) ? name.Substring(num + 1) : emptyPrefix);
				if (PushPrefix(prefix, value3))
				{
					list.Add(prefix);
				}
			}
			// Second pass handles ordinary attributes: a namespaced attribute also pushes its own
			// prefix, the text before its last colon, so the writer sees the binding even without
			// a matching declaration.
			for (int j = 0; j < count; j++)
			{
				XmlAttribute xmlAttribute2 = attributes[j];
				string name2 = xmlAttribute2.Name;
				if (name2.StartsWith(xmlnsPrefix))
				{
					continue;
				}
				string namespaceURI = xmlAttribute2.NamespaceURI;
				if (!string.IsNullOrEmpty(namespaceURI))
				{
					int num2 = name2.LastIndexOf(':');
					prefix = ((num2 > 0) ? StringHelper.bima(name2, 0, num2) : emptyPrefix);
					if (PushPrefix(prefix, namespaceURI))
					{
						list.Add(prefix);
					}
				}
				itemList.AddItem(xmlAttribute2.NamespaceURI, GetLocalName(xmlAttribute2), name2, StringTable5.Lookup(-843597542), xmlAttribute2.Value);
			}
			string name3 = node.Name;
			string namespaceURI2 = node.NamespaceURI;
			localName = GetLocalName(node);
			// An element in no namespace only unbinds a default namespace that is in scope.
			if (!string.IsNullOrEmpty(namespaceURI2) || (prefixStacks.TryGetValue(emptyPrefix, out Stack<string> defaultStack) && defaultStack.Count > 0))
			{
				// A namespaced element pushes its own prefix, which emits nothing when a
				// declaration already put that URI on top.
				int num3 = name3.LastIndexOf(':');
				prefix = ((num3 > 0) ? StringHelper.bima(name3, 0, num3) : emptyPrefix);
				if (PushPrefix(prefix, namespaceURI2))
				{
					list.Add(prefix);
				}
			}
			// The start call comes after every push, so all of this element's bindings are
			// reported before it.
			writer.__nc299efa043e88b8c678bece0(namespaceURI2, localName, name3, itemList);
			XmlNode firstChild2 = node.FirstChild;
			while (firstChild2 != null)
			{
				Visit(firstChild2);
				firstChild2 = firstChild2.NextSibling;
			}
			// Pops run only after the end call, keeping the bindings in scope for every
			// descendant.
			writer.__n14f9b482312bdae6ac742703(namespaceURI2, localName, name3);
			int pushedCount = list.Count;
			for (int k = 0; k < pushedCount; k++)
			{
				PopPrefix(list[k]);
			}
			return;
		}
		if (node is XmlProcessingInstruction)
		{
			writer.__nd5836c15105637b8fe4622ab(node.Name, node.Value);
		}
		else
		{
			// Node types not handled above are skipped, including XmlWhitespace and
			// XmlSignificantWhitespace, which do not derive from XmlText.
			if (!(node is XmlText))
			{
				return;
			}
			text = node.Value;
			writer.__n21840909414e17a1f5455bfa(text.ToCharArray(), 0, text.Length);
		}
	}
}
