/*
 * Maps a named structure of child settings to and from XML. The constructor fills the children
 * from an array value or from a dictionary keyed by "prefix:name". LoadFromXml checks the node
 * with MatchesXml, reads one of four node shapes into children, and then takes the node's own
 * name. ToXml writes the name element and puts the children inside a wrapper element. The Current
 * getter rebuilds the structure's value from the children on every read, so ToXml and Rules see
 * the children as they are at that moment.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ElementNode8 : StructElement, IStyleSheetList2, IConfigurable, IXmlNodeAccess, IChildCollection, IEnumerable<IConfigurable>
{
	public ElementNode8(AttributeEntry name, IXmlElementAccessor document)
		: base(name, document, false)
	{
		// Only entries with no standard namespace are accepted; any other kind fails before any
		// child is read.
		if (name.Standard != StandardNamespaceKind.None)
		{
			throw new ArgumentException("name");
		}
		var names = name.Value;
		// An object array gives one child per entry, each bound to the document that was passed
		// in.
		if (names.IsObjectArray())
		{
			foreach (var qname in names.GetObjectArray())
			{
				Append(XmlBinding.Create(qname, document));
			}
		}
		else if (names.IsDictionary())
		{
			foreach (KeyValuePair<string, SettingValue> pair in names.GetDictionaryPairs())
			{
				// Each key must hold a colon: "dc:title" gives prefix "dc" and local name "title",
				// and the namespace comes from looking up "dc"; a key without a colon makes
				// splittedName[1] throw IndexOutOfRangeException.
				var splittedName = pair.Key.ToString().Split(':');
				var newQualifiedName = new AttributeEntry(
					splittedName[0],
					splittedName[1],
					Header.LookupPrefix(splittedName[0]),
					pair.Value);
				Append(XmlBinding.Create(newQualifiedName, Header));
			}
		}
	}

	public override XmlNode ToXml()
	{
		// A structure with an empty name cannot be written, because the name becomes the outer
		// element.
		if (Current == AttributeEntry.Empty)
		{
			throw new InvalidOperationException("Cannot create tagged structure without name");
		}

		XmlElement xmlStructure = XmlBinding.GetDocument().CreateElement(
			Current.Prefix,
			Current.LocalName,
			Current.NamespaceUri);
		// Children are not added to the outer element directly: they go into a wrapper element
		// named from Header, and the wrapper is appended to the element that AppendTo returns.
		XmlElement xmlNames = AppendTo(xmlStructure);

		var xmlElements =
			XmlBinding.GetDocument().CreateElement(
				Header.GetPrefix(),
				"Aspose",
				Header.GetLocalName());

		foreach (IConfigurable element in this)
		{
			xmlElements.AppendChild(element.ToXml());
		}

		xmlNames.AppendChild(xmlElements);
		return xmlStructure;
	}

	public override void LoadFromXml(XmlNode node)
	{
		// Only node shapes accepted by MatchesXml are read; other nodes throw before any child is
		// added.
		if (!MatchesXml(node))
		{
			throw new ArgumentException("Can't create TaggedStructure from this node");
		}

		var first = ReadFromNode(node);

		// First shape is a description child at the Header path: its attributes other than
		// namespace declarations become text children, then each child node is converted, and
		// conversions that return null are dropped.
		var description = XmlBinding.FindChild(first, Header.GetXPath());
		if (description != null)
		{
			foreach (XmlAttribute xmlAttribute in description.Attributes)
			{
				if (xmlAttribute.Prefix == "xmlns")
				{
					continue;
				}
				var attribute = new XmlTextNode(
					new AttributeEntry(
						xmlAttribute.Prefix,
						xmlAttribute.LocalName,
						xmlAttribute.NamespaceURI,
						(SettingValue)xmlAttribute.Value),
					Header);
				Append(attribute);
			}
			foreach (XmlNode xmlNode in description.ChildNodes)
			{
				IConfigurable newElement = XmlBinding.Create(xmlNode, Header);
				if (newElement != null)
				{
					Append(newElement);
				}
			}
		}
		else
		{
			var bag = first.Attributes[Header.GetSchemaType()];
			// Second shape is a schema type attribute that names the description type, so the
			// node's own children are read; each is cast to XmlElement, so every child must be an
			// element.
			if (bag != null && bag.Value == XmpNames.XmpNamespaceUri + ":" + XmpNames.XmpDescriptionPart)
			{
				foreach (XmlNode xmlNode in first.ChildNodes)
				{
					IConfigurable newElement = XmlBinding.Create((XmlElement)xmlNode, Header);
					if (newElement != null)
					{
						Append(newElement);
					}
				}
			}
			else if (first.NodeType == XmlNodeType.Element && !first.HasChildNodes && first.Attributes.Count > 0 && first.Attributes[Header.GetBaseUri()] == null)
			{
				// Third shape is an empty element with attributes but no base-URI attribute, so
				// its values are held as attributes and each becomes a text child.
				foreach (XmlAttribute xmlAttribute in first.Attributes)
				{
					if (xmlAttribute.Prefix != "xmlns")
					{
						IConfigurable newElement = new XmlTextNode(new AttributeEntry(xmlAttribute.Prefix, xmlAttribute.LocalName, xmlAttribute.NamespaceURI, (SettingValue)xmlAttribute.Value), Header);
						Append(newElement);
					}
				}
			}
			else
			{
				// Fourth shape reads each element child that has children as a nested structure;
				// element children without children leave structure null and are ignored.
				foreach (XmlNode xmlNode in first.ChildNodes)
				{
					if (xmlNode.NodeType == XmlNodeType.Element)
					{
						ElementNode8 structure = null;
						if (xmlNode.HasChildNodes)
						{
							structure = XmlBinding.Create(xmlNode, Header) as ElementNode8;
							if (structure == null)
							{
								// Elements that do not map to a nested structure are
								// skipped, and later siblings are still read.
								continue;
							}
							// The nested structure takes its name from the XML element, which
							// overrides whatever name the conversion gave it.
							structure.Current.SetPrefix(xmlNode.Prefix);
							structure.Current.SetLocalName(xmlNode.LocalName);
							structure.Current.SetNamespaceUri(xmlNode.NamespaceURI);
							Append(structure);
						}
						if (structure != null)
						{
							foreach (XmlNode childxmlNode in xmlNode.ChildNodes)
							{
								// Grandchildren are read only when they are elements with content:
								// one whose first child is text becomes a text entry holding
								// InnerText, and any other has its first child converted.
								if (childxmlNode.NodeType == XmlNodeType.Element && childxmlNode.FirstChild != null)
								{
									// custom attribute as element
									if (childxmlNode.FirstChild.NodeType == XmlNodeType.Text)
									{
										var text = new XmlTextNode(
											new AttributeEntry(
												childxmlNode.Prefix,
												childxmlNode.LocalName,
												childxmlNode.NamespaceURI,
												(SettingValue)childxmlNode.InnerText),
											Header);
										// When the ParentKey attribute is present, the text
										// entry's name and value are replaced by ParentKey and the
										// attribute's value.
										var idAttribute = childxmlNode.Attributes[AttributeEntry.ParentKey.FullName];
										if (idAttribute != null)
										{
											text.Current = new AttributeEntry(
												AttributeEntry.ParentKey,
												new SettingValue(idAttribute.Value));
										}
										structure.Append(text);
									}
									else
									{
										structure.Append(XmlBinding.Create(childxmlNode.FirstChild, Header));
									}
								}
							}
						}
					}
				}
			}
		}
		// This runs after every shape, so the structure is named after the node passed in, not the
		// inner node that ReadFromNode returned.
		Current.SetPrefix(node.Prefix);
		Current.SetLocalName(node.LocalName);
		Current.SetNamespaceUri(node.NamespaceURI);
	}

	public override bool MatchesXml(XmlNode node)
	{
		XmlNode xmlNode = node;
		if (xmlNode == null)
		{
			return false;
		}
		// A node with the matching child is judged by its description child instead, which is
		// found under its first child by prefix and description part.
		if (HasMatchingChild(node))
		{
			return MatchesXml(XmlBinding.FindChild(node.FirstChild, Header.GetPrefix() + ":" + XmpNames.XmpDescriptionPart));
		}
		// The remaining checks mirror the shapes LoadFromXml reads; this one also requires exactly
		// one child.
		if (node.NodeType == XmlNodeType.Element && node.HasChildNodes && node.ChildNodes.Count == 1 && XmlBinding.FindChild(node, Header.GetXPath()) != null)
		{
			return true;
		}
		if (node.NodeType == XmlNodeType.Element && node.Attributes[Header.GetSchemaType()] != null && node.Attributes[Header.GetSchemaType()].Value == XmpNames.XmpNamespaceUri + ":" + XmpNames.XmpDescriptionPart)
		{
			return true;
		}
		if (node.NodeType == XmlNodeType.Element && !node.HasChildNodes && node.Attributes.Count > 0 && node.Attributes[Header.GetBaseUri()] == null)
		{
			return true;
		}
		// Last shape: the first child is an element with children of its own, as a nested
		// structure has.
		if (node.NodeType == XmlNodeType.Element && node.HasChildNodes && node.FirstChild.NodeType == XmlNodeType.Element && node.FirstChild.HasChildNodes)
		{
			return true;
		}
		return false;
	}

	public override MatchResult2 Footer
	{
		get { return default(MatchResult2); }
	}

	protected override bool CanAddUniqueName(IConfigurable element)
	{
		if (!base.CanAddUniqueName(element))
		{
			return false;
		}
		// Names are unique among the children: if a "dc:title" child is present, another
		// "dc:title" is refused even when the base check allows it.
		if (this[element.Current.FullName] == null)
		{
			return true;
		}
		return false;
	}

	public IConfigurable this[string key]
	{
		get
		{
			IConfigurable result = null;
			// The scan runs in enumeration order; the first child whose full name equals key is
			// returned, and null means there is no match.
			foreach (IConfigurable element in this)
			{
				if (element.Current.FullName == key)
				{
					result = element;
					return result;
				}
			}
			return null;
		}
	}

	public void DeleteRule(string key)
	{
		var attribute = this[key];
		// An unknown key does nothing.
		if (attribute != null)
		{
			base.Prepend(attribute);
		}
	}

	public AttributeEntry[] Rules
	{
		// Reading Current rebuilds the value from the children first.
		get { return Current.Value.GetObjectArray(); }
	}

	public override AttributeEntry Current
	{
		get
		{
			// The lock keeps the pair array, which is sized from Count, consistent with the stored
			// value while the children are enumerated; the pairs keep enumeration order and hold
			// each child's full name and value.
			lock (GetLock())
			{
				var pairs = new KeyValuePair<string, SettingValue>[Count];
				int i = 0;
				foreach (IConfigurable element in this)
				{
					AttributeEntry entry = element.Current;
					pairs[i++] = new KeyValuePair<string, SettingValue>(entry.FullName, entry.Value);
				}
				SetCurrent(new AttributeEntry(base.Current, new SettingValue(pairs)));
				return base.Current;
			}
		}
	}
}
