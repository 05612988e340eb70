/*
 * Represents the security-list request message set: a list of transaction requests read from and
 * written to XML. Parsing turns each matching child node into a SecurityListTransactionRequest and
 * appends it in document order. Writing walks the list in the same order and hands each item to
 * the request's own writer under the same key.
 */
using Aspose.Finance.Ofx.SecuritiesList;
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Security list request message set
    /// </summary>
    public class SecurityListRequestMessageSetV1:AbstractRequestMessageSet
    {
        private List<SecurityListTransactionRequest> securityListTransactionRequests;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityListRequestMessageSetV1()
            : base()
        {
        }

        internal SecurityListRequestMessageSetV1(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573848)))
                {
                    // Adds through the property rather than the field, so the list is created on
                    // the first match. A node with no matching children leaves the field null.
                    this.SecurityListTransactionRequests.Add(new SecurityListTransactionRequest(childNode));
                }
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public List<SecurityListTransactionRequest> SecurityListTransactionRequests
        {
            get
            {
                // Creates the list lazily so callers can call Add without checking first.
                // Assigning null through the setter just makes the next get create a fresh empty
                // list.
                if(securityListTransactionRequests==null)
                {
                    securityListTransactionRequests=new List<SecurityListTransactionRequest>();
                }
                return securityListTransactionRequests;
            }
            set
            {
                securityListTransactionRequests=value;
            }
        }

        internal void WriteSecurityListRequestMessageSet(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Reads the field, not the property, so writing never allocates a list. With no
            // requests, only the empty wrapper element is written.
            if (this.securityListTransactionRequests != null && this.securityListTransactionRequests.Count > 0)
            {
                foreach (SecurityListTransactionRequest securityListTransactionRequest in this.securityListTransactionRequests)
                {
                    securityListTransactionRequest.WriteSecurityListTransactionRequest(xmlTextWriter, StringTable2.fmp(1901573848));
                }
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
