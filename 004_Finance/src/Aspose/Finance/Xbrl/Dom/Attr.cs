/*
 * Models one attribute in the Dom tree: prefix, local name, value and namespace, plus a back
 * reference to the NamedNodeMap that holds it. A qualified name passed to the constructor is split
 * at the separator string into prefix and local name, and Name rebuilds it with the same
 * separator.
 */
namespace Aspose.Finance.Xbrl.Dom
{
    using System;

    public class Attr
    {
        private string localName;
        private string prefix;
        private string namespaceUri;
        private string value;
        private NamedNodeMap ownerMap;

        internal Attr(string qualifiedName) : this(qualifiedName, string.Empty)
        {
        }

        /// <summary>
        /// Splits at the first separator: the part before it becomes the prefix, and the rest,
        /// which may itself contain the separator, becomes the local name. With no separator the
        /// prefix stays null, not empty. namespaceUri is never set by this constructor.
        /// </summary>
        internal Attr(string qualifiedName, string value)
        {
            int separatorIndex = qualifiedName.IndexOf(StringTable2.fmp(1901543926));
            if (separatorIndex == -1)
            {
                localName = qualifiedName;
            }
            else
            {
                prefix = qualifiedName.Substring(0, separatorIndex);
                localName = qualifiedName.Substring(separatorIndex + 1);
            }
            this.value = value;
        }

        internal Attr(string prefix, string localName, string value, string namespaceUri)
        {
            this.prefix = prefix;
            this.localName = localName;
            this.value = value;
            this.namespaceUri = namespaceUri;
        }

        internal NamedNodeMap GetOwnerMap()
        {
            return ownerMap;
        }

        internal void SetOwnerMap(NamedNodeMap map)
        {
            ownerMap = map;
        }

        public string Prefix
        {
            get
            {
                return prefix;
            }
        }

        public string LocalName
        {
            get
            {
                return localName;
            }
        }

        public string NamespaceUri
        {
            get
            {
                return namespaceUri;
            }
        }

        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// True only when there is no prefix at all and the local name matches the fixed id string,
        /// ignoring case.
        /// </summary>
        public bool IsId
        {
            get
            {
                return prefix == null && string.Equals(localName, StringTable2.fmp(1901571084), StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Reports only whether the value is non-empty, so an attribute that is present with an
        /// empty value gives false.
        /// </summary>
        public bool Specified
        {
            get
            {
                return !string.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// A null prefix yields the bare local name. An empty prefix, which the four-argument
        /// constructor or a name starting with the separator can produce, still adds the separator.
        /// </summary>
        public string Name
        {
            get
            {
                if (prefix != null)
                {
                    return prefix + StringTable2.fmp(1901543926) + localName;
                }
                return localName;
            }
        }

        /// <summary>
        /// Combines the four string fields, each step multiplying by 31; null prefix, value and
        /// namespace count as empty strings, while localName must be non-null. Overflow wraps in
        /// the default unchecked context. Because Value takes part, changing it through the setter
        /// changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;
            hash = hash * 31 + localName.GetHashCode();
            hash = hash * 31 + (prefix ?? string.Empty).GetHashCode();
            hash = hash * 31 + (value ?? string.Empty).GetHashCode();
            hash = hash * 31 + (namespaceUri ?? string.Empty).GetHashCode();
            return hash;
        }
    }
}
