using System.Xml;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Base class for PDF/A extension scheme schema:property:valueType:field or :schemas:schema:property
    /// </summary>
    public abstract class XmpPdfAExtensionObject
    {
        private readonly string _description;
        /// <summary>
        /// Not readonly, unlike the description, because Value has a setter.
        /// </summary>
        private string _value;

        /// <summary>
        /// Gets the XML representation.
        /// </summary>
        /// <param name="xmlDocument">The XML document.</param>
        /// <returns></returns>
        public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpPdfAExtensionObject"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="description">The description.</param>
        /// <exception cref="System.ArgumentNullException">
        /// description
        /// or
        /// value
        /// </exception>
        protected XmpPdfAExtensionObject(string value, string description)
        {
            // Description must be non-empty, while value must only be non-null, so an empty value
            // is allowed; parsed entries pass an empty value.
            if (string.IsNullOrEmpty(description))
            {
                throw new System.ArgumentNullException("description");
            }

            if (value == null)
            {
                throw new System.ArgumentNullException("value");
            }

            _description = description;
            _value = value;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return _value; }
            // The setter does no null check, so Value can become null after construction.
            set { _value = value; }
        }
    }
}
