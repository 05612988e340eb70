/*
 * Holds the list of multi-factor questions returned to a client and converts it to and from XML.
 * Each matching child becomes an MFAChallenge appended in document order. The writer emits them
 * back in list order under the same key, inside a wrapper element the caller names.
 */
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// MFA Challenge Response
    /// </summary>
    public class MFAChallengeResponse
    {
        private List<MFAChallenge> mfaChallenges;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public MFAChallengeResponse()
            : base()
        {
        }

        internal MFAChallengeResponse(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573638)))
                {
                    // Adding through the property creates the list on the first matching child.
                    // With no match, the field stays null.
                    this.MFAChallenges.Add(new MFAChallenge(childNode));
                }
            }
        }

        /// <summary>
        /// [Required] Contains one instance of MFAQUESTION for each distinct question how to challenge the user
        /// </summary>
        public List<MFAChallenge> MFAChallenges
        {
            get
            {
                // Never returns null; a null field is replaced by a fresh empty list.
                if(mfaChallenges==null)
                {
                    mfaChallenges=new List<MFAChallenge>();
                }
                return mfaChallenges;
            }
            set
            {
                mfaChallenges=value;
            }
        }

        internal void WriteMfaChallengeResponse(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // An absent or empty list writes only the wrapper element.
            if (this.mfaChallenges != null && this.mfaChallenges.Count > 0)
            {
                foreach (MFAChallenge mfaChallenge in this.mfaChallenges)
                {
                    mfaChallenge.WriteMfaChallenge(xmlTextWriter, StringTable2.fmp(1901573638));
                }
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
