namespace DraneZo
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Abstract class of xmp pdf a extension objects.
    /// </summary>
    public abstract class XmpPdfAExtensionObject
    {
        private readonly string description;

        /// <summary>
        /// Mutable, unlike the description, which is fixed at construction.
        /// </summary>
        private string value;

        /// <summary>
        /// Serializes data to xml element.
        /// </summary>
        /// <param name="xmlDocument">Xml root element.</param>
        /// <returns>List of <See cref="XmlElement"/>.</returns>
        public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionObject"/> class.
        /// </summary>
        protected XmpPdfAExtensionObject(string value, string description)
        {
            // Description must be non-empty, but value need only be non-null, so parsers can pass
            // an empty string as the value.
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("Description (PDF/A extended object)");
            }

            if (value == null)
            {
                throw new ArgumentNullException("Value (PDF/A extended object)");
            }

            this.description = description;
            this.value = value;
        }

        /// <summary>
        /// Gets description of object.
        /// </summary>
        public string Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// Gets or sets value of object.
        /// </summary>
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
