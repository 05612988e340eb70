using System;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Provides a way to send and retrieve non-OFX tags with OFX server.
    /// </summary>
    public class OfxElementType
    {
        #region Properties

        /// <summary>
        /// The tagname for the extension as optional.
        /// </summary>
        public string TagName
        {
            get { return _tagName; }

            set { _tagName = value; }
        }

        /// <summary>
        /// A commen name for the tag (not used by OFX) as optional.
        /// </summary>
        public string Name
        {
            get { return _name; }

            set { _name = value; }
        }

        /// <summary>
        /// The type of the tag as optional.
        /// </summary>
        public string TagType
        {
            get { return _tagType; }

            set { _tagType = value; }
        }

        /// <summary>
        /// The value of the data item as optional.
        /// </summary>
        public string TagValue
        {
            get { return _tagValue; }

            set { _tagValue = value; }
        }
        #endregion

        #region Fields 

        private string _tagName;
        private string _name;
        private string _tagType;
        private string _tagValue;
        #endregion

        #region Ctors 

        /// <summary>
        /// Creates new OfxElementType instance.
        /// </summary>
        public OfxElementType()
        {
        }

        /// <summary>
        /// Parses an element and creates a new instance of OfxElementType.
        /// </summary>
        /// <param name="node">The node.</param>
        internal OfxElementType(XmlNode node)
        {
            // Unknown children are ignored; a repeated tag keeps its last value.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("TAGNAME")))
                {
                    _tagName = child.InnerText;
                }
                else if (child.LocalName.Equals(("NAME")))
                {
                    _name = child.InnerText;
                }
                else if (child.LocalName.Equals(("TAGTYPE")))
                {
                    _tagType = child.InnerText;
                }
                else if (child.LocalName.Equals(("TAGVALUE")))
                {
                    _tagValue = child.InnerText;
                }
            }
        }
        #endregion

        #region Writer

        /// <summary>
        /// Write this instance as a XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name to use as the tag name when wrtiing.</param>
        internal void SerializeElement(XmlTextWriter writer, string name)
        {
            // Each part is optional and omitted when null; an empty instance still writes its
            // wrapper element.
            writer.WriteStartElement(name);
            {
                if (_tagName != null)
                {
                    writer.WriteElementString(("TAGNAME"), _tagName);
                }

                if (_name != null)
                {
                    writer.WriteElementString(("NAME"), _name);
                }

                if (_tagType != null)
                {
                    writer.WriteElementString(("TAGTYPE"), _tagType);
                }

                if (_tagValue != null)
                {
                    writer.WriteElementString(("TAGVALUE"), _tagValue);
                }
            }
            writer.WriteEndElement();
        }
        #endregion
    }
}
