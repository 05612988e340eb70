/*
 * Wraps an MFA challenge request in a sign-on transaction request together with an optional OFX
 * extension block. Reading passes the node to the base constructor, then picks out the extension
 * and the nested MFAChallengeRequest. Writing emits the base part through WriteXml, then the
 * extension, then the nested request, each in its own element under the key the reader matches.
 */
using Aspose.Finance.Ofx;
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// MFA Challenge Transaction Request
    /// </summary>
    public class MFAChallengeTransactionRequest:AbstractTransactionRequest
    {
        private OfxExtensionType ofxExtension;
        /// <summary>
        /// Null unless parsed or assigned. While it is null, no request element is written.
        /// </summary>
        private MFAChallengeRequest mfaChallengeRequest;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public MFAChallengeTransactionRequest()
            : base()
        {
        }

        internal MFAChallengeTransactionRequest(XmlNode xmlNode)
            : base(xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    this.ofxExtension = new OfxExtensionType(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573691)))
                {
                    // The nested request parses its own children from this node. Only the last
                    // matching element is kept.
                    this.mfaChallengeRequest = new MFAChallengeRequest(childNode);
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
        public MFAChallengeRequest MFAChallengeRequest
        {
            get
            {
                return mfaChallengeRequest;
            }
            set
            {
                mfaChallengeRequest=value;
            }
        }

        internal void WriteMfaChallengeTransactionRequest(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Called right after the start tag, so base-class children come before the extension
            // and the request.
            WriteXml(xmlTextWriter);
            if (this.ofxExtension != null)
            {
                this.ofxExtension.SerializeExtension(xmlTextWriter, StringTable2.fmp(1901579079));
            }
            if (this.mfaChallengeRequest != null)
            {
                this.mfaChallengeRequest.WriteMfaChallengeRequest(xmlTextWriter, StringTable2.fmp(1901573691));
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
