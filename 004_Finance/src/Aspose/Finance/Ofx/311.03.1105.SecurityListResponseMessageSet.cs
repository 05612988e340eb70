/*
 * Represents the security-list response message set: zero or more transaction responses plus one
 * optional SecurityList, converted to and from XML. The parser dispatches on each child's local
 * name. It appends transaction responses in document order and builds the security list from its
 * node. The writer emits the responses first and the security list after them, each through that
 * type's own write method and the same keys used when reading.
 */
using Aspose.Finance.Ofx.SecuritiesList;
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Response message set
    /// </summary>
    public class SecurityListResponseMessageSetV1:AbstractResponseMessageSet
    {
        private List<SecurityListTransactionResponse> securityListTransactionResponses;
        /// <summary>
        /// Null unless the XML contains a security list element or a caller assigns one. If several
        /// such elements appear, only the last is kept.
        /// </summary>
        private SecurityList securityList;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityListResponseMessageSetV1()
            : base()
        {
        }

        internal SecurityListResponseMessageSetV1(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573837)))
                {
                    // Uses the lazily initialised property, so the list exists once the first
                    // response arrives.
                    this.SecurityListTransactionResponses.Add(new SecurityListTransactionResponse(childNode));
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573886)))
                {
                    this.securityList = new SecurityList(childNode);
                }
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public List<SecurityListTransactionResponse> SecurityListTransactionResponses
        {
            get
            {
                // Never returns null. A null field, whether never set or cleared through the
                // setter, is replaced here by a new empty list.
                if(securityListTransactionResponses==null)
                {
                    securityListTransactionResponses=new List<SecurityListTransactionResponse>();
                }
                return securityListTransactionResponses;
            }
            set
            {
                securityListTransactionResponses=value;
            }
        }

        /// <summary>
        /// [Optional]
        /// </summary>
        public SecurityList SecurityList
        {
            get
            {
                return securityList;
            }
            set
            {
                securityList=value;
            }
        }

        internal void WriteSecurityListResponseMessageSet(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Responses are always written before the security list, whatever order they appeared
            // in when parsed.
            if (this.securityListTransactionResponses != null && this.securityListTransactionResponses.Count > 0)
            {
                foreach (SecurityListTransactionResponse securityListTransactionResponse in this.securityListTransactionResponses)
                {
                    securityListTransactionResponse.WriteSecurityListTransactionResponse(xmlTextWriter, StringTable2.fmp(1901573837));
                }
            }
            if (this.securityList != null)
            {
                this.securityList.WriteSecurityList(xmlTextWriter, StringTable2.fmp(1901573886));
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
