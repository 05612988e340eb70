using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace Aspose.Finance.Xbrl.Dom
{
	/// <summary>
	/// The Element class is the basic piece of an XML data stream and represents one of the leaf objects in the Document element tree.
	/// </summary>
	public class Element : Node
	{
		private readonly string m_prefix;
		private readonly string m_localName;

		private readonly NamedNodeMap m_attributes;
		private string m_namespaceUri;

		internal Element(Document ownerDocument, string localName, string prefix, string namespaceUri, int flags = 0) : base(ownerDocument, 1, flags)
		{
			this.m_localName = localName;
			this.m_prefix = prefix;
			this.m_namespaceUri = namespaceUri;
			this.m_attributes = new NamedNodeMap(this);
		}

		/// <summary>
		/// Builds an element from a System.Xml node with no owner document. Each attribute keeps
		/// only its local name and value, and only element and text children are carried over.
		/// </summary>
		internal Element(XmlNode node) : base(null, 1, 0)
		{
			this.m_localName = node.LocalName;
			this.m_prefix = node.Prefix;
			this.m_namespaceUri = node.NamespaceURI;
			this.m_attributes = new NamedNodeMap(this);

			foreach(XmlAttribute attr in node.Attributes)
			{
				this.m_attributes.AddAttribute(new Attr(attr.LocalName, attr.Value));
			}

			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element)
				{
					this.ChildNodes.Add(new Element(child));
				}
				else if (child.NodeType == XmlNodeType.Text)
				{
					this.ChildNodes.Add(new Text(child));
				}
			}
		}

		/// <summary>
		/// Gets a list of attributes associated with the current instance.
		/// </summary>
		/// <returns>an <see cref="Aspose.Finance.Xbrl.Dom.NamedNodeMap"/></returns>
		public NamedNodeMap Attributes
		{
			get { return this.m_attributes; }
		}

		/// <summary>
		/// Gets the namespace prefix of the node.
		/// </summary>
		/// <returns>a <see cref="System.String"/></returns>
		public override string Prefix
		{
			get { return this.m_prefix; }
		}

		/// <summary>
		/// Gets the local part of the qualified name of the node.
		/// </summary>
		/// <returns>a <see cref="System.String"/></returns>
		public override string LocalName
		{
			get { return this.m_localName; }
		}
		
		/// <summary>
		/// Gets the parent element of this <see cref="Aspose.Finance.Xbrl.Dom.Element"/>, if available.
		/// </summary>
		public Element ParentElement
		{
			get
			{
				return this.ParentNode == null ? null : this.ParentNode as Element;
			}
		}

		/// <summary>
		/// Gets the namespace Uri assocaited with the current node.
		/// </summary>
		/// <returns>an <see cref="System.String"/></returns>
		public override string NamespaceURI
		{
			// With no namespace stored, the namespace is resolved from xmlns-style attributes on
			// this element and its ancestors.
			get { return this.m_namespaceUri ?? Element.ResolveNamespaceUri(this); }
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal override void SetBaseUri(string value)
		{
			this.m_namespaceUri = value;
		}

		/// <summary>
		/// Gets the name of the node represented by the current instance. Read Only.
		/// </summary>
		/// <returns>a <see cref="System.String"/></returns>
		public override string NodeName
		{
			get 
			{ 
				// A null prefix yields the bare local name. Otherwise the prefix and the local
				// name are joined by a separator.
				return this.m_prefix == null 
					? this.m_localName 
					: this.m_prefix + StringTable2.GetString(1901543926) + this.m_localName; 
			}
		}
		
		/// <summary>
		/// Gets an list representing the child elements of the current instance.
		/// </summary>
		public ElementList ChildElements
		{
			get
			{
				ElementList result = new ElementList();
				foreach(Node child in this.ChildNodes)
				{
					if(child is Element)
					{
						result.Add(child as Element);
					}
				}
				return result;
			}
		}
		
		/// <summary>
		/// Gets the concatenation of the text nodes enumerated for the current instance, if available.
		/// </summary>
		public override string TextContent
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach(Node node in DomHelper.EnumeratePreceding(this))
				{
					if(node is Text)
					{
						sb.Append((node as Text).Data);
					}
				}
				return sb.ToString(); 
			}
			set 
			{
				// A null or empty value removes all children and adds no empty text node.
				Text text = string.IsNullOrEmpty(value) ? null : new Text(this.OwnerDocument, value);
				this.ReplaceAllChildren(text);
			}
		}

		internal string GetTextContent()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Node node in DomHelper.EnumerateAncestors(this))
			{
				if (node is Text)
				{
					sb.Append((node as Text).Data);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Builds the markup of the current element and the nodes that follow it within the element.
		/// </summary>
		/// <returns>a <see cref="System.String"/></returns>
		internal string GetFormattedMarkup()
		{
			StringBuilder sb = new StringBuilder();
			XmlNodeFormatter formatter = XmlNodeFormatter.Instance;
			Element parent = this.ParentNode as Element;
			foreach(Node child in DomHelper.EnumerateFollowing(this))
			{
				if (child is CharacterData)
				{
					CharacterData text = (CharacterData)child;
					Node parentNode = text.ParentNode;
					if (parentNode != null && (parentNode.GetFlags() & 4) == 4)
					{
						sb.Append(formatter.FormatCharacterData(text));
					}
					else
					{
						sb.Append(formatter.FormatEscapedCharacterData(text));
					}
				}
				else if (child is Element)
				{
					Element el = (Element)child;
					int flags = el.GetFlags();

					bool inheritedWhitespace = (flags & 1) == 1;

					sb.Append(formatter.FormatElementOpenTag(el, inheritedWhitespace));

					if (!inheritedWhitespace && (flags & 8) == 8)
					{
						if (el.FirstChild is Text)
						{
							Text firstText = (Text)el.FirstChild;
							if (StringUtil.HasCharAt(firstText.Data, '\n', 0))
							{
								sb.Append('\n');
							}
						}
					}

					if (!child.HasChildNodes)
					{
						sb.Append(formatter.FormatElementStartTag(el, inheritedWhitespace));
					}
				}
				if(!child.HasChildNodes && child.NextSibling == null)
				{
					for(Element ancestor = child.ParentNode as Element; ancestor != parent; ancestor = ancestor.NextSibling == null ? ancestor.ParentNode as Element : parent)
					{
						sb.Append(formatter.FormatElementStartTag(ancestor, (ancestor.GetFlags() & 1) == 1));
					}
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Retrieves the value of the attribute specified, if available.
		/// </summary>
		/// <param name="name">the attribute to retrieve.</param>
		/// <returns>a <see cref="System.String"/> representing the value of the attribute specified; otherwise, return null.</returns>
		public string GetAttribute(string name)
		{
			string result = null;

			// In this namespace the name is normalized before lookup. HasAttribute, SetAttribute
			// and RemoveAttribute do the same, so all four agree on the key.
			if (StringUtil.EqualsOrdinal(this.m_namespaceUri, XbrlNames2.XbrlToken21))
			{
				name = StringUtil.LowerFirstUpperChar(name);
			}
			Attr attr = this.m_attributes.GetNamedItem(name);
			if(attr != null)
			{
				result = attr.Value;
			}

			return result;
		}

		/// <summary>
		/// Retrieves the value of the attibute specfied by local name and namespace, if available.
		/// </summary>
		/// <param name="namespaceURI">the namespace Uri</param>
		/// <param name="localName">the local attribute name</param>
		/// <returns>a <see cref="System.String"/> representing the value of the attribute specified; otherwise, return null.</returns>
		public string GetAttributeNS(string namespaceURI, string localName)
		{
			string result = null;
			// An empty namespace is treated as null so that it matches attributes stored without a
			// namespace.
			if (string.IsNullOrEmpty(namespaceURI))
			{
				namespaceURI = null;
			}

			Attr attr = this.m_attributes.GetNamedItemNS(namespaceURI, localName);
			if(attr != null)
			{
				result = attr.Value;
			}

			return result;
		}

		/// <summary>
		/// Provides an indication whether or not the element contains the specified attribute.
		/// </summary>
		/// <param name="name">the name of the attribute to check for existence</param>
		/// <returns>true if the attribute exists, otherwise false</returns>
		public bool HasAttribute(string name)
		{
			if (StringUtil.EqualsOrdinal(this.m_namespaceUri, XbrlNames2.XbrlToken21))
			{
				name = StringUtil.LowerFirstUpperChar(name);
			}
			return !(m_attributes.GetNamedItem(name) == null);
		}

		/// <summary>
		/// Provides an indication whether or not the element contains the specified attribute by namespace and local name.
		/// </summary>
		/// <param name="namespaceURI">the namespace Uri</param>
		/// <param name="localName">the local attribute name</param>
		/// <returns>true if the attribute exists, otherwise false</returns>
		public bool HasAttributeNS(string namespaceURI, string localName)
		{
			if (string.IsNullOrEmpty(namespaceURI))
			{
				namespaceURI = null;
			}

			return !(m_attributes.GetNamedItemNS(namespaceURI, localName) == null);
		}

		/// <summary>
		/// Sets the specified attribute with the specified value.
		/// </summary>
		/// <param name="name">the name of the attribute to set</param>
		/// <param name="value">the value of the attribute</param>
		public void SetAttribute(string name, string value)
		{
			// A null value removes the attribute and does not store a null.
			if (value != null)
			{
				if (StringUtil.EqualsOrdinal(this.m_namespaceUri, XbrlNames2.XbrlToken21))
				{
					name = StringUtil.LowerFirstUpperChar(name);
				}
				this.m_attributes.SetNamedItem(new Attr(name, value));
			}
			else
			{
				this.RemoveAttribute(name);
			}
		}

		/// <summary>
		/// Sets the value of the attribute specified by namespace and qualified name.
		/// </summary>
		/// <param name="namespaceURI">the namespace Uri</param>
		/// <param name="qualifiedName">the qualified name of the attribute</param>
		/// <param name="value">the value to set the attribute to</param>
		public void SetAttributeNS(string namespaceURI, string qualifiedName, string value)
		{
			if (value != null)
			{
				string prefix, localName;
				// Parsing may change namespaceURI through the ref argument, and the stored
				// attribute uses the resulting value.
				PrefixedNameParser.ParsePrefixedName(qualifiedName, ref namespaceURI, out prefix, out localName);
				this.m_attributes.SetNamedItemNS(new Attr(prefix, localName, value, namespaceURI));
			}
			else
			{
				this.RemoveAttributeNS(namespaceURI, qualifiedName);
			}
		}

		/// <summary>
		/// Removes the specified attribute by name.
		/// </summary>
		/// <param name="name">the name of the attribute to remove</param>
		/// <returns>true if the attribute was removed, otherwise false</returns>
		public bool RemoveAttribute(string name)
		{
			if (StringUtil.EqualsOrdinal(this.m_namespaceUri, XbrlNames2.XbrlToken21))
			{
				name = StringUtil.LowerFirstUpperChar(name);
			}
			return !(m_attributes.RemoveAttributeByName(name) == null);
		}

		/// <summary>
		/// Removes the specified attribute by qualified name and namespace.
		/// </summary>
		/// <param name="namespaceURI">the namespace Uri</param>
		/// <param name="localName">the local name of the attribute</param>
		/// <returns>true if the attribute was removed, otherwise false</returns>
		public bool RemoveAttributeNS(string namespaceURI, string localName)
		{
			if (string.IsNullOrEmpty(namespaceURI))
			{
				namespaceURI = null;
			}
			return !(m_attributes.RemoveAttributeByNamespace(namespaceURI, localName) == null);
		}

		/// <summary>
		/// A declaration on the element itself wins. Otherwise resolution moves up to the parent
		/// for the same prefix, or for the default namespace when the prefix is null.
		/// </summary>
		internal static string ResolveNamespaceUri(Element element)
		{
			string prefix = element.Prefix;
			bool defaultNamespaceFound = false;
			string namespaceUri = string.Empty;

			if (prefix == null)
			{
				defaultNamespaceFound = Element.FindDefaultNamespaceAttribute(element, out namespaceUri);
			}
			else
			{
				defaultNamespaceFound = Element.FindNamespaceAttribute(element, prefix, out namespaceUri);
			}

			if (!defaultNamespaceFound && element.ParentElement != null)
			{
				namespaceUri = Element.ResolveNamespaceUriForPrefix(element.ParentElement, prefix);
			}

			return namespaceUri;
		}

		internal static string ResolveNamespaceUriForPrefix(Element element, string prefix)
		{
			string namespaceUri = element.NamespaceURI;
			string nsPrefix = element.Prefix;

			// The parent's own namespace is reused only when it is non-empty and its prefix equals
			// the one sought. Otherwise its declarations are searched and the walk continues
			// upward.
			if (string.IsNullOrEmpty(namespaceUri) || 
				!string.Equals(nsPrefix, prefix))
			{
				bool defaultNamespaceFound = false;
				if (prefix == null)
				{
					defaultNamespaceFound = Element.FindDefaultNamespaceAttribute(element, out namespaceUri);
				}
				else
				{
					defaultNamespaceFound = Element.FindNamespaceAttribute(element, prefix, out namespaceUri);
				}

				if (!defaultNamespaceFound && element.ParentElement != null)
				{
					namespaceUri = Element.ResolveNamespaceUriForPrefix(element.ParentElement, prefix);
				}
			}

			return namespaceUri;
		}

		/// <summary>
		/// Returns true on the first matching declaration even when its value is empty. The empty
		/// value is reported as null, and the upward search stops there.
		/// </summary>
		internal static bool FindNamespaceAttribute(Element element, string prefix, out string namespaceUri)
		{
			foreach (Attr attr in element.Attributes)
			{
				if (string.Equals(attr.NamespaceUri, XbrlNames2.XbrlToken22) &&
				    string.Equals(attr.Prefix, XbrlNames2.XbrlToken27) &&
				    attr.LocalName.Equals(prefix))
				{
					string value = attr.Value;
					if (string.IsNullOrEmpty(value))
					{
						value = null;
					}
					namespaceUri = value;
					return true;
				}
			}
			namespaceUri = null;
			return false;
		}

		/// <summary>
		/// Matches an unprefixed declaration attribute. An empty value again gives null and ends
		/// the search.
		/// </summary>
		internal static bool FindDefaultNamespaceAttribute(Element element, out string namespaceUri)
		{
			foreach (Attr attr in element.Attributes)
			{
				if (attr.Prefix == null &&
				    attr.LocalName.Equals(XbrlNames2.XbrlToken27))
				{
					string value = attr.Value;
					if (string.IsNullOrEmpty(value))
					{
						value = null;
					}
					namespaceUri = value;
					return true;
				}
			}
			namespaceUri = null;
			return false;
		}

		internal override Node CloneNode(bool deep)
		{
			// The clone keeps this element's flags, name parts and stored namespace.
			Element node = new Element(this.OwnerDocument, this.m_localName, this.m_prefix, this.m_namespaceUri, this.GetFlags());
			this.CopyStateTo(node, deep);
			return node;
		}
		
		internal void CopyStateTo(Element clone, bool deep)
		{
			this.CopyPropertiesTo(clone, deep);

			// Each attribute is copied into a new Attr, so editing the clone's attributes leaves
			// the source unchanged.
			foreach (Attr attr in this.m_attributes)
			{
				Attr replica = new Attr(attr.Prefix, attr.LocalName, attr.Value, attr.NamespaceUri);
				clone.m_attributes.AddAttribute(replica);
			}
		}
	}
}
