/// <summary>
/// Holds a list of child configurables and maps it to and from an XML container element. The first
/// constructor fills the list from an AttributeEntry's array, object-array or key/value contents,
/// and LoadFromXml fills it from XML. ToXml writes the entry's element with a container named after
/// ContainerKind. Current is rebuilt from the children on every read, under the lock from GetLock,
/// so ToXml and GetAttributes see the present child list.
/// </summary>
internal sealed class TextNode2 : XmlContainerBinding, INodeCollection, IConfigurable, IXmlNodeAccess, IChildCollection, System.Collections.Generic.IEnumerable<IConfigurable>, System.Collections.IEnumerable
{
	private ContainerKind nodeRange = ContainerKind.Ordered;

	public TextNode2(AttributeEntry entry, IXmlElementAccessor accessor) : base(entry, accessor, false)
	{
		// Only Array and Simple entries are accepted; anything else throws ArgumentException
		// before any child is added.
		if (entry.GetKind() != MatchResult2.Array && entry.GetKind() != MatchResult2.Simple)
		{
			throw new System.ArgumentException(StringTable5.Lookup(-844225252));
		}
		SettingValue item;
		int i;
		int i2;
		int i3;
		var array = entry.GetValue().GetArray();
		var array2 = entry.GetValue().GetObjectArray();
		var array3 = entry.GetValue().GetDictionaryPairs();
		// Only the first non-null source is read, in the order array, object array, then
		// dictionary pairs; each earlier branch returns.
		if (array != null)
		{
			for (i = 0; i < array.Length; i++)
			{
				item = array[i];
				if (item.IsObject())
				{
					AttributeEntry child = item.GetObject();
					Append(XmlBinding.Create(child, accessor));
				}
				else if (item.IsPair())
				{
					var pair = item.GetPair();
					// A key such as 'p:name' gives prefix p and local name name, with
					// LookupPrefix(p) as the third field. A key without ':' makes text[1] throw
					// IndexOutOfRangeException. Pairs bind through Header(), not accessor.
					var text = pair.Key.ToString().Split(new char[] { ':' });
					var pairEntry = new AttributeEntry(text[0], text[1], Header().LookupPrefix(text[0]), pair.Value);
					Append(XmlBinding.Create(pairEntry, Header()));
				}
				else if (item.IsDictionary())
				{
					// Each dictionary becomes one grouped child: its pairs are split like single
					// pairs and wrapped in an entry with fixed names.
					var entries = new AttributeEntry[item.GetDictionary().Count];
					var index = 0;
					foreach (var current in item.GetDictionary())
					{
						var text2 = current.Key.ToString().Split(new char[] { ':' });
						var dictionaryEntry = new AttributeEntry(text2[0], text2[1], Header().LookupPrefix(text2[0]), current.Value);
						entries[index++] = dictionaryEntry;
					}
					var groupEntry = new AttributeEntry(StringTable5.Lookup(-844225232), StringTable5.Lookup(-844686993), StringTable5.Lookup(-844225082), entries);
					Append(XmlBinding.Create(groupEntry, Header()));
				}
				else
				{
					// Scalars are formatted and appended as a text child named with the fixed item
					// name; SetName renames nothing.
					SetName(XmlBinding.FormatValue(item));
				}
			}
			return;
		}
		if (array2 != null)
		{
			for (i2 = 0; i2 < array2.Length; i2++)
			{
				var objectEntry = array2[i2];
				Append(XmlBinding.Create(objectEntry, accessor));
			}
			return;
		}
		if (array3 != null)
		{
			for (i3 = 0; i3 < array3.Length; i3++)
			{
				var pair2 = array3[i3];
				var text3 = pair2.Key.ToString().Split(new char[] { ':' });
				var pairEntry2 = new AttributeEntry(text3[0], text3[1], Header().LookupPrefix(text3[0]), pair2.Value);
				Append(XmlBinding.Create(pairEntry2, Header()));
			}
		}
	}

	public TextNode2(AttributeEntry entry, IXmlElementAccessor accessor, ContainerKind kind) : this(entry, accessor)
	{
		SetNodeRange(kind);
	}

	public TextNode2(IXmlElementAccessor accessor) : base(accessor, false)
	{
	}

	public TextNode2(System.Xml.XmlNode xmlNode, IXmlElementAccessor accessor) : base(xmlNode, accessor, false)
	{
	}

	private bool HasExtraAttributes(System.Xml.XmlNode xmlNode)
	{
		var num = 0;
		if (xmlNode.Attributes != null)
		{
			foreach (System.Xml.XmlAttribute xmlAttribute in xmlNode.Attributes)
			{
				if (xmlAttribute.LocalName != StringTable5.Lookup(-844722838))
				{
					num++;
				}
			}
		}
		return num > 0;
	}

	public override System.Xml.XmlNode ToXml()
	{
		var entry = Current();
		// Serializing needs a non-empty entry, and Current() rebuilds that entry from the children
		// before this check.
		if (entry == AttributeEntry.GetEmpty())
		{
			throw new System.InvalidOperationException(StringTable5.Lookup(-844225036));
		}
		var xmlElement = XmlBinding.GetDocument().CreateElement(entry.GetPrefix(), entry.GetLocalName(), entry.GetNamespaceUri());
		// The container goes under the element AppendTo returns, while xmlElement is what gets
		// returned.
		var parentElement = AppendTo(xmlElement);
		System.Xml.XmlElement containerElement;
		// The container's local name is one of three fixed names chosen by ContainerKind, and
		// Header().GetLocalName() fills CreateElement's namespace URI argument. An undefined kind
		// throws.
		switch (GetNodeRange())
		{
		case ContainerKind.Unordered:
			containerElement = XmlBinding.GetDocument().CreateElement(Header().GetPrefix(), StringTable5.Lookup(-844225134), Header().GetLocalName());
			break;
		case ContainerKind.Ordered:
			containerElement = XmlBinding.GetDocument().CreateElement(Header().GetPrefix(), StringTable5.Lookup(-844225128), Header().GetLocalName());
			break;
		case ContainerKind.Alternative:
			containerElement = XmlBinding.GetDocument().CreateElement(Header().GetPrefix(), StringTable5.Lookup(-844740074), Header().GetLocalName());
			break;
		default:
			throw new System.ArgumentOutOfRangeException();
		}
		foreach (IConfigurable child in ToArray())
		{
			var childEntry = child.Current();
			// Struct children named with the header prefix plus a fixed suffix go in unwrapped;
			// children with an empty entry are skipped.
			if (child.Footer() == MatchResult2.Struct && childEntry.GetQualifiedName() == Header().GetPrefix() + StringTable5.Lookup(-844225106))
			{
				containerElement.AppendChild(child.ToXml());
			}
			else if (childEntry != AttributeEntry.GetEmpty())
			{
				var childNode = child.ToXml();
				// A child that already serializes to an item element is added as is; any other
				// child is serialized into a new item element.
				if (childNode.LocalName == StringTable5.Lookup(-844686993))
				{
					containerElement.AppendChild(childNode);
				}
				else
				{
					var itemElement = XmlBinding.GetDocument().CreateElement(Header().GetPrefix(), StringTable5.Lookup(-844686993), Header().GetLocalName());
					itemElement.AppendChild(child.ToXml());
					containerElement.AppendChild(itemElement);
				}
			}
		}
		parentElement.AppendChild(containerElement);
		return xmlElement;
	}

	public override void LoadFromXml(System.Xml.XmlNode xmlNode)
	{
		if (!MatchesXml(xmlNode))
		{
			throw new System.ArgumentException(StringTable5.Lookup(-844225100));
		}
		var sourceNode = ReadFromNode(xmlNode);
		// The container is the first element child of the node ReadFromNode returns; if there is
		// no element child, it stays FirstChild.
		System.Xml.XmlNode container = sourceNode.FirstChild;
		foreach (System.Xml.XmlNode candidate in sourceNode.ChildNodes)
		{
			if (candidate.NodeType != System.Xml.XmlNodeType.Element)
			{
				continue;
			}
			container = candidate;
			break;
		}
		foreach (System.Xml.XmlNode child in container.ChildNodes)
		{
			// Text directly inside the container becomes a text child named after the container,
			// copying the container's qualifier attribute if present.
			if (child.NodeType == System.Xml.XmlNodeType.Text)
			{
				var textNode = new XmlTextNode(new AttributeEntry(container.Prefix, container.LocalName, container.NamespaceURI, (SettingValue)child.InnerText), Header());
				var xmlAttribute = container.Attributes[AttributeEntry.GetQualifier().GetQualifiedName()];
				if (xmlAttribute != null)
				{
					textNode.Current(new AttributeEntry(AttributeEntry.GetQualifier(), new SettingValue(xmlAttribute.Value)));
				}
				Append(textNode);
				continue;
			}
			if (child.NodeType == System.Xml.XmlNodeType.Element)
			{
				// An element holding text becomes a text child with its own name and InnerText,
				// keeping its qualifier attribute if present.
				if (child.FirstChild != null && child.FirstChild.NodeType == System.Xml.XmlNodeType.Text)
				{
					var textNode2 = new XmlTextNode(new AttributeEntry(child.Prefix, child.LocalName, child.NamespaceURI, (SettingValue)child.InnerText), Header());
					var xmlAttribute2 = child.Attributes[AttributeEntry.GetQualifier().GetQualifiedName()];
					if (xmlAttribute2 != null)
					{
						textNode2.Current(new AttributeEntry(AttributeEntry.GetQualifier(), new SettingValue(xmlAttribute2.Value)));
					}
					Append(textNode2);
				}
				else if (child.ChildNodes.Count == 1 && child.FirstChild.LocalName != StringTable5.Lookup(-844764663))
				{
					Append(XmlBinding.Create(child.FirstChild, Header()));
				}
				else if (child.ChildNodes.Count > 0 || HasExtraAttributes(child))
				{
					Append(XmlBinding.Create(child, Header()));
				}
			}
		}
		// The kind comes from the container's name; an unknown name throws after the children
		// above have already been appended.
		var localName = container.LocalName;
		if (localName == StringTable5.Lookup(-844225128))
		{
			SetNodeRange(ContainerKind.Ordered);
		}
		else if (localName == StringTable5.Lookup(-844225134))
		{
			SetNodeRange(ContainerKind.Unordered);
		}
		else if (localName == StringTable5.Lookup(-844740074))
		{
			SetNodeRange(ContainerKind.Alternative);
		}
		else
		{
			throw new System.ArgumentException(StringTable5.Lookup(-844224952));
		}
		// The stored value is an empty array; Current() fills it from the children when it is
		// read.
		SetCurrent(new AttributeEntry(xmlNode.Prefix, xmlNode.LocalName, xmlNode.NamespaceURI, new SettingValue(new SettingValue[0])));
	}

	public override bool MatchesXml(System.Xml.XmlNode xmlNode)
	{
		if (xmlNode == null)
		{
			return false;
		}
		// When HasMatchingChild holds, the result is whether the child found by the header prefix
		// plus a fixed suffix matches, checked recursively; a missing child yields false.
		if (HasMatchingChild(xmlNode))
		{
			if (MatchesXml(XmlBinding.FindChild(xmlNode.FirstChild, Header().GetPrefix() + StringTable5.Lookup(-844224914))))
			{
				return true;
			}
			return false;
		}
		// Otherwise only elements with a child named by the header's GetOuterXml, GetValue or
		// GetAttribute name match.
		if (xmlNode.NodeType == System.Xml.XmlNodeType.Element && (XmlBinding.FindChild(xmlNode, Header().GetOuterXml()) != null || XmlBinding.FindChild(xmlNode, Header().GetValue()) != null || XmlBinding.FindChild(xmlNode, Header().GetAttribute()) != null))
		{
			return true;
		}
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override MatchResult2 Footer()
	{
		return MatchResult2.Array;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override AttributeEntry Current()
	{
		var syncRoot = GetLock();
		bool flag = false;
		try
		{
			System.Threading.Monitor.Enter(syncRoot, ref flag);
			var array = new SettingValue[Count()];
			var num = 0;
			foreach (IConfigurable current in this)
			{
				var entry = current.Current();
				// Children named by the header's GetInnerText, GetAttribute or GetXPath names
				// contribute their bare value; every other child becomes a pair of its qualified
				// name and value.
				array[num++] = (entry.GetQualifiedName() == Header().GetInnerText() || entry.GetQualifiedName() == Header().GetAttribute() || entry.GetQualifiedName() == Header().GetXPath()) ? entry.GetValue() : new SettingValue(new System.Collections.Generic.KeyValuePair<string, SettingValue>(entry.GetQualifiedName(), entry.GetValue()));
			}
			// The new entry is built from the base entry plus this array, stored, and read back
			// while the lock is still held.
			SetCurrent(new AttributeEntry(base.Current(), new SettingValue(array)));
			return base.Current();
		}
		finally
		{
			if (flag)
			{
				System.Threading.Monitor.Exit(syncRoot);
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ContainerKind GetNodeRange()
	{
		return this.nodeRange;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetNodeRange(ContainerKind kind)
	{
		this.nodeRange = kind;
	}

	public void SetName(string text)
	{
		IConfigurable item = new XmlTextNode(CreateItemEntry(Header(), text), Header());
		Append(item);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public SettingValue[] GetAttributes()
	{
		return Current().GetValue().GetArray();
	}

	private static AttributeEntry CreateItemEntry(IXmlElementAccessor accessor, string value)
	{
		return new AttributeEntry(accessor.GetPrefix(), StringTable5.Lookup(-844686993), accessor.GetLocalName(), new SettingValue(value));
	}
}
