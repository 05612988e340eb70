using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// An extension object.
    /// </summary>
    public abstract class XmpPdfAExtensionObject
    {
        #region Fields

        /// <summary>
        /// Description is fixed after construction; value can be replaced through the Value setter.
        /// </summary>
        private readonly string description;
        private string value;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Gets the xpa:extensionProperty element in the xmlDocument.
        /// </summary>
        /// <param name="xmlDocument">XML document.</param>
        /// <returns>XMP extension element.</returns>
        public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);

        #endregion Methods

        #region Constructors

        /// <param name="value">
        /// Field value.
        /// </param>
        /// <param name="description">
        /// Field description.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Description is empty or value is null.
        /// </exception>
        protected XmpPdfAExtensionObject(string value, string description)
        {
            // An empty description is rejected too, but an empty value is allowed; only a null
            // value throws.
            if (string.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException(Utils.Decode("HggMHxcBRwMGGxsZAhxZERACDA=="));
            }
            if (value == null)
            {
                throw new ArgumentNullException(Utils.Decode("HggMHxcBRwgTEwQGGxs6EA=="));
            }
            this.description = description;
            this.value = value;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets objects' description.
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Gets or sets objects value.
        /// </summary>
        public string Value
        {
            get { return value; }
            // Unlike the constructor, the setter has no null check, so Value can become null after
            // construction.
            set { this.value = value; }
        }

        #endregion Properties
    }
}
