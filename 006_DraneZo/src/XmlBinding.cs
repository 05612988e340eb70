/*
 * A base for objects that hold a current attribute name and a lock-guarded list of attribute
 * entries, tied to an owning element accessor. ReadFromNode fills the list from an XML node, taken
 * either from a matching child's attributes and children or from one attribute, and routes each
 * entry through the validating add method. AppendTo writes the entries back, either as a single
 * attribute or as nested elements whose inner element is returned for further content. The Create
 * overloads map node or entry kinds to concrete subclasses. All instances share one static
 * document that creates new nodes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

internal abstract class XmlBinding : IConfigurable, IXmlNodeAccess
{
    /// <summary>
    /// Never null when an owner is given. When none is given and that is allowed, it falls back to
    /// this object cast to IXmlElementAccessor.
    /// </summary>
    protected readonly IXmlElementAccessor ownerElement;

    private AttributeEntry currentName;

    /// <summary>
    /// Guarded by syncRoot in Items, the adding Current overload and Title. IsEnabled reads Count
    /// without the lock.
    /// </summary>
    private readonly List<AttributeEntry> items = new List<AttributeEntry>();

    private readonly object syncRoot = new object();

    /// <summary>
    /// Shared by every instance and created once in the static constructor. AppendTo uses it to
    /// create attributes and elements.
    /// </summary>
    private static readonly DocumentHolder document;

    public abstract XmlNode ToXml();

    public abstract void LoadFromXml(XmlNode elem);

    public abstract bool MatchesXml(XmlNode elem);

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract MatchResult2 Footer();

    public override string ToString()
    {
        return Current().dhtd() + StringTable5.Lookup(-844756260) + Current().dhte();
    }

    /// <summary>
    /// The chained constructor runs first, so ownerElement is set before the prefix check. The
    /// entry's namespace is registered on the owner only when its prefix is not yet known.
    /// </summary>
    protected XmlBinding(AttributeEntry qName, IXmlElementAccessor owner, bool allowNoOwner = false)
        : this(owner, allowNoOwner)
    {
        if (ownerElement.LookupPrefix(qName.dhsu()) == null)
        {
            ownerElement.__n0b5d63a4a311fcce2ec6bead(qName.dhsu(), qName.dhsx());
        }
        currentName = qName;
    }

    protected XmlBinding(IXmlElementAccessor owner, bool allowNoOwner = false)
    {
        // Throws unless a missing owner was explicitly allowed.
        if (owner == null && !allowNoOwner)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844224911));
        }
        currentName = AttributeEntry.dhss();
        ownerElement = ((owner == null) ? (this as IXmlElementAccessor) : owner);
    }

    protected object GetLock()
    {
        return syncRoot;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public IXmlElementAccessor Header()
    {
        return ownerElement;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public virtual AttributeEntry Current()
    {
        return currentName;
    }

    protected virtual void SetCurrent(AttributeEntry name)
    {
        currentName = name;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public AttributeEntry[] Items()
    {
        // Returns a snapshot copy, so callers can iterate it while the list changes. Title depends
        // on this to remove entries inside its loop.
        lock (syncRoot)
        {
            return items.ToArray();
        }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled()
    {
        return items.Count > 0;
    }

    /// <summary>
    /// Checks run in a fixed order: the CanAdd hook, the dhth flag, duplicates, and then the rules
    /// for the dhst entry. For example, adding dhst to [dhst] fails at the duplicate check, while
    /// adding any other entry fails at the single-dhst rule.
    /// </summary>
    public void Current(AttributeEntry newAttribute)
    {
        lock (syncRoot)
        {
            if (!CanAdd(newAttribute))
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844225018));
            }
            if (newAttribute.dhth())
            {
                throw new ArgumentException(StringTable5.Lookup(-844224965));
            }
            if (items.IndexOf(newAttribute) >= 0)
            {
                throw new ArgumentException(StringTable5.Lookup(-844224814));
            }
            // The dhst entry can only be the first entry in the list.
            if (newAttribute == AttributeEntry.dhst() && items.Count > 0)
            {
                throw new ArgumentException(StringTable5.Lookup(-844224781));
            }
            // Once the list is exactly [dhst], it accepts nothing more.
            if (items.Count == 1 && items[0] == AttributeEntry.dhst())
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844224877));
            }
            if (items.Contains(newAttribute))
            {
                throw new ArgumentException(StringTable5.Lookup(-844224664));
            }
            items.Add(newAttribute);
        }
    }

    /// <summary>
    /// Removes only the first entry whose dhtd equals name, and does nothing when none matches. The
    /// nested lock taken in Items does not deadlock, because C# locks are reentrant on the same
    /// thread.
    /// </summary>
    public void Title(string name)
    {
        lock (syncRoot)
        {
            AttributeEntry[] array = Items();
            for (int num = 0; num < array.Length; num++)
            {
                AttributeEntry entry = array[num];
                if (entry.dhtd() == name)
                {
                    items.Remove(entry);
                    return;
                }
            }
        }
    }

    protected static XmlDocument GetDocument()
    {
        return document;
    }

    /// <summary>
    /// Returns the node from which reading continues, which is elem itself in the single-attribute
    /// case.
    /// </summary>
    protected virtual XmlNode ReadFromNode(XmlNode elem)
    {
        XmlNode xmlNode = elem;
        if (HasMatchingChild(elem))
        {
            // FindChild compares plain child names, so the GetXPath value is matched as a name and
            // is not evaluated. In the attribute-marked shape the lookup finds nothing and elem is
            // read directly.
            XmlNode node = FindChild(elem, Header().GetXPath()) ?? elem;
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    // Attributes with this one prefix are skipped. Each of the others becomes an
                    // entry with its prefix, local name, namespace and value.
                    if (attribute.Prefix != StringTable5.Lookup(-844732482))
                    {
                        AttributeEntry entry = new AttributeEntry(attribute.Prefix, attribute.LocalName, attribute.NamespaceURI, (SettingValue)attribute.Value);
                        Current(entry);
                    }
                }
            }
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // The continuation child is returned rather than converted. If there are several,
                // the last one wins.
                if (childNode.NodeType == XmlNodeType.Element && childNode.Name == Header().__nd80ffea19c35b4c842908ef4())
                {
                    xmlNode = childNode;
                    continue;
                }
                // Create throws for kinds it does not recognize, so such a child aborts the read.
                // A null result is skipped.
                IConfigurable child = Create(childNode, Header());
                if (child != null)
                {
                    Current(child.Current());
                }
            }
            // Reaching this point without finding the continuation child is rejected.
            if (xmlNode == elem)
            {
                throw new ArgumentException(StringTable5.Lookup(-844224731));
            }
        }
        else
        {
            // In the other shape only the single attribute named by dhst's dhtd is read, and it
            // becomes at most one entry.
            XmlAttribute xmlAttribute = elem.Attributes[AttributeEntry.dhst().dhtd()];
            if (xmlAttribute != null)
            {
                AttributeEntry entry = new AttributeEntry(AttributeEntry.dhst(), new SettingValue(xmlAttribute.Value));
                Current(entry);
            }
        }
        return xmlNode;
    }

    /// <summary>
    /// Accepts two shapes. In the first, a child named by GetXPath holds a child named by
    /// __nd80ffea19c35b4c842908ef4. In the second, the schema-type attribute has one specific value
    /// and that named child sits directly under node.
    /// </summary>
    protected bool HasMatchingChild(XmlNode node)
    {
        if (node != null && node.HasChildNodes && FindChild(node, Header().GetXPath()) != null && FindChild(FindChild(node, Header().GetXPath()), Header().__nd80ffea19c35b4c842908ef4()) != null)
        {
            return true;
        }
        if (node != null && node.Attributes != null && node.Attributes[Header().GetSchemaType()] != null && node.Attributes[Header().GetSchemaType()].Value == StringTable5.Lookup(-844224748) && FindChild(node, Header().__nd80ffea19c35b4c842908ef4()) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Hook for subclasses to refuse entries. A refusal throws InvalidOperationException before any
    /// other check runs.
    /// </summary>
    protected virtual bool CanAdd(AttributeEntry newAttribute)
    {
        return true;
    }

    /// <summary>
    /// Integers and doubles use the invariant culture, so the text does not depend on the thread's
    /// culture. Dates use a fixed format string, and any other kind falls back to ToString.
    /// </summary>
    protected static string FormatValue(SettingValue val)
    {
        if (val == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844224569));
        }
        if (val.IsString())
        {
            return val.ToString();
        }
        if (val.IsInt())
        {
            return val.GetInt().ToString(CultureInfo.InvariantCulture);
        }
        if (val.IsDouble())
        {
            return val.GetDouble().ToString(CultureInfo.InvariantCulture);
        }
        if (val.IsDate())
        {
            return val.GetDate().ToString(StringTable5.Lookup(-844224564));
        }
        return val.ToString();
    }

    /// <summary>
    /// The owner's node matcher decides the kind. Empty yields an EmptyNode3 built with false, and
    /// Invalid or any unlisted kind throws.
    /// </summary>
    public static IConfigurable Create(XmlNode attributeNode, IXmlElementAccessor attributesOwner)
    {
        switch (attributesOwner.GetNode().__naf79506a057d2d13d9217c3c(attributeNode))
        {
            case MatchResult2.Element:
                return new ElementNode8(attributeNode, attributesOwner);
            case MatchResult2.Text:
                return new TextNode2(attributeNode, attributesOwner);
            case MatchResult2.XmlText:
                return new XmlTextNode(attributeNode, attributesOwner);
            case MatchResult2.Empty:
                return new EmptyNode3(attributeNode, attributesOwner, false);
            case MatchResult2.Invalid:
            default:
                throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844224529));
        }
    }

    /// <summary>
    /// The entry itself decides the kind here. Empty returns null, which ReadFromNode and AppendTo
    /// both skip.
    /// </summary>
    public static IConfigurable Create(AttributeEntry qName, IXmlElementAccessor attributesOwner)
    {
        switch (qName.dhtg())
        {
            case MatchResult2.Element:
                return new ElementNode8(qName, attributesOwner);
            case MatchResult2.Text:
                return new TextNode2(qName, attributesOwner);
            case MatchResult2.XmlText:
                return new XmlTextNode(qName, attributesOwner);
            case MatchResult2.Empty:
                return null;
            case MatchResult2.Invalid:
            default:
                throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844224629));
        }
    }

    /// <summary>
    /// With no entries, elem is returned unchanged. A lone dhst entry becomes an attribute on elem.
    /// Otherwise an outer element holding each entry's XML is appended, and an empty inner element
    /// is added last and returned so callers write further content inside it.
    /// </summary>
    protected XmlElement AppendTo(XmlElement elem)
    {
        if (!IsEnabled())
        {
            return elem;
        }
        if (Items().Length == 1 && Items()[0] == AttributeEntry.dhst())
        {
            AttributeEntry entry = Items()[0];
            XmlAttribute newChild = GetDocument().CreateAttribute(entry.dhsu(), entry.dhta(), entry.dhsx());
            newChild.Value = entry.dhte().ToString();
            elem.Attributes.Append(newChild);
        }
        else
        {
            XmlElement xmlElement = GetDocument().CreateElement(Header().GetPrefix(), StringTable5.Lookup(-844764663), Header().GetLocalName());
            AttributeEntry[] array = Items();
            foreach (AttributeEntry name in array)
            {
                IConfigurable child = Create(name, Header());
                if (child != null)
                {
                    xmlElement.AppendChild(child.ToXml());
                }
            }
            elem.AppendChild(xmlElement);
            XmlElement xmlElement2 = GetDocument().CreateElement(Header().GetPrefix(), StringTable5.Lookup(-844755475), Header().GetLocalName());
            xmlElement.AppendChild(xmlElement2);
            elem = xmlElement2;
        }
        return elem;
    }

    /// <summary>
    /// Searches direct children only and returns the first one whose qualified Name matches
    /// exactly, or null. Node must not be null; HasMatchingChild checks this before calling.
    /// </summary>
    protected static XmlNode FindChild(XmlNode node, string nodeName)
    {
        if (node.HasChildNodes)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == nodeName)
                {
                    return childNode;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Runs once before the type is first used, so GetDocument always has a document to return.
    /// </summary>
    static XmlBinding()
    {
        document = new DocumentHolder();
    }
}
