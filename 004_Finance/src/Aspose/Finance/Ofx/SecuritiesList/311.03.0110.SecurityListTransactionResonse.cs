/*
 * Wraps a security-list reply in a transaction response, adding an optional OFX extension block
 * and a response value kept as text. Reading hands the node to the base constructor, then looks
 * for the two specific children. Writing opens the element and lets the base class write its
 * shared part through WriteXml. It then writes the extension and the response text, each if
 * present.
 */
using Aspose.Finance.Ofx;
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Transaction response
    /// </summary>
    public class SecurityListTransactionResponse:AbstractTransactionResponse
    {
        private OfxExtensionType ofxExtension;
        /// <summary>
        /// Holds only the InnerText of its element, which joins the text of all descendants. Any
        /// nested markup is flattened when read and is written back as plain text.
        /// </summary>
        private string securityListResponse;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityListTransactionResponse()
            : base()
        {
        }

        internal SecurityListTransactionResponse(XmlNode xmlNode)
            : base(xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    // A repeated extension element replaces the one read earlier.
                    this.ofxExtension = new OfxExtensionType(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573910)))
                {
                    this.securityListResponse = childNode.InnerText;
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
                ofxExtension = value;
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public string SecurityListResponse
        {
            get
            {
                return securityListResponse;
            }
            set
            {
                securityListResponse = value;
            }
        }

        internal void WriteSecurityListTransactionResponse(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Base-class output comes first, so it precedes the extension and response inside the
            // written element.
            WriteXml(xmlTextWriter);
            if (this.ofxExtension != null)
            {
                this.ofxExtension.SerializeExtension(xmlTextWriter, StringTable2.fmp(1901579079));
            }
            if (this.securityListResponse != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573910), this.securityListResponse);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
