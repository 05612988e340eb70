using System;
using GalnoRas.Metadata.Properties;

namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Represents XMP node.
    /// </summary>
    public sealed class XmpNodeView
    {
        string name;
        XmpNodeViewType nodeType;
        string value;
        string namespaceUri;

        internal XmpNodeView(string name, XmpNodeViewType nodeType, string value, string namespaceUri)
        {
            // Only the name is required. Value and namespace may be null. An empty name is
            // rejected too, even though the exception type is ArgumentNullException.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            this.Name = name;
            this.NodeType = nodeType;
            this.Value = value;
            this.NamespaceUri = namespaceUri;
        }

        /// <summary>
        /// Gets tag name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            private set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets XMP node type.
        /// </summary>
        public XmpNodeViewType NodeType
        {
            get
            {
                return this.nodeType;
            }
            private set
            {
                this.nodeType = value;
            }
        }

        /// <summary>
        /// Gets the text value of the node.
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }
            private set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets the URI reference of the tag's namespace.
        /// </summary>
        public string NamespaceUri
        {
            get
            {
                return this.namespaceUri;
            }
            private set
            {
                this.namespaceUri = value;
            }
        }

        /// <summary>
        /// Returns a string that represents the current XMP node.
        /// </summary>
        /// <returns>A string that represents the current <see cref="XmpNodeView"/>.</returns>
        public override string ToString()
        {
            // Returns Value as it stands, so this can be null even though the node always has a
            // name.
            return Value;
        }
    }
}
