/*
 * Builds a System.Xml DOM from parse callbacks. InitializeElement stores the element name and its
 * attribute table. BuildDocument makes a new document with this element as root, MergeFrom appends
 * child builders under it, and AppendChars adds text nodes. The document and element must be set,
 * by BuildDocument, AppendElement or NotifyChanged, before MergeFrom or AppendChars run. The
 * static prefix-to-URI map is shared by all instances: it is seeded with one pair and grows as
 * namespace declarations are read.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal abstract class XmlElementBuilder : Node10, IChangeNotifier
{
	private IStringTable attributes;

	protected XmlElement element;

	protected XmlDocument document;

	protected string elementName;

	private static Dictionary<string, string> namespaces;

	static XmlElementBuilder()
	{
		namespaces = new Dictionary<string, string>();
		namespaces.Add(StringDecoder2.GetString(1580467856), StringDecoder2.GetString(1580467876));
	}

	internal override void ProcessStartElement(IViewportInfo viewport, string name, string value)
	{
		// Only a start element with one decoded name is passed to HandleStartElement; all other
		// names are ignored here.
		if (StringDecoder2.GetString(1580666737).Equals(name))
		{
			HandleStartElement(viewport, name, value);
		}
	}

	public override void InitializeElement(string name, IViewportInfo viewport, IStringTable table, ParseContext context)
	{
		SetViewport(viewport);
		elementName = name;
		attributes = table;
	}

	public XmlDocument GetDocument()
	{
		return document;
	}

	public virtual global::System.Drawing.PointF GetLocation(global::System.Drawing.Point point, Uri uri)
	{
		return global::System.Drawing.PointF.Empty;
	}

	public BlockValue GetDefaultContext()
	{
		return null;
	}

	public override string GetElementName()
	{
		return elementName;
	}

	public void AppendElement(XmlDocument targetDocument, XmlElement parent)
	{
		document = targetDocument;
		element = targetDocument.CreateElement(elementName, GetNamespaceUri());
		ApplyAttributes(element, attributes);
		// Clearing the table after it is applied means a later RefreshAttributes on this builder
		// would get a null table.
		attributes = null;
		parent.AppendChild(element);
	}

	private static void ApplyAttributes(XmlElement target, IStringTable table)
	{
		for (int i = 0; i < table.GetCount(); i++)
		{
			string value = table.GetTranslation(i);
			string qualifiedName = table.GetLabel(i);
			// A name without the separator is set as a plain attribute. Otherwise the part before
			// it is the prefix and the part after it is the local name.
			int separator = qualifiedName.IndexOf(StringDecoder2.GetString(1580706436));
			if (separator == -1)
			{
				target.SetAttribute(qualifiedName, value);
				continue;
			}
			string prefix = StringSlicer.Slice(qualifiedName, 0, separator);
			string localName = qualifiedName.Substring(separator + 1);
			// An attribute with the declaration prefix is not copied to the element; it records
			// its value as the URI for the prefix named by the local part, in the map shared by
			// every builder.
			if (prefix.Equals(StringDecoder2.GetString(1580712287)))
			{
				namespaces[localName] = value;
				continue;
			}
			string namespaceUri = null;
			// If the prefix is unknown, namespaceUri stays null and the attribute is set with no
			// namespace.
			namespaces.TryGetValue(prefix, out namespaceUri);
			target.SetAttribute(localName, namespaceUri, value);
		}
	}

	public void RefreshAttributes(XmlDocument targetDocument, XmlElement parent)
	{
		ApplyAttributes(element, attributes);
	}

	public XmlDocument BuildDocument()
	{
		document = null;
		element = null;
		// Any exception is swallowed, and the caller gets whatever document had been assigned by
		// then, possibly one with only some attributes set.
		try
		{
			document = new XmlDocument();
			XmlElement xmlElement = document.CreateElement(elementName, GetNamespaceUri());
			document.AppendChild(xmlElement);
			element = document.DocumentElement;
			RefreshAttributes(document, element);
			// The namespace declaration with this builder's URI is added only if the attribute
			// table did not already supply one.
			if (!element.HasAttribute(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580375926)))
			{
				element.SetAttribute(StringDecoder2.GetString(1580712287), StringDecoder2.GetString(1580375926), GetNamespaceUri());
			}
			element.SetAttribute(StringDecoder2.GetString(1580466284), StringDecoder2.GetString(1580467876));
		}
		catch (Exception)
		{
		}
		return document;
	}

	internal override void MergeFrom(Node10 node)
	{
		// Other node types are ignored; a child builder is created under this builder's current
		// element, in this builder's document.
		if (node is XmlElementBuilder)
		{
			((XmlElementBuilder)node).AppendElement(document, element);
		}
	}

	internal override void AppendChars(char[] buffer, int start, int length, ParseContext context, IViewportInfo viewport)
	{
		base.AppendChars(buffer, start, length, context, viewport);
		string data = new string(buffer, start, length);
		XmlText newChild = document.CreateTextNode(data);
		element.AppendChild(newChild);
	}

	public void NotifyChanged(object state)
	{
		// The state must be an XmlDocument, or the cast throws InvalidCastException; the root
		// element becomes the target for later appends.
		document = (XmlDocument)state;
		element = document.DocumentElement;
	}
}
