/*
 * Wraps a single client date string for a multi-factor challenge request and maps it to and from
 * XML. It reads the matching child's text and writes it back only when it is not null.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// MFA Challenge Request
    /// </summary>
    public class MFAChallengeRequest
    {
        private string clientDate;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public MFAChallengeRequest()
            : base()
        {
        }

        internal MFAChallengeRequest(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573657)))
                {
                    // The date is kept as raw text with no parsing. A repeated element overwrites
                    // the earlier one.
                    this.clientDate = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public string ClientDate
        {
            get
            {
                return clientDate;
            }
            set
            {
                clientDate=value;
            }
        }

        internal void WriteMfaChallengeRequest(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // With no date set, only the empty wrapper element is written.
            if (this.clientDate != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573657), this.clientDate);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
