/*
 * Collects, once at construction, every element under a parent whose local name matches, and whose
 * prefix matches when one is given, then serves them from an ArrayList. The list is a snapshot, so
 * later changes to the tree do not show up in it.
 */
namespace Aspose.Cells.Xml
{
    using System.Collections;

    internal class XmlElementList : XmlNodeList
    {
        private string localName;
        private string prefix;
        private ArrayList List = new ArrayList();

        public XmlElementList(XmlNode parent, string name) : base(parent)
        {
            this.localName = name;
            this.Init(parent);
        }

        public XmlElementList(XmlNode parent, string prefix, string localName) : base(parent)
        {
            this.localName = localName;
            this.prefix = prefix;
            this.Init(parent);
        }

        public override IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator();
        }

        /// <summary>
        /// Searches depth-first in document order. A matching element is added and `continue` skips
        /// its subtree, so a match nested inside another match is not collected. Non-matching
        /// elements are searched. Example: in
        /// &lt;a&gt;&lt;b&gt;&lt;b/&gt;&lt;/b&gt;&lt;c&gt;&lt;b/&gt;&lt;/c&gt;&lt;/a&gt;, searching
        /// for b from a collects the outer b and the b inside c, but not the inner b.
        /// </summary>
        private void Init(XmlNode parent)
        {
            for (XmlNode node = parent.FirstChild; node != null; node = node.NextSibling)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    if (node.LocalName == this.localName)
                    {
                        // A null prefix matches any prefix; a set prefix that differs falls
                        // through to the recursive search below.
                        if (this.prefix != null)
                        {
                            if (this.prefix == node.Prefix)
                            {
                                this.List.Add(node);
                                continue;
                            }
                        }
                        else
                        {
                            this.List.Add(node);
                            continue;
                        }
                    }
                    this.Init(node);
                }
            }
        }

        public override int Count
        {
            get
            {
                return this.List.Count;
            }
        }

        public override XmlNode this[string name]
        {
            get
            {
                for (int i = 0; i < this.List.Count; i++)
                {
                    XmlNode node = (XmlNode) this.List[i];
                    // Compares the qualified Name, unlike Init, which matched on the local name.
                    if (node.Name == name)
                    {
                        return node;
                    }
                }
                return null;
            }
        }

        public override XmlNode this[int index]
        {
            get
            {
                // An out-of-range index throws from ArrayList instead of returning null as
                // XmlNodeList does.
                return (XmlNode) this.List[index];
            }
        }
    }
}
