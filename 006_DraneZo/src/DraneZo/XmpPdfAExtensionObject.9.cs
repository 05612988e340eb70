using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Base class for an extension schema containing definitions for properties,value types or categories.
    /// </summary>
    public abstract class XmpPdfAExtensionObject
    {
        private readonly string m_description;
        private string m_value;

        /// <summary>
        /// Abstract method to constract the subXML.
        /// </summary>
        /// <param name="xmlDocument">An XML document to create element/</param>
        /// <returns>The inner XML.</returns>
        public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionObject"/> class.
        /// </summary>
        /// <param name="value">The value for the field .</param>
        /// <param name="description">The definition of the property or value type.</param>
        protected XmpPdfAExtensionObject(string value, string description)
        {
            // Description is checked first, so when both arguments are bad the description error
            // is reported. Description must be non-empty; value may be empty but not null.
            if (string.IsNullOrEmpty(description))
                throw new ArgumentNullException(XmpConstants.Description);

            if (value == null)
                throw new ArgumentNullException(XmpConstants.Value);

            // Description is fixed once constructed. Value can be reassigned later through the
            // setter, which does no checking.
            this.m_description = description;
            this.m_value = value;
        }

        /// <summary>
        /// Gets a description of the property or value type.
        /// </summary>
        public string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
