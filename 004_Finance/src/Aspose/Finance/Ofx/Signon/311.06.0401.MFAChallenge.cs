/*
 * Represents one multi-factor authentication question as a phrase identifier and a label,
 * converted to and from XML. Parsing stores each recognised child's text, and WriteMfaChallenge
 * writes the identifier and then the label, leaving out nulls. MFAChallengeAnswer uses the same
 * phrase-identifier key, so both types read and write the identifier under one element name.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// Multi Factor Authentication Challenge Question
    /// </summary>
    public class MFAChallenge
    {
        private string mfaPhraseId;
        private string mfaPhraseLabel;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public MFAChallenge()
            : base()
        {
        }

        internal MFAChallenge(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                // Unrecognised children are ignored, and a repeated element keeps the last value.
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573697)))
                {
                    this.mfaPhraseId = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573747)))
                {
                    this.mfaPhraseLabel = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required] Phrase Identifier
        /// </summary>
        public string MFAPhraseId
        {
            get
            {
                return mfaPhraseId;
            }
            set
            {
                mfaPhraseId=value;
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public string MFAPhraseLabel
        {
            get
            {
                return mfaPhraseLabel;
            }
            set
            {
                mfaPhraseLabel=value;
            }
        }

        internal void WriteMfaChallenge(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // A null field produces no element, so the output may lack either value.
            if (this.mfaPhraseId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573697), this.mfaPhraseId);
            }
            if (this.mfaPhraseLabel != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573747), this.mfaPhraseLabel);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
