/*
 * Holds an OFX security identifier as two plain strings and converts it to and from XML. The
 * internal constructor fills the fields from a parsed node. WriteSecurityId writes them under an
 * element name the caller chooses, using the same StringTable2 keys as the reader, so a written
 * element parses back into equal values.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Security identifier
    /// </summary>
    public class SecurityId
    {
        private string uniqueId;
        private string uniqueIdType;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityId()
            : base()
        {
        }

        internal SecurityId(XmlNode xmlNode)
        {
            // Child elements that match neither key are ignored. If a key repeats, the last
            // occurrence wins, because each match overwrites the field.
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573942)))
                {
                    this.uniqueId = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573927)))
                {
                    this.uniqueIdType = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public string UniqueId
        {
            get
            {
                return uniqueId;
            }
            set
            {
                uniqueId = value;
            }
        }

        /// <summary>
        /// [Required] Type of identifier used for UNIQUEID
        /// </summary>
        public string UniqueIdType
        {
            get
            {
                return uniqueIdType;
            }
            set
            {
                uniqueIdType = value;
            }
        }

        internal void WriteSecurityId(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Null fields are skipped rather than written as empty elements, so a
            // default-constructed instance produces only the empty wrapper element.
            if (this.uniqueId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573942), this.uniqueId);
            }
            if (this.uniqueIdType != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573927), this.uniqueIdType);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
