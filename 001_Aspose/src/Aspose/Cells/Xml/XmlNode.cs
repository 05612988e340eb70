/*
 * Base for every node of the XML tree. Children form a circular singly linked list: _LastChild
 * points at the last child, each child's _NextBrother points at the next one, and the last child
 * points back to the first. So FirstChild is _LastChild._NextBrother, and appending needs no walk.
 * NextSibling, XmlNodeEnumerator and XmlNodeList stop at the parent's _LastChild, so the ring is
 * never walked twice. InnerText, InnerXml, OuterXml, ChildNodes and SelectSingleNode are built on
 * this ring and on the subclasses' WriteTo and WriteContentTo overrides.
 */
namespace Aspose.Cells.Xml
{
    using Aspose.Cells.Internal.Porting;
    using System;
    using System.Collections;
    using System.Text;

    internal abstract class XmlNode : IEnumerable, IDisposable
    {
        /// <summary>
        /// Set by AppendChild and InsertBefore; NextSibling depends on it, so a node with no parent
        /// reports no sibling.
        /// </summary>
        [CXXRawPointerMember]
        internal XmlNode ParentNode;
        /// <summary>
        /// Next child in the parent's ring. For the last child it is the first child, and a lone
        /// child points to itself.
        /// </summary>
        internal XmlNode _NextBrother;
        internal XmlNode _LastChild;
        internal XmlNodeType NodeType;
        internal string Prefix;
        internal string LocalName;
        internal string Value;
        /// <summary>
        /// Cache for Name, filled on first read and replaced by the Name setter. Direct writes to
        /// Prefix or LocalName, and Copy, leave it unchanged.
        /// </summary>
        internal string _Name;
        /// <summary>
        /// Copied onto the writer by InnerXml and OuterXml.
        /// </summary>
        internal bool EncodeMSChar;

        public XmlNode(XmlNode parent, XmlNodeType type)
        {
            this.ParentNode = parent;
            this.NodeType = type;
        }

        /// <summary>
        /// Disposes this node's children, then follows its own _NextBrother links until it reaches
        /// null or comes back to this node. Each sibling on the way is unlinked and has its
        /// children disposed, so calling this on a last child tears down the whole sibling ring.
        /// </summary>
        public void Dispose()
        {
            XmlNode node2;
            if (this._LastChild != null)
            {
                this._LastChild.Dispose();
            }
            this._LastChild = null;
            XmlNode node = this._NextBrother;
            this._NextBrother = null;
            // Stopping on reaching this node again ends the walk round a closed ring. node2 is
            // read before the link is nulled.
            for (; (node != null) && (node != this); node = node2)
            {
                if (node._LastChild != null)
                {
                    node._LastChild.Dispose();
                    node._LastChild = null;
                }
                node2 = node._NextBrother;
                node._NextBrother = null;
            }
            GC.SuppressFinalize(this);
        }

        public XmlNode AppendChild(XmlNode node)
        {
            node.ParentNode = this;
            if (this._LastChild != null)
            {
                // Splices the node in after the current last child. With children A and B (B links
                // to A), appending C gives B→C and C→A, and C becomes _LastChild.
                XmlNode brother = this._LastChild._NextBrother;
                node._NextBrother = brother;
                this._LastChild._NextBrother = node;
                this._LastChild = node;
                return node;
            }
            // A first child forms a one-node ring by linking to itself.
            node._NextBrother = node;
            this._LastChild = node;
            return node;
        }

        internal void RemoveChildren()
        {
            // Nulls each link right after reading it. The first child's link is cleared first, so
            // when the walk comes back round it reads null and stops. Example: A→B→C→A visits A, B
            // and C, then reads A's cleared link and ends. The removed children keep their
            // ParentNode.
            XmlNode node = this.FirstChild;
            XmlNode node2 = null;
            while (node != null)
            {
                node2 = node._NextBrother;
                node._NextBrother = null;
                node = node2;
            }
            this._LastChild = null;
        }

        public virtual void RemoveAll()
        {
            this.RemoveChildren();
            // Only elements have attributes, so only elements lose them here.
            if (this.NodeType == XmlNodeType.Element)
            {
                ((XmlElement) this)._attrs = null;
            }
        }

        private void AppendChildText(StringBuilder builder)
        {
            for (XmlNode node = this.FirstChild; node != null; node = node.NextSibling)
            {
                // Recurses into any node that has children and takes text only from childless Text
                // nodes, so the result joins every text descendant in document order.
                if (node.FirstChild == null)
                {
                    if (node.NodeType == XmlNodeType.Text)
                    {
                        builder.Append(node.InnerText);
                    }
                }
                else
                {
                    node.AppendChildText(builder);
                }
            }
        }

        public XmlNode InsertBefore(XmlNode newChild, XmlNode refChild)
        {
            // A null reference means append at the end.
            if (refChild == null)
            {
                return this.AppendChild(newChild);
            }
            // Inserting a node before itself changes nothing.
            if (newChild == refChild)
            {
                return newChild;
            }
            if (this._LastChild == null)
            {
                this.AppendChild(newChild);
            }
            else
            {
                // Looks for the node whose link points at refChild and splices newChild in after
                // it. Starting at _LastChild covers a refChild that is the first child, since the
                // last child links to it. If refChild is not in this ring, the loop ends after one
                // round with nothing inserted, and newChild is still returned.
                XmlNode node = this._LastChild;
                do
                {
                    if (node._NextBrother == refChild)
                    {
                        newChild.ParentNode = this;
                        node._NextBrother = newChild;
                        newChild._NextBrother = refChild;
                        return newChild;
                    }
                    node = node._NextBrother;
                }
                while (node != this._LastChild);
            }
            return newChild;
        }

        public XmlNodeList GetElementsByTagName(string tagName)
        {
            // Splits at the first colon: "x:row" searches for prefix x and local name row, while
            // "row" leaves the prefix null, which matches row under any prefix.
            int index = tagName.IndexOf(':');
            string localName = tagName;
            string prefix = null;
            if (index != -1)
            {
                prefix = tagName.Substring(0, index);
                localName = tagName.Substring(index + 1);
            }
            return new XmlElementList(this, prefix, localName);
        }

        public XmlNodeList GetElementsByTagName(string localName, string namespaceURI)
        {
            // Matches on local name alone, under any prefix.
            return new XmlElementList(this, localName);
        }

        public IEnumerator GetEnumerator()
        {
            return new XmlNodeEnumerator(this);
        }

        [JavaThrows(true)]
        public virtual void WriteContentTo(XmlTextWriter w)
        {
        }

        [JavaThrows(true)]
        public virtual void WriteTo(XmlTextWriter w)
        {
        }

        public virtual string Text
        {
            get
            {
                return this.InnerText;
            }
        }

        public virtual string InnerText
        {
            get
            {
                XmlNode node = this.FirstChild;
                if (node == null)
                {
                    return string.Empty;
                }
                // Fast path for a single text child, which needs no StringBuilder.
                if ((node.NextSibling == null) && (node.NodeType == XmlNodeType.Text))
                {
                    return node.Value;
                }
                StringBuilder builder = new StringBuilder();
                this.AppendChildText(builder);
                return builder.ToString();
            }
            set
            {
                XmlNode node = this.FirstChild;
                // A lone Text child is updated in place. Otherwise all children are replaced by
                // one new Text node, which closes a one-node ring by linking to itself.
                if ((node != null) && ((node.NextSibling == null) && (node.NodeType == XmlNodeType.Text)))
                {
                    node.Value = value;
                }
                else
                {
                    this.RemoveChildren();
                    XmlText text = new XmlText(this);
                    text.Value = value;
                    this._LastChild = text;
                    this._LastChild._NextBrother = this._LastChild;
                }
            }
        }

        [JavaThrows(true)]
        public virtual string InnerXml
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Writes only the children, leaving out the node's own tag. The writer is closed
                // in finally even if a child's WriteTo throws.
                XmlTextWriter w = new XmlTextWriter(sb);
                w.EncodeMSChar = this.EncodeMSChar;
                try
                {
                    this.WriteContentTo(w);
                }
                finally
                {
                    w.Close();
                }
                return sb.ToString();
            }
            set
            {
            }
        }

        public virtual string OuterXml
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                XmlTextWriter w = new XmlTextWriter(sb);
                w.EncodeMSChar = this.EncodeMSChar;
                // Unlike InnerXml, output is forced to no formatting, and WriteTo includes this
                // node's own tag.
                w.Formatting = Formatting.None;
                try
                {
                    this.WriteTo(w);
                }
                finally
                {
                    w.Close();
                }
                return sb.ToString();
            }
        }

        public XmlNodeList ChildNodes
        {
            get
            {
                // Returns a new view on each call; it reads the ring on every access, so it sees
                // later changes.
                return new XmlNodeList(this);
            }
        }

        public XmlNode FirstChild
        {
            get
            {
                XmlNode lastChild = this._LastChild;
                if (lastChild != null)
                {
                    // The last child's link closes the ring, so it leads to the first child.
                    return lastChild._NextBrother;
                }
                return null;
            }
        }

        public XmlNode this[string name]
        {
            get
            {
                // Returns the first child whose name matches, by the rules of XmlNodeList's string
                // indexer.
                return this.ChildNodes[name];
            }
        }

        public bool HasChildNodes
        {
            get
            {
                return (this._LastChild != null);
            }
        }

        public XmlNode NextSibling
        {
            get
            {
                // The last child's link points back to the first child, so the last child must
                // report null here; a detached node also reports null.
                if ((this.ParentNode != null) && (this.ParentNode._LastChild != this))
                {
                    return this._NextBrother;
                }
                return null;
            }
        }

        public void Copy(NodeData source)
        {
            this.LocalName = source.LocalName;
            this.Prefix = source.Prefix;
            this.NodeType = source.Type;
            this.Value = source.GetStringValue();
        }

        public virtual string Name
        {
            get
            {
                if (this._Name == null)
                {
                    // With no prefix, Name is just LocalName; otherwise "x" and "row" give
                    // "x:row".
                    if (this.Prefix == null)
                    {
                        this._Name = this.LocalName;
                    }
                    else
                    {
                        this._Name = this.Prefix + ":" + this.LocalName;
                    }
                }
                return this._Name;
            }
            set
            {
                // Splits at the first colon only, so "a:b:c" gives prefix a and local name b:c.
                int num = value.IndexOf(':');
                if (num == -1)
                {
                    this.Prefix = null;
                    this.LocalName = value;
                    this._Name = value;
                }
                else
                {
                    this.Prefix = value.Substring(0, num);
                    this.LocalName = value.Substring(num + 1);
                    this._Name = value;
                }
            }
        }

        public virtual XmlAttributeCollection Attributes
        {
            get
            {
                // Only XmlElement overrides this to return a collection.
                return null;
            }
        }

        public XmlNodeListener Listenser
        {
            get
            {
                // Climbs ParentNode links to the nearest Document node. A detached subtree, or a
                // document with no listener, gives null.
                XmlNode parentNode = this;
                while ((parentNode != null) && (parentNode.NodeType != XmlNodeType.Document))
                {
                    parentNode = parentNode.ParentNode;
                }
                if ((parentNode != null) && (parentNode.NodeType == XmlNodeType.Document))
                {
                    return ((XmlDocument) parentNode).Listener;
                }
                return null;
            }
        }

        public XmlNode SelectSingleNode(string xpath)
        {
            // Each slash-separated step picks the first child that matches by XmlNodeList's string
            // indexer, and any missing step returns null. So "a/b" gives the first b under the
            // first a child, and a step such as b[2] is matched literally as a name.
            char[] separator = new char[] { '/' };
            string[] strArray = xpath.Split(separator);
            XmlNode childNodes = this;
            for (int i = 0; i < strArray.Length; i++)
            {
                childNodes = childNodes.ChildNodes[strArray[i]];
                if (childNodes == null)
                {
                    return null;
                }
            }
            return childNodes;
        }
    }
}
