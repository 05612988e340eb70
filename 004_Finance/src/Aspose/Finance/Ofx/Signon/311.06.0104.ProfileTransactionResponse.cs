/*
 * Wraps a challenge response in a sign-on transaction response alongside an optional OFX extension
 * block. The XML constructor lets the base constructor see the node first, then reads the
 * extension and the nested ChallengeResponse. WriteChallengeTransactionResponse mirrors that,
 * writing the base part, extension and response in that fixed order inside a wrapper element named
 * by the caller.
 */
using Aspose.Finance.Ofx;
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// Challenge Transaction Response
    /// </summary>
    public class ChallengeTransactionResponse:AbstractTransactionResponse
    {
        private OfxExtensionType ofxExtension;
        /// <summary>
        /// Stays null unless a matching element was parsed or a value assigned. While it is null,
        /// no response element is written.
        /// </summary>
        private ChallengeResponse challengeResponse;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public ChallengeTransactionResponse()
            : base()
        {
        }

        internal ChallengeTransactionResponse(XmlNode xmlNode)
            : base(xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901579079)))
                {
                    // A later extension element overwrites an earlier one, so only one is kept.
                    this.ofxExtension = new OfxExtensionType(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573819)))
                {
                    this.challengeResponse = new ChallengeResponse(childNode);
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
        public ChallengeResponse ChallengeResponse
        {
            get
            {
                return challengeResponse;
            }
            set
            {
                challengeResponse=value;
            }
        }

        internal void WriteChallengeTransactionResponse(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Writing the base part before the nested elements keeps the order of children fixed,
            // whatever order they were read in.
            WriteXml(xmlTextWriter);
            if (this.ofxExtension != null)
            {
                this.ofxExtension.SerializeExtension(xmlTextWriter, StringTable2.fmp(1901579079));
            }
            if (this.challengeResponse != null)
            {
                // Uses the same key the constructor matches, so the nested response reads back
                // into the same type.
                this.challengeResponse.WriteChallengeResponse(xmlTextWriter, StringTable2.fmp(1901573819));
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
