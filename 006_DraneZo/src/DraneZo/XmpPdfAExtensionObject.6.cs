/*
 * Shared base for PDF/A extension schema objects. It keeps a description that cannot change and a
 * value that can, and each subclass turns itself into XML elements through GetXml.
 */
namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public abstract class XmpPdfAExtensionObject
    {
        private readonly string m_description;
        private string m_value;

        public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);

        /// <summary>
        /// The description must be non-empty. The value may be empty but must not be null.
        /// </summary>
        protected XmpPdfAExtensionObject(string value, string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }

            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            m_description = description;
            m_value = value;
        }

        public string Description
        {
            get { return m_description; }
        }

        public string Value
        {
            get { return m_value; }
            // Unlike the constructor, the setter does not check for null.
            set { m_value = value; }
        }
    }
}
