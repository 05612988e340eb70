/*
 * Base for XMP nodes that convert between XML nodes and XmpField values. Each node holds its own
 * field plus a lock-guarded list of qualifier fields. ReadXml pulls qualifiers from a recognised
 * wrapper shape or a Lang attribute and returns the node holding the value. WriteXml reverses
 * this: a lone Lang becomes an attribute, and other qualifiers become child nodes inside a wrapper
 * element; it returns the element the value belongs in. Two CreateNode factories pick the concrete
 * node class by field type, and every node on a thread builds XML from one shared document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;

internal abstract class XmpNodeBase : IXmpField, IXmlNodeHolder
{
    /// <summary>
    /// One document per thread, created lazily by GetDocument, so nodes on different threads never
    /// share an XmlDocument.
    /// </summary>
    [ThreadStatic()]
	private static SafeXmlDocument document;
    private readonly INamespaceResolver resolver;
    private XmpField field;
    public abstract System.Xml.XmlNode GetNode();
    public abstract void AppendNode(System.Xml.XmlNode node);
    public abstract bool HasChild(System.Xml.XmlNode node);
    public abstract XmpFieldType GetFieldType();
    protected XmpNodeBase(XmpField xmpField, INamespaceResolver namespaceResolver, bool allowNullResolver = false): this(namespaceResolver, allowNullResolver)
	{
		// The prefix is registered only when it is not yet mapped, so an existing mapping for that
		// prefix is kept even if its URI differs from the field's.
		if (resolver.LookupNamespace(xmpField.Prefix) == null)
		{
			resolver.AddNamespace(xmpField.Prefix, xmpField.NamespaceUri);
		}
		field = xmpField;
	}
    private readonly List<XmpField> fields = new List<XmpField>();
    private readonly object syncRoot = new object();
    protected XmpNodeBase(INamespaceResolver namespaceResolver, bool allowNullResolver = false)
	{
		if (namespaceResolver == null)
		{
			if (!allowNullResolver)
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844125193));
			}
		}
		field = XmpField.Empty;
		// When a null resolver is allowed, the node itself serves as resolver if it implements
		// INamespaceResolver; otherwise resolver stays null.
		resolver = namespaceResolver == null ? this as INamespaceResolver : namespaceResolver;
	}
    public override string ToString()
	{
		return this.GetField().Name + StringTable5.Lookup(-844756260) + this.GetField().Value.ToString();
	}
    protected object GetSyncRoot()
	{
		return syncRoot;
	}
    public INamespaceResolver GetValue()
	{
		return resolver;
	}
    public virtual XmpField GetField()
	{
		return field;
	}
    protected virtual void SetField(XmpField xmpField)
	{
		field = xmpField;
	}
    public XmpField[] GetFields()
	{
		return fields.ToArray();
	}
    public bool HasField()
	{
		return fields.Count > 0;
	}
    public void AddField(XmpField xmpField)
	{
		// Checks run in this order: the CanAdd veto, an empty field, a duplicate, Lang added to a
		// non-empty list, then any field added after a lone Lang. As a result, Lang can only ever
		// sit alone in the list.
		lock (syncRoot)
		{
			if (!this.CanAdd(xmpField))
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844225018));
			}
			if (xmpField.IsEmpty)
			{
				throw new ArgumentException(StringTable5.Lookup(-844224965));
			}
			if (fields.IndexOf(xmpField) >= 0)
			{
				throw new ArgumentException(StringTable5.Lookup(-844224814));
			}
			if (xmpField == XmpField.Lang && fields.Count > 0)
			{
				throw new ArgumentException(StringTable5.Lookup(-844224781));
			}
			if (fields.Count == 1 && fields[0] == XmpField.Lang)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844224877));
			}
			if (fields.Contains(xmpField))
			{
				throw new ArgumentException(StringTable5.Lookup(-844224664));
			}
			fields.Add(xmpField);
		}
	}
    public void SetName(string name)
	{
		lock (syncRoot)
		{
			// Iterates a snapshot from GetFields so that removing the first field whose Name
			// matches does not disturb the loop; at most one field is removed.
			XmpField[] d = this.GetFields();
			for (int i = 0; i < d.Length; i++)
			{
				XmpField current = d[i];
				if (current.Name == name)
				{
					fields.Remove(current);
					return;
				}
			}
		}
	}
    protected bool IsLangAlternative(System.Xml.XmlNode node)
	{
		// True in two shapes. In the first, the node has a GetXmlSpace child that itself has a
		// GetValueNodeName child. In the second, the node's GetDocumentUri attribute holds a fixed
		// table value and the node directly has a GetValueNodeName child.
		if (node != null && (node.HasChildNodes && FindChild(node, this.GetValue().GetXmlSpace()) != null && FindChild(FindChild(node, this.GetValue().GetXmlSpace()), this.GetValue().GetValueNodeName()) != null) || (node != null && node.Attributes != null && node.Attributes[this.GetValue().GetDocumentUri()] != null && node.Attributes[this.GetValue().GetDocumentUri()].Value == StringTable5.Lookup(-844224748) && FindChild(node, this.GetValue().GetValueNodeName()) != null))
		{
			return true;
		}
		return false;
	}
    protected static System.Xml.XmlDocument GetDocument()
	{
		if (document == null)
		{
			document = new SafeXmlDocument();
		}
		return document;
	}
    protected virtual System.Xml.XmlNode ReadXml(System.Xml.XmlNode node)
	{
		System.Xml.XmlNode xmlNode = node;
		if (this.IsLangAlternative(node))
		{
			// In the first shape the wrapper child is read, otherwise the node itself. Its
			// attributes, except those with one excluded prefix, become qualifiers, as do child
			// nodes that CreateNode turns into fields.
			System.Xml.XmlNode xmlNode2 = FindChild(node, this.GetValue().GetXmlSpace()) ?? node;
			foreach (System.Xml.XmlAttribute xmlAttribute in xmlNode2.Attributes)
			{
				if (xmlAttribute.Prefix != StringTable5.Lookup(-844732482))
				{
					this.AddField(new XmpField(xmlAttribute.Prefix, xmlAttribute.LocalName, xmlAttribute.NamespaceURI, (XmpValue)xmlAttribute.Value));
				}
			}
			foreach (System.Xml.XmlNode xmlNode3 in xmlNode2.ChildNodes)
			{
				if (xmlNode3.NodeType == System.Xml.XmlNodeType.Element && xmlNode3.Name == this.GetValue().GetValueNodeName())
				{
					// The value child is remembered instead of added as a qualifier; if several
					// children match, the last one wins.
					xmlNode = xmlNode3;
				}
				else
				{
					IXmpField child = CreateNode(xmlNode3, this.GetValue());
					if (child != null)
					{
						this.AddField(child.GetField());
					}
				}
			}
			// A recognised shape that yields no element value child leaves xmlNode equal to node,
			// and that is rejected.
			if (xmlNode == node)
			{
				throw new ArgumentException(StringTable5.Lookup(-844224731));
			}
		}
		else
		{
			// Outside those shapes only a Lang attribute is read, and the node itself is returned
			// as the value holder.
			System.Xml.XmlAttribute xmlAttribute2 = node.Attributes[XmpField.Lang.Name];
			if (xmlAttribute2 != null)
			{
				this.AddField(new XmpField(XmpField.Lang, new XmpValue(xmlAttribute2.Value)));
			}
		}
		return xmlNode;
	}
    protected virtual bool CanAdd(XmpField xmpField)
	{
		return true;
	}
    protected static string FormatValue(XmpValue value)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844125188));
		}
		// Integers print in invariant culture. Doubles keep their stored text and print the number
		// in invariant culture only when that text is null or empty. Dates go through
		// PdfUtilities, and anything else uses ToString.
		if (value.IsInteger)
		{
			return value.ToInteger().ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		if (value.IsDouble)
		{
			if (string.IsNullOrEmpty(value.ToStringValue()))
			{
				return value.ToDouble().ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			return value.ToStringValue();
		}
		if (value.IsDateTime)
		{
			return PdfUtilities.FormatDateTimeOffset(value.GetDateTimeOffset());
		}
		return value.ToString();
	}
    public static IXmpField CreateNode(System.Xml.XmlNode node, INamespaceResolver namespaceResolver)
	{
	// Packet and unrecognised types throw. Unknown yields an XmpUnknownNode here, whereas the
	// XmpField overload returns null for Unknown so callers skip such fields.
	switch (namespaceResolver.GetNodeType().DetectFieldType(node))
		{
			case XmpFieldType.Struct: 
				return new XmpStructNode(node, namespaceResolver);
			case XmpFieldType.Array: 
				return new XmpArrayNode(node, namespaceResolver);
			case XmpFieldType.Property: 
				return new XmpPropertyNode(node, namespaceResolver);
			case XmpFieldType.Unknown: 
				return new XmpUnknownNode(node, namespaceResolver, false);
			case XmpFieldType.Packet: 
			default:
				throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844224529));
		}
	}
    public static IXmpField CreateNode(XmpField xmpField, INamespaceResolver namespaceResolver)
	{
	switch (xmpField.FieldType)
		{
			case XmpFieldType.Struct: 
				return new XmpStructNode(xmpField, namespaceResolver);
			case XmpFieldType.Array: 
				return new XmpArrayNode(xmpField, namespaceResolver);
			case XmpFieldType.Property: 
				return new XmpPropertyNode(xmpField, namespaceResolver);
			case XmpFieldType.Unknown: 
				return null;
			case XmpFieldType.Packet: 
			default:
				throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844125311));
		}
	}
    protected System.Xml.XmlElement WriteXml(System.Xml.XmlElement element)
	{
		System.Xml.XmlElement xmlElement = element;
		// With no qualifiers the element is returned unchanged and receives the value directly.
		if (!this.HasField())
		{
			return xmlElement;
		}
		if (this.GetFields().Length == 1 && this.GetFields()[0] == XmpField.Lang)
		{
			XmpField xmpField = this.GetFields()[0];
			System.Xml.XmlAttribute xmlAttribute = XmpNodeBase.GetDocument().CreateAttribute(xmpField.Prefix, xmpField.LocalName, xmpField.NamespaceUri);
			xmlAttribute.Value = xmpField.Value.ToString();
			xmlElement.Attributes.Append(xmlAttribute);
		}
		else
		{
			// Builds the wrapper with one child per qualifier and a final empty element; that
			// inner element is returned, so the caller writes the value inside it, mirroring what
			// ReadXml expects.
			System.Xml.XmlElement xmlElement2 = XmpNodeBase.GetDocument().CreateElement(this.GetValue().GetPrefix(), StringTable5.Lookup(-844764663), this.GetValue().GetNamespaceUri());
			foreach (XmpField xmpField2 in this.GetFields())
			{
				IXmpField child = CreateNode(xmpField2, this.GetValue());
				if (child != null)
				{
					xmlElement2.AppendChild(child.GetNode());
				}
			}
			xmlElement.AppendChild(xmlElement2);
			System.Xml.XmlElement xmlElement3 = XmpNodeBase.GetDocument().CreateElement(this.GetValue().GetPrefix(), StringTable5.Lookup(-844755475), this.GetValue().GetNamespaceUri());
			xmlElement2.AppendChild(xmlElement3);
			xmlElement = xmlElement3;
		}
		return xmlElement;
	}
    protected static System.Xml.XmlNode FindChild(System.Xml.XmlNode parent, string name)
	{
		System.Xml.XmlNode xmlNode = null;
		System.Xml.XmlNode xmlNode2 = null;
		// Returns the first direct child whose Name, prefix included, equals name exactly, or
		// null; grandchildren are not searched.
		if (parent.HasChildNodes)
		{
			IEnumerator enumerator = parent.ChildNodes.GetEnumerator();
			while (enumerator.MoveNext())
			{
				System.Xml.XmlNode current = (System.Xml.XmlNode) enumerator.Current;
				xmlNode = current;
				if (!(xmlNode.Name == name))
				{
					continue;
				}
				xmlNode2 = xmlNode;
				return xmlNode2;
			}
		}
		return null;
	}
    
}
