/*
 * Carries the user's answer to one multi-factor question, the phrase identifier it answers and the
 * answer text, read from and written to XML. The constructor copies the text of recognised
 * children into the two fields. WriteMfaChallengeAnswer writes the identifier first and the answer
 * second, each only when not null. The identifier uses the same key as MFAChallenge, so both types
 * read and write it under one element name.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// MFA Challenge Answer
    /// </summary>
    public class MFAChallengeAnswer
    {
        private string mfaPhraseId;
        private string mfaPhraseAnswer;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public MFAChallengeAnswer()
            : base()
        {
        }

        internal MFAChallengeAnswer(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573697)))
                {
                    // Text is taken as it is, with no trimming. A repeated element replaces the
                    // previous value.
                    this.mfaPhraseId = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573734)))
                {
                    this.mfaPhraseAnswer = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required]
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
        /// [Required] Response to MFAQUESTION from MFACHALLENGE
        /// </summary>
        public string MFAPhraseAnswer
        {
            get
            {
                return mfaPhraseAnswer;
            }
            set
            {
                mfaPhraseAnswer=value;
            }
        }

        internal void WriteMfaChallengeAnswer(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Nulls are skipped, so a partly filled answer writes only the values it has.
            if (this.mfaPhraseId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573697), this.mfaPhraseId);
            }
            if (this.mfaPhraseAnswer != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573734), this.mfaPhraseAnswer);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
