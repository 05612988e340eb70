using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ElementNode : ItemCollection15, IXmlNodeList, IEntryCollection, IXmlNodeHolder, IItemCollection, IEnumerable<IEntryCollection>
{
	public ElementNode(Address2 entry, IXmlNamespaceResolver2 resolver) : base(entry, resolver, false)
	{
		if (entry.GetKind() != 0)
		{
			throw new ArgumentException(StringDecoder2.GetString(1581221926));
		}

		// A node array takes precedence; the map form is used only when no array is present.
		if (entry.GetOwnerInfo().HasNodeArray())
		{
			Address2[] items = entry.GetOwnerInfo().GetNodeArray();
			foreach (Address2 item in items)
			{
				Add(NodeFactory4.CreateFromValue(item, resolver));
			}
		}
		else if (entry.GetOwnerInfo().HasMap())
		{
			foreach (KeyValuePair<string, DynamicValue> pair in entry.GetOwnerInfo().GetPairArray())
			{
				// Keys are expected as "prefix:local"; a key without a colon leaves parts with one
				// element and parts[1] throws.
				string[] parts = pair.Key.ToString().Split(':', StringSplitOptions.None);
				Address2 childEntry = new Address2(parts[0], parts[1], GetSource().LookupNamespace(parts[0]), pair.Value);
				Add(NodeFactory4.CreateFromValue(childEntry, GetSource()));
			}
		}
	}

	public override XmlNode GetXmlNode()
	{
		// Serializing needs names for the outer element, so an empty entry cannot be written.
		if (GetEntry() == Address2.GetEmpty())
		{
			throw new InvalidOperationException(StringDecoder2.GetString(1581220450));
		}

		XmlElement propertyNode = NodeFactory4.GetDocument().CreateElement(GetEntry().GetCode(), GetEntry().GetDetail(), GetEntry().GetLabel());

		XmlElement xmlPropertyNode = AppendToElement(propertyNode);

		// Children are written inside this wrapper element, which goes under the element returned
		// by AppendToElement.
		XmlElement array = NodeFactory4.GetDocument().CreateElement(GetSource().GetNamespaceUri(), StringDecoder2.GetString(1580487018), GetSource().GetLocalName());

		// Serializing array
		foreach (IEntryCollection child in this)
		{
			array.AppendChild(child.GetXmlNode());
		}

		xmlPropertyNode.AppendChild(array);

		return propertyNode;
	}

	public override void SetXmlNode(XmlNode node)
	{
		if (!IsValid(node))
		{
			throw new ArgumentException(StringDecoder2.GetString(1581220386));
		}

		XmlNode iNode = ReadNode(node);

		// Parsing tries four shapes in order, and the first that matches wins: a wrapper child, a
		// marker attribute, a childless element with attributes, then nested elements.
		XmlNode arrayNode = NodeFactory4.FindChild(iNode, GetSource().GetOuterXml());
		if (arrayNode != null)
		{
			// parsing attributes
			foreach (XmlAttribute attribute in arrayNode.Attributes)
			{
				// Attributes with this prefix are skipped so they do not become child entries.
				if (attribute.Prefix == StringDecoder2.GetString(1580712287))
				{
					continue;
				}

				Address2 prop = new Address2(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI, attribute.Value);
				IEntryCollection child = new XmlTextElement(prop, GetSource());
				Add(child);
			}

			// parsing child nodes
			foreach (XmlNode child in arrayNode.ChildNodes)
			{
				IEntryCollection childObject = NodeFactory4.CreateFromXml(child, GetSource());
				if (childObject != null)
				{
					Add(childObject);
				}
			}
		}
		else if (iNode.Attributes[GetSource().GetAttributeTag()] != null && iNode.Attributes[GetSource().GetAttributeTag()].Value == StringDecoder2.GetString(1581223298))
		{
			foreach (XmlElement arrayItem in iNode.ChildNodes)
			{
				IEntryCollection arrayProperty = NodeFactory4.CreateFromXml(arrayItem, GetSource());
				if (arrayProperty != null)
				{
					Add(arrayProperty);
				}
			}
		}
		// Special case for singular properties; ugly and dirty, but work
		else if (iNode.NodeType == XmlNodeType.Element && !iNode.HasChildNodes && iNode.Attributes.Count > 0 && iNode.Attributes[GetSource().GetDefaultNamespace()] == null)
		{
			// parsing attributes
			foreach (XmlAttribute attribute in iNode.Attributes)
			{
				if (attribute.Prefix == StringDecoder2.GetString(1580712287))
				{
					continue;
				}
				Address2 prop = new Address2(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI, attribute.Value);
				IEntryCollection child = new XmlTextElement(prop, GetSource());
				Add(child);
			}
		}
		else
		{
			foreach (XmlNode child in iNode.ChildNodes)
			{
				if (child.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				ElementNode childProperty = null;
				if (child.HasChildNodes)
				{
					childProperty = NodeFactory4.CreateFromXml(child, GetSource()) as ElementNode;
					if (childProperty == null)
					{
						// Stops the whole parse on the first child element that does not build an
						// ElementNode; elements already added stay in the collection and the
						// entry's prefix, local name and namespace are not updated.
						return;
					}

					childProperty.GetEntry().SetCode(child.Prefix);
					childProperty.GetEntry().SetDetail(child.LocalName);
					childProperty.GetEntry().SetLabel(child.NamespaceURI);
					Add(childProperty);
				}

				if (childProperty != null)
				{
					// embedded element
					foreach (XmlNode subNode in child.ChildNodes)
					{
						// Only element sub-nodes with content are read; empty elements and
						// non-element nodes are dropped.
						if (subNode.NodeType != XmlNodeType.Element || subNode.FirstChild == null)
						{
							continue;
						}

						// Text content becomes a text entry that keeps the default attribute if
						// present; any other first child is built by the factory and its later
						// siblings are ignored.
						if (subNode.FirstChild.NodeType == XmlNodeType.Text)
						{
							Address2 prop = new Address2(subNode.Prefix, subNode.LocalName, subNode.NamespaceURI, subNode.InnerText);
							XmlTextElement childOfchildProperty = new XmlTextElement(prop, GetSource());
							XmlAttribute xmlAttribute = subNode.Attributes[Address2.GetDefault().Describe()];
							if (xmlAttribute != null)
							{
								childOfchildProperty.AddEntry(new Address2(Address2.GetDefault(), new DynamicValue(xmlAttribute.Value)));
							}
							childProperty.Add(childOfchildProperty);
						}
						else
						{
							childProperty.Add(NodeFactory4.CreateFromXml(subNode.FirstChild, GetSource()));
						}
					}
				}
			}
		}

		// Runs only after the children are read, so the node's prefix, local name and namespace
		// replace the entry's names.
		GetEntry().SetCode(node.Prefix);
		GetEntry().SetDetail(node.LocalName);
		GetEntry().SetLabel(node.NamespaceURI);
	}

	public override bool IsValid(XmlNode node)
	{
		if (node == null)
		{
			return false;
		}

		if (IsRecognized(node))
		{
			// A recognized node is judged by the matching child of its first child rather than by
			// the node itself.
			return IsValid(NodeFactory4.FindChild(node.FirstChild, GetSource().GetNamespaceUri() + StringDecoder2.GetString(1581220584)));
		}
		if (node.NodeType == XmlNodeType.Element && node.HasChildNodes && node.ChildNodes.Count == 1 && NodeFactory4.FindChild(node, GetSource().GetOuterXml()) != null)
		{
			return true;
		}
		if (node.NodeType == XmlNodeType.Element && node.Attributes[GetSource().GetAttributeTag()] != null && node.Attributes[GetSource().GetAttributeTag()].Value == StringDecoder2.GetString(1581223298))
		{
			return true;
		}

		// Special case for singular properties; ugly and dirty, but work
		if (node.NodeType == XmlNodeType.Element && !node.HasChildNodes && node.Attributes.Count > 0 && node.Attributes[GetSource().GetDefaultNamespace()] == null)
		{
			return true;
		}
		// Fallback shape: an element whose first child is itself an element with content.
		if (node.NodeType == XmlNodeType.Element && node.HasChildNodes && node.FirstChild.NodeType == XmlNodeType.Element && node.FirstChild.HasChildNodes)
		{
			return true;
		}
		return false;
	}

	public override NodeKind4 GetKind()
	{
		return NodeKind4.Property;
	}

	/// <summary>
	/// Add only non-doublecated
	/// </summary>
	protected override bool IsValidItem(IEntryCollection obj)
	{
		if (!base.IsValidItem(obj))
		{
			return false;
		}
		// Names are compared by Describe(), so a second child with the same described name is
		// rejected even if its value differs.
		if (this[obj.GetEntry().Describe()] == null)
		{
			return true;
		}
		return false;
	}

	public IEntryCollection this[string tagname]
	{
		get
		{
			foreach (IEntryCollection item in this)
			{
				if (item.GetEntry().Describe() == tagname)
				{
					return item;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Remove element by tag name.
	/// </summary>
	/// <param name="tagname"></param>
	public void RemoveByName(string tagname)
	{
		// Removes only the first child with that name; an unknown name does nothing.
		IEntryCollection forRemove = this[tagname];
		if (forRemove != null)
		{
			base.Remove(forRemove);
		}
	}

	/// <summary>
	/// Reads the node array of the stored value; GetEntry first rebuilds that value from the
	/// children.
	/// </summary>
	public Address2[] GetItems()
	{
		Address2[] ret = GetEntry().GetOwnerInfo().GetNodeArray();
		return ret;
	}

	/// <summary>
	/// Rebuilds the stored value from the current children on every call, under the sync root, so
	/// the entry always mirrors the collection as name-to-value pairs in enumeration order.
	/// </summary>
	public override Address2 GetEntry()
	{
		lock (GetSyncRoot())
		{
			KeyValuePair<string, DynamicValue>[] attr = new KeyValuePair<string, DynamicValue>[GetCount()];
			int i = 0;
			foreach (IEntryCollection obj in this)
			{
				Address2 obf = obj.GetEntry();
				attr[i++] = new KeyValuePair<string, DynamicValue>(obf.Describe(), obf.GetOwnerInfo());
			}

			SetValue(new Address2(base.GetEntry(), new DynamicValue(attr)));
			return base.GetEntry();
		}
	}
}
