/*
 * Base for PDF/A extension schema entries. It holds a required non-empty description and a
 * non-null, changeable value, and leaves the XML output to GetXml in each subclass.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    public abstract class XmpPdfAExtensionObject
    {
        private readonly string description;
        private string objectValue;

        public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);

        protected XmpPdfAExtensionObject(string value, string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }

            // Only null is rejected, so an empty value is allowed; the readers rely on this by
            // passing string.Empty.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            this.description = description;
            objectValue = value;
        }

        public string Description
        {
            get => description;
        }

        public string Value
        {
            get => objectValue;
            set => objectValue = value;
        }
    }
}
