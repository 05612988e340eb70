/*
 * Wraps a challenge request in a sign-on transaction request with an optional OFX extension block,
 * and converts the pair to and from XML. Reading passes the node to the base constructor, then
 * takes the extension and the nested ChallengeRequest from matching children. Writing emits the
 * base part through WriteXml, then the extension, then the challenge request, each only when set.
 */
using Aspose.Finance.Ofx;
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// Challenge Transaction Request
    /// </summary>
    public class ChallengeTransactionRequest:AbstractTransactionRequest
    {
        private OfxExtensionType ofxExtension;
        /// <summary>
        /// Null until parsed or assigned. While it is null, the writer leaves it out.
        /// </summary>
        private ChallengeRequest challengeRequest;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public ChallengeTransactionRequest()
            : base()
        {
        }

        internal ChallengeTransactionRequest(XmlNode xmlNode)
            : base(xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    this.ofxExtension = new OfxExtensionType(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573769)))
                {
                    // The nested ChallengeRequest reads its own children from this node. If the
                    // element repeats, only the last is kept.
                    this.challengeRequest = new ChallengeRequest(childNode);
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
        public ChallengeRequest ChallengeRequest
        {
            get
            {
                return challengeRequest;
            }
            set
            {
                challengeRequest=value;
            }
        }

        internal void WriteChallengeTransactionRequest(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // The base output goes first, so it precedes the extension and challenge elements
            // inside the written element.
            WriteXml(xmlTextWriter);
            if (this.ofxExtension != null)
            {
                this.ofxExtension.SerializeExtension(xmlTextWriter, StringTable2.fmp(1901579079));
            }
            if (this.challengeRequest != null)
            {
                // The key passed here is the one the reader matches, so the written output parses
                // back into a ChallengeRequest.
                this.challengeRequest.WriteChallengeRequest(xmlTextWriter, StringTable2.fmp(1901573769));
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
