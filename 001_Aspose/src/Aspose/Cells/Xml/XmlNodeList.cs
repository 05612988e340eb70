/*
 * Gives an uncached view over one container's children. Every count, index or name lookup walks
 * again from FirstChild through NextSibling, so results reflect the current tree and each call
 * costs a full walk. XmlElementList overrides these members to serve a stored list instead.
 */
namespace Aspose.Cells.Xml
{
    using Aspose.Cells.Internal.Porting;
    using System;
    using System.Collections;

    internal class XmlNodeList : IEnumerable
    {
        [CXXRawPointerMember]
        private readonly XmlNode container;

        public XmlNodeList(XmlNode container)
        {
            this.container = container;
        }

        public virtual IEnumerator GetEnumerator()
        {
            return new XmlNodeEnumerator(this.container);
        }

        public virtual int Count
        {
            get
            {
                int num = 0;
                // No count is stored, so each read walks all children.
                for (XmlNode firstChild = this.container.FirstChild; firstChild != null; firstChild = firstChild.NextSibling)
                {
                    num++;
                }
                return num;
            }
        }

        public virtual XmlNode this[int i]
        {
            get
            {
                // A negative or too-large index returns null rather than throwing. With three
                // children, index 3 walks past the last one and returns null.
                if (i >= 0)
                {
                    for (XmlNode node = this.container.FirstChild; node != null; node = node.NextSibling)
                    {
                        if (i == 0)
                        {
                            return node;
                        }
                        i--;
                    }
                }
                return null;
            }
        }

        public virtual XmlNode this[string name]
        {
            get
            {
                XmlNode firstChild = this.container.FirstChild;
                // A name with a colon is compared with the qualified Name, otherwise with
                // LocalName. So "x:row" matches only prefix x, while "row" matches row under any
                // prefix.
                bool flag = name.IndexOf(':') != -1;
                while (firstChild != null)
                {
                    if ((flag ? firstChild.Name : firstChild.LocalName) == name)
                    {
                        return firstChild;
                    }
                    firstChild = firstChild.NextSibling;
                }
                return null;
            }
        }

        public virtual XmlNode this[string prefix, string localName]
        {
            get
            {
                for (XmlNode firstChild = this.container.FirstChild; firstChild != null; firstChild = firstChild.NextSibling)
                {
                    // A null prefix matches any prefix.
                    if (firstChild.LocalName == localName && (prefix == null || firstChild.Prefix == prefix))
                    {
                        return firstChild;
                    }
                }
                return null;
            }
        }
    }
}
