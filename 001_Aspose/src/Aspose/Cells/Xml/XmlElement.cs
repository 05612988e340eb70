/*
 * Models an element node: a name, an attribute collection created on first need, and child nodes
 * kept in the ring that XmlNode manages. Attribute lookups check _attrs first, so asking for a
 * missing attribute allocates nothing. SetAttribute goes through Attributes and creates the
 * collection. WriteTo emits the start tag and each attribute, then either an end tag alone or the
 * children followed by a full end tag.
 */
namespace Aspose.Cells.Xml
{
    using Aspose.Cells.Internal.Porting;

    internal class XmlElement : XmlNode
    {
        /// <summary>
        /// Null until Attributes is first read; RemoveAll sets it back to null.
        /// </summary>
        internal XmlAttributeCollection _attrs;

        public XmlElement(XmlNode parent) : base(parent, XmlNodeType.Element)
        {
        }

        public string GetAttribute(string name)
        {
            // Checking the field rather than Attributes avoids creating an empty collection just
            // to answer a lookup.
            if (this._attrs == null)
            {
                return null;
            }
            XmlAttribute attribute = this.Attributes[name];
            if (attribute != null)
            {
                return attribute.Value;
            }
            return null;
        }

        public string GetAttribute(string name, string namespaceURI)
        {
            if (this._attrs == null)
            {
                return null;
            }
            // Matching by name and namespace is left to the collection's two-key indexer.
            XmlAttribute attribute = this.Attributes[name, namespaceURI];
            if (attribute != null)
            {
                return attribute.Value;
            }
            return null;
        }

        public XmlAttribute GetAttributeNode(string name)
        {
            if (this._attrs == null)
            {
                return null;
            }
            XmlAttribute attribute = this.Attributes[name];
            if (attribute != null)
            {
                return attribute;
            }
            return null;
        }

        public void RemoveAttribute(string name)
        {
            if (this._attrs != null)
            {
                // Compares the full qualified Name, so "r" does not remove "x:r", and only the
                // first match is removed.
                for (int i = 0; i < this._attrs.Count; i++)
                {
                    if (this._attrs[i].Name == name)
                    {
                        this._attrs.RemoveAt(i);
                        return;
                    }
                }
            }
        }

        public virtual void SetAttribute(string name, string value)
        {
            // Looks up by full name. If the attribute is absent, a new one is added; if present,
            // only its Value changes, so this method adds no second copy.
            XmlAttribute attributeNode = this.GetAttributeNode(name);
            if (attributeNode == null)
            {
                attributeNode = new XmlAttribute(null);
                attributeNode.Name = name;
                attributeNode.Value = value;
                this.Attributes.Add(attributeNode);
            }
            else
            {
                attributeNode.Value = value;
            }
        }

        public override void WriteContentTo(XmlTextWriter w)
        {
            XmlNode parent = this.FirstChild;
            while (parent != null)
            {
                parent.WriteTo(w);
                parent = parent.NextSibling;
            }
        }

        public override void WriteTo(XmlTextWriter w)
        {
            // The namespace argument is null, so only the prefix and local name reach the writer.
            w.WriteStartElement(this.Prefix, this.LocalName, null);
            if (this.HasAttributes)
            {
                XmlAttributeCollection attributes = this.Attributes;
                for (int i = 0; i < attributes.Count; i++)
                {
                    attributes[i].WriteTo(w);
                }
            }
            // Only a childless element takes WriteEndElement; any child, even an empty text node,
            // leads to content plus WriteFullEndElement.
            if (this.IsEmpty)
            {
                w.WriteEndElement();
            }
            else
            {
                this.WriteContentTo(w);
                w.WriteFullEndElement();
            }
        }

        public override XmlAttributeCollection Attributes
        {
            get
            {
                if (this._attrs == null)
                {
                    this._attrs = new XmlAttributeCollection(this, 8);
                }
                return this._attrs;
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Counts only children; attributes don't affect it.
                return (this._LastChild == null);
            }
        }

        public bool HasAttributes
        {
            get
            {
                if (this._attrs == null)
                {
                    return false;
                }
                return (this._attrs.Count != 0);
            }
        }

        public override string InnerXml
        {
            get
            {
                return base.InnerXml;
            }
            set
            {
                // RemoveAll runs on an element, so setting InnerXml drops the attributes as well
                // as the children.
                base.RemoveAll();
                XmlTextReader reader = new XmlTextReader(value, false);
                XmlNode node = reader.ReadDomNode(this.Listenser, false);
                // Whatever ReadDomNode returns becomes the sole child, closed into a one-node ring
                // by linking to itself.
                this._LastChild = node;
                node._NextBrother = node;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
