/*
 * Wraps a security-list request in a transaction request and adds an optional OFX extension block.
 * The XML constructor passes the node to the base constructor, then picks out the extension and
 * the nested SecurityListRequest. The writer emits the base part through WriteXml first, then the
 * extension, then the nested request. Each nested type writes its own element under the key the
 * reader matches.
 */
using Aspose.Finance.Ofx;
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Transaction request
    /// </summary>
    public class SecurityListTransactionRequest:AbstractTransactionRequest
    {
        private OfxExtensionType ofxExtension;
        /// <summary>
        /// Stays null unless parsed or assigned. When it is null, no request element is written.
        /// </summary>
        private SecurityListRequest securityListRequest;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityListTransactionRequest()
            : base()
        {
        }

        internal SecurityListTransactionRequest(XmlNode xmlNode)
            : base(xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    // A repeated extension element replaces the earlier one.
                    this.ofxExtension = new OfxExtensionType(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573990)))
                {
                    this.securityListRequest = new SecurityListRequest(childNode);
                }
            }
        }

        /// <summary>
        /// [Optional] OFX extension block.
        /// </summary>
        public OfxExtensionType OfxExtension
        {
            get
            {
                return ofxExtension;
            }
            set
            {
                ofxExtension=value;
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public SecurityListRequest SecurityListRequest
        {
            get
            {
                return securityListRequest;
            }
            set
            {
                securityListRequest=value;
            }
        }

        internal void WriteSecurityListTransactionRequest(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Comes right after the start tag, so the base class's children appear before the
            // type-specific ones.
            WriteXml(xmlTextWriter);
            if (this.ofxExtension != null)
            {
                this.ofxExtension.SerializeExtension(xmlTextWriter, StringTable2.fmp(1901579079));
            }
            if (this.securityListRequest != null)
            {
                this.securityListRequest.WriteSecurityListRequest(xmlTextWriter, StringTable2.fmp(1901573990));
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
