/*
 * Represents an XMP structure property: a collection of child fields that can be built from an
 * XmpField value, read from XML, and written back as XML. The constructor fills the children from
 * either a structure or a named-value map. AppendNode fills them from whichever XML layout
 * HasChild recognizes. GetNode writes them inside a container element under a description element.
 * GetField rebuilds the stored field's value from the current children on every call, so the
 * children decide what the field holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using DraneZo;

internal sealed class XmpStructField : ItemCollection12, IElementCollection2, IXmpField, IXmlNodeHolder, IItemList2, IEnumerable<IXmpField>, IEnumerable
{
	/// <summary>
	/// A linear search by prefixed name. It returns the first matching child, or null when none
	/// matches.
	/// </summary>
	public IXmpField this[string prefixedName]
	{
		get
		{
			foreach (IXmpField current in this)
			{
				if (current.GetField().Name == prefixedName)
				{
					return current;
				}
			}
			return null;
		}
	}

	public XmpStructField(XmpField xmpField, INamespaceResolver resolver)
		: base(xmpField, resolver, false)
	{
		if (xmpField.FieldType != XmpFieldType.Struct)
		{
			throw new ArgumentException(StringTable5.Lookup(-844225624));
		}
		if (xmpField.Value.IsStructure)
		{
			XmpField[] fields = xmpField.Value.ToStructure();
			foreach (XmpField field in fields)
			{
				Add(XmpNodeBase.CreateNode(field, resolver));
			}
		}
		else
		{
			// A value that is neither a structure nor named values leaves the collection empty.
			if (!xmpField.Value.IsNamedValues)
			{
				return;
			}
			foreach (KeyValuePair<string, XmpValue> item in xmpField.Value.ToNamedValues())
			{
				// Each key is split at colons into a prefix and a local name, and the prefix's
				// namespace is looked up through GetValue(). For "a:b", the prefix is "a" and the
				// local name is "b".
				string[] nameParts = item.Key.ToString().Split(new char[1] { ':' });
				XmpField namedField = new XmpField(nameParts[0], nameParts[1], GetValue().LookupNamespace(nameParts[0]), item.Value);
				Add(XmpNodeBase.CreateNode(namedField, GetValue()));
			}
		}
	}

	public override XmlNode GetNode()
	{
		// An empty field has no name from which to build the outer element.
		if (GetField() == XmpField.Empty)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-844225036));
		}
		// The nesting is outer element, then the description returned by WriteXml, then the
		// container holding one node per child. The outer element is what gets returned.
		XmlElement element = XmpNodeBase.GetDocument().CreateElement(GetField().Prefix, GetField().LocalName, GetField().NamespaceUri);
		XmlElement description = WriteXml(element);
		XmlElement container = XmpNodeBase.GetDocument().CreateElement(GetValue().GetPrefix(), StringTable5.Lookup(-844764663), GetValue().GetNamespaceUri());
		foreach (IXmpField item in this)
		{
			container.AppendChild(item.GetNode());
		}
		description.AppendChild(container);
		return element;
	}

	public override void AppendNode(XmlNode node)
	{
		// Rejects any node whose layout HasChild does not accept.
		if (!HasChild(node))
		{
			throw new ArgumentException(StringTable5.Lookup(-844225100));
		}
		XmlNode content = ReadXml(node);
		// Layouts are tried in order: a description child; an attribute keyed by GetDocumentUri
		// with one fixed value; an empty element with attributes but no GetAttribute attribute;
		// and otherwise nested element children.
		XmlNode description = XmpNodeBase.FindChild(content, GetValue().GetXmlSpace());
		if (description != null)
		{
			foreach (XmlAttribute attr in description.Attributes)
			{
				// Attributes with this one prefix are skipped, and every other attribute becomes a
				// simple child field.
				if (attr.Prefix == StringTable5.Lookup(-844732482))
				{
					continue;
				}
				IXmpField property = new PdfaIdentification(new XmpField(attr.Prefix, attr.LocalName, attr.NamespaceURI, (XmpValue)attr.Value), GetValue());
				Add(property);
			}
			foreach (XmlNode child in description.ChildNodes)
			{
				IXmpField field = XmpNodeBase.CreateNode(child, GetValue());
				if (field != null)
				{
					Add(field);
				}
			}
		}
		else if (content.Attributes[GetValue().GetDocumentUri()] != null && content.Attributes[GetValue().GetDocumentUri()].Value == StringTable5.Lookup(-844224748))
		{
			foreach (XmlNode child in content.ChildNodes)
			{
				IXmpField field = XmpNodeBase.CreateNode(child, GetValue());
				if (field != null)
				{
					Add(field);
				}
			}
		}
		else if (content.NodeType == XmlNodeType.Element && !content.HasChildNodes && content.Attributes.Count > 0 && content.Attributes[GetValue().GetAttribute()] == null)
		{
			foreach (XmlAttribute attr in content.Attributes)
			{
				if (!(attr.Prefix == StringTable5.Lookup(-844732482)))
				{
					IXmpField property = new PdfaIdentification(new XmpField(attr.Prefix, attr.LocalName, attr.NamespaceURI, (XmpValue)attr.Value), GetValue());
					Add(property);
				}
			}
		}
		else
		{
			foreach (XmlNode child in content.ChildNodes)
			{
				if (child.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				XmpStructField structField = null;
				// Only element children that have children of their own and parse as a struct are
				// added. All others are skipped, along with their grandchildren.
				if (child.HasChildNodes)
				{
					structField = XmpNodeBase.CreateNode(child, GetValue()) as XmpStructField;
					if (structField == null)
					{
						continue;
					}
					structField.GetField().Prefix = child.Prefix;
					structField.GetField().LocalName = child.LocalName;
					structField.GetField().NamespaceUri = child.NamespaceURI;
					Add(structField);
				}
				if (structField == null)
				{
					continue;
				}
				foreach (XmlNode grandChild in child.ChildNodes)
				{
					// A grandchild whose first child is text becomes a simple field, keeping any
					// Lang attribute as a qualifier. Any other grandchild is parsed from its first
					// child.
					if (grandChild.NodeType != XmlNodeType.Element || grandChild.FirstChild == null)
					{
						continue;
					}
					if (grandChild.FirstChild.NodeType == XmlNodeType.Text)
					{
						PdfaIdentification property = new PdfaIdentification(new XmpField(grandChild.Prefix, grandChild.LocalName, grandChild.NamespaceURI, (XmpValue)grandChild.InnerText), GetValue());
						XmlAttribute langAttribute = grandChild.Attributes[XmpField.Lang.Name];
						if (langAttribute != null)
						{
							property.AddField(new XmpField(XmpField.Lang, new XmpValue(langAttribute.Value)));
						}
						structField.Add(property);
					}
					else
					{
						structField.Add(XmpNodeBase.CreateNode(grandChild.FirstChild, GetValue()));
					}
				}
			}
		}
		// The field's name is taken from the node after the children are loaded, whichever layout
		// matched.
		GetField().Prefix = node.Prefix;
		GetField().LocalName = node.LocalName;
		GetField().NamespaceUri = node.NamespaceURI;
	}

	public override bool HasChild(XmlNode xmlNode)
	{
		if (xmlNode == null)
		{
			return false;
		}
		// For a language alternative, the decision passes recursively to a child found under the
		// first child.
		if (IsLangAlternative(xmlNode))
		{
			if (HasChild(XmpNodeBase.FindChild(xmlNode.FirstChild, GetValue().GetPrefix() + StringTable5.Lookup(-844224914))))
			{
				return true;
			}
			return false;
		}
		// These checks match AppendNode's layouts, and the last one also accepts an element whose
		// first child is an element with children.
		if (xmlNode.NodeType == XmlNodeType.Element && xmlNode.HasChildNodes && xmlNode.ChildNodes.Count == 1 && XmpNodeBase.FindChild(xmlNode, GetValue().GetXmlSpace()) != null)
		{
			return true;
		}
		if (xmlNode.NodeType == XmlNodeType.Element && xmlNode.Attributes[GetValue().GetDocumentUri()] != null && xmlNode.Attributes[GetValue().GetDocumentUri()].Value == StringTable5.Lookup(-844224748))
		{
			return true;
		}
		if (xmlNode.NodeType == XmlNodeType.Element && !xmlNode.HasChildNodes && xmlNode.Attributes.Count > 0 && xmlNode.Attributes[GetValue().GetAttribute()] == null)
		{
			return true;
		}
		if (xmlNode.NodeType == XmlNodeType.Element && xmlNode.HasChildNodes && xmlNode.FirstChild.NodeType == XmlNodeType.Element && xmlNode.FirstChild.HasChildNodes)
		{
			return true;
		}
		return false;
	}

	public override XmpFieldType GetFieldType()
	{
		return XmpFieldType.Struct;
	}

	protected override bool IsValidItem(IXmpField field)
	{
		if (!base.IsValidItem(field))
		{
			return false;
		}
		// Rejects a field whose name is already present, so child names stay unique.
		if (this[field.GetField().Name] == null)
		{
			return true;
		}
		return false;
	}

	public void RemoveElement(string key)
	{
		IXmpField field = this[key];
		if (field != null)
		{
			base.Remove(field);
		}
	}

	public XmpField[] GetXmpFields()
	{
		// Goes through GetField, so the result reflects the current children.
		return GetField().Value.ToStructure();
	}

	public override XmpField GetField()
	{
		// Holds the collection's sync root while the children are copied and the stored field is
		// replaced.
		lock (GetSyncRoot())
		{
			// The stored value is replaced by named values taken from the children in enumeration
			// order. An empty collection gives an empty map.
			KeyValuePair<string, XmpValue>[] namedValues = new KeyValuePair<string, XmpValue>[GetCount()];
			int index = 0;
			foreach (IXmpField item in this)
			{
				XmpField field = item.GetField();
				namedValues[index++] = new KeyValuePair<string, XmpValue>(field.Name, field.Value);
			}
			SetField(new XmpField(base.GetField(), new XmpValue(namedValues)));
			return base.GetField();
		}
	}
}
