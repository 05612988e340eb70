using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Base object
    /// </summary>
    public abstract class XmpPdfAExtensionObject
    {
        /// <summary>
        /// Backing field for description
        /// </summary>
        private readonly string description;

        /// <summary>
        /// Backing up field for value
        /// </summary>
        private string value;

        /// <summary>
        /// Create new XMP Schema extension object
        /// </summary>
        /// <param name="value">Object value</param>
        /// <param name="description">Object description</param>
        protected XmpPdfAExtensionObject(string value, string description)
        {
            // Description must be non-empty, but value only non-null. Parsers rely on this when
            // they pass string.Empty for value. Description is checked first.
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            this.description = description;
            this.value = value;
        }

        /// <summary>
        /// Property description
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Property value
        /// </summary>
        public string Value
        {
            get { return value; }
            // Value can change after construction, while Description is fixed.
            set { this.value = value; }
        }

        /// <summary>
        /// Get representation field as XML
        /// </summary>
        /// <param name="xmlDocument">Document for transformation</param>
        /// <returns>Representation field as XML</returns>
        public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);
    }
}
