/*
 * Base for XML-backed entry collections that hold a primary Address2 plus an ordered list of extra
 * Address2 entries, and move them between XML and memory. ReadNode parses either a wrapper child
 * or a default attribute into entries and returns the node that holds the real content.
 * AppendToElement does the reverse and returns the element the caller should write content into.
 * CreateFromXml and CreateFromValue pick a concrete subclass by NodeKind4, and subclasses supply
 * node access through the abstract members.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml;

namespace DraneZo;

internal abstract class NodeFactory4 : IEntryCollection, IXmlNodeHolder
{
	/// <summary>
	/// When no resolver is passed and allowNoResolver is true, this is the object itself cast to
	/// the resolver interface.
	/// </summary>
	protected readonly IXmlNamespaceResolver2 Context;

	/// <summary>
	/// Primary entry. It starts as Address2.GetEmpty() and is replaced by the entry-taking
	/// constructor or by SetValue.
	/// </summary>
	private Address2 entry;

	private readonly List<Address2> entries = new List<Address2>();

	/// <summary>
	/// Held by AddEntry and RemoveEntry; GetSyncRoot exposes it to subclasses.
	/// </summary>
	private readonly object syncRoot = new object();

	/// <summary>
	/// A single document shared by every instance and subclass, used only to create new elements
	/// and attributes.
	/// </summary>
	private static readonly SecureXmlDocument document = new SecureXmlDocument();

	public abstract XmlNode GetXmlNode();

	public abstract void SetXmlNode(XmlNode node);

	public abstract bool MatchesNode(XmlNode node);

	public abstract NodeKind4 GetKind();

	protected NodeFactory4(Address2 entry, IXmlNamespaceResolver2 resolver, bool allowNoResolver = false)
		: this(resolver, allowNoResolver)
	{
		// The entry's code is registered with its label only when the code is not yet mapped, so
		// an existing mapping is kept.
		if (Context.LookupNamespace(entry.GetCode()) == null)
		{
			Context.AddNamespace3(entry.GetCode(), entry.GetLabel());
		}
		this.entry = entry;
	}

	protected NodeFactory4(IXmlNamespaceResolver2 resolver, bool allowNoResolver = false)
	{
		if (resolver == null && !allowNoResolver)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581220607));
		}
		entry = Address2.GetEmpty();
		Context = ((resolver == null) ? (this as IXmlNamespaceResolver2) : resolver);
	}

	public override string ToString()
	{
		return string.Concat(GetEntry().Describe(), StringDecoder2.GetString(1580706615), GetEntry().GetOwnerInfo());
	}

	protected object GetSyncRoot()
	{
		return syncRoot;
	}

	public IXmlNamespaceResolver2 GetSource()
	{
		return Context;
	}

	public virtual Address2 GetEntry()
	{
		return entry;
	}

	protected virtual void SetValue(Address2 value)
	{
		entry = value;
	}

	public Address2[] GetEntries()
	{
		return entries.ToArray();
	}

	public bool IsReady()
	{
		return entries.Count > 0;
	}

	/// <summary>
	/// Rules are checked in order. The subclass must accept the value, and the value must not be
	/// empty or already present. The default entry may only be added first, and once the list holds
	/// just the default entry, nothing more can be added. For example, adding default to an empty
	/// list succeeds, and adding any value afterwards then throws.
	/// </summary>
	public void AddEntry(Address2 value)
	{
		Monitor.Enter(syncRoot);
		try
		{
			if (!IsAccepted(value))
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1581220592));
			}
			if (value.IsEmpty())
			{
				throw new ArgumentException(StringDecoder2.GetString(1581220533));
			}
			if (entries.IndexOf(value) >= 0)
			{
				throw new ArgumentException(StringDecoder2.GetString(1581223260));
			}
			if (value == Address2.GetDefault() && entries.Count > 0)
			{
				throw new ArgumentException(StringDecoder2.GetString(1581223293));
			}
			if (entries.Count == 1 && entries[0] == Address2.GetDefault())
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1581223197));
			}
			if (entries.Contains(value))
			{
				throw new ArgumentException(StringDecoder2.GetString(1581223398));
			}
			entries.Add(value);
		}
		finally
		{
			Monitor.Exit(syncRoot);
		}
	}

	public void RemoveEntry(string name)
	{
		Monitor.Enter(syncRoot);
		try
		{
			// Loops over a snapshot so that removing from entries does not disturb the loop; only
			// the first entry whose Describe text equals the name is removed.
			Address2[] array = GetEntries();
			for (int i = 0; i < array.Length; i++)
			{
				Address2 item = array[i];
				if (item.Describe() == name)
				{
					entries.Remove(item);
					break;
				}
			}
		}
		finally
		{
			Monitor.Exit(syncRoot);
		}
	}

	/// <summary>
	/// A node is recognized when it has a child named by GetOuterXml that itself has a child named
	/// by GetBaseUri. It is also recognized when a specific attribute holds the expected value and
	/// the node itself has the GetBaseUri child.
	/// </summary>
	protected bool IsRecognized(XmlNode node)
	{
		if (node != null && node.HasChildNodes)
		{
			XmlNode xmlNode = FindChild(node, GetSource().GetOuterXml());
			if (xmlNode != null && FindChild(xmlNode, GetSource().GetBaseUri()) != null)
			{
				return true;
			}
		}
		if (node != null && node.Attributes != null && node.Attributes[GetSource().__n21ad404e5274affe21db4944()] != null && node.Attributes[GetSource().__n21ad404e5274affe21db4944()].Value == StringDecoder2.GetString(1581223298) && FindChild(node, GetSource().GetBaseUri()) != null)
		{
			return true;
		}
		return false;
	}

	protected static XmlDocument GetDocument()
	{
		return document;
	}

	protected virtual XmlNode ReadNode(XmlNode node)
	{
		XmlNode xmlNode = node;
		if (IsRecognized(node))
		{
			XmlNode xmlNode2 = FindChild(node, GetSource().GetOuterXml());
			// Attributes on the wrapper become entries, except those with one excluded prefix.
			foreach (XmlAttribute attribute in xmlNode2.Attributes)
			{
				if (attribute.Prefix != StringDecoder2.GetString(1580712287))
				{
					AddEntry(new Address2(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI, (DynamicValue)attribute.Value));
				}
			}
			foreach (XmlNode childNode in xmlNode2.ChildNodes)
			{
				// The GetBaseUri element becomes the content node to return. Every other child is
				// converted into a collection, and only its primary entry is kept.
				if (childNode.NodeType == XmlNodeType.Element && childNode.Name == GetSource().GetBaseUri())
				{
					xmlNode = childNode;
					continue;
				}
				IEntryCollection child = CreateFromXml(childNode, GetSource());
				if (child != null)
				{
					AddEntry(child.GetEntry());
				}
			}
			// A recognized wrapper with no content element is rejected.
			if ((object)xmlNode == node)
			{
				throw new ArgumentException(StringDecoder2.GetString(1581223315));
			}
		}
		else
		{
			// An unrecognized node can still carry a single default entry as a plain attribute.
			XmlAttribute xmlAttribute = node.Attributes[Address2.GetDefault().Describe()];
			if (xmlAttribute != null)
			{
				AddEntry(new Address2(Address2.GetDefault(), new DynamicValue(xmlAttribute.Value)));
			}
		}
		return xmlNode;
	}

	protected virtual bool IsAccepted(Address2 value)
	{
		return true;
	}

	/// <summary>
	/// Ints and doubles use the invariant culture, so the output does not vary with the machine's
	/// locale. Dates use a fixed format string, and a null value throws.
	/// </summary>
	protected static string FormatValue(DynamicValue value)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1581223345));
		}
		if (value.HasString())
		{
			return value.ToString();
		}
		if (value.HasInt())
		{
			return value.GetInt().ToString(CultureInfo.InvariantCulture);
		}
		if (value.HasDouble())
		{
			return value.GetDouble().ToString(CultureInfo.InvariantCulture);
		}
		if (value.HasDate())
		{
			return value.GetDate().ToString(StringDecoder2.GetString(1581222986));
		}
		return value.ToString();
	}

	public static IEntryCollection CreateFromXml(XmlNode node, IXmlNamespaceResolver2 resolver)
	{
		// The resolver's classifier decides the kind, and any kind outside the four handled ones
		// throws.
		NodeKind4 kind = resolver.GetNodeKind().__n65bbbdbcf0b8a261e18bce1b(node);
		switch (kind)
		{
		default:
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581223017));
		case NodeKind4.Dictionary:
			return new ElementNode(node, resolver);
		case NodeKind4.Array:
			return new StructureTreeNode(node, resolver);
		case NodeKind4.Unicode:
			return new XmlTextElement(node, resolver);
		case NodeKind4.Data:
			return new XmlNodeItem(node, resolver, false);
		}
	}

	public static IEntryCollection CreateFromValue(Address2 value, IXmlNamespaceResolver2 resolver)
	{
		NodeKind4 kind = value.GetKind();
		switch (kind)
		{
		default:
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581222917));
		case NodeKind4.Dictionary:
			return new ElementNode(value, resolver);
		case NodeKind4.Array:
			return new StructureTreeNode(value, resolver);
		case NodeKind4.Unicode:
			return new XmlTextElement(value, resolver);
		case NodeKind4.Data:
			// Data values give no collection here, whereas CreateFromXml builds an XmlNodeItem for
			// the same kind.
			return null;
		}
	}

	protected XmlElement AppendToElement(XmlElement element)
	{
		// With no entries, the element is returned unchanged.
		if (!IsReady())
		{
			return element;
		}
		// A lone default entry is written as an attribute on the element itself, mirroring the
		// attribute branch of ReadNode.
		if (GetEntries().Length == 1 && GetEntries()[0] == Address2.GetDefault())
		{
			Address2 value = GetEntries()[0];
			XmlAttribute xmlAttribute = GetDocument().CreateAttribute(value.GetCode(), value.GetDetail(), value.GetLabel());
			xmlAttribute.Value = value.GetOwnerInfo().ToString();
			element.Attributes.Append(xmlAttribute);
		}
		else
		{
			// Otherwise each entry becomes a child of a new wrapper element, followed by an empty
			// content element. The content element is returned so the caller writes into it.
			XmlElement xmlElement = GetDocument().CreateElement(GetSource().GetNamespaceUri(), StringDecoder2.GetString(1580487018), GetSource().GetLocalName());
			Address2[] array = GetEntries();
			foreach (Address2 item in array)
			{
				IEntryCollection child = CreateFromValue(item, GetSource());
				xmlElement.AppendChild(child.GetXmlNode());
			}
			element.AppendChild(xmlElement);
			XmlElement xmlElement2 = GetDocument().CreateElement(GetSource().GetNamespaceUri(), StringDecoder2.GetString(1580704460), GetSource().GetLocalName());
			xmlElement.AppendChild(xmlElement2);
			element = xmlElement2;
		}
		return element;
	}

	protected static XmlNode FindChild(XmlNode node, string name)
	{
		// Checks direct children only, matching on the qualified Name; the first match wins.
		if (node.HasChildNodes)
		{
			foreach (XmlNode childNode in node.ChildNodes)
			{
				XmlNode xmlNode = childNode;
				if (xmlNode.Name == name)
				{
					return xmlNode;
				}
			}
		}
		return null;
	}
}
