/*
 * Describes one security to look up, by a nested SecurityId and optionally a ticker and
 * institution identifier, and converts it to and from XML. The constructor reads each known child
 * into its field and builds the nested identifier through SecurityId's own constructor.
 * WriteSecurityRequest writes the identifier, ticker and institution id in that order, each only
 * when non-null. No check here requires the identifier to be present.
 */
using Aspose.Finance.Ofx;
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Security request
    /// </summary>
    public class SecurityRequest
    {
        private SecurityId securityId;
        private string ticker;
        private string fiId;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityRequest()
            : base()
        {
        }

        internal SecurityRequest(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                // This key is the same one OptionInfo matches for its nested SecurityId, and both
                // hand the node to the same SecurityId constructor.
                if (childNode.LocalName.Equals(StringTable2.fmp(1901585022)))
                {
                    this.securityId = new SecurityId(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901561933)))
                {
                    // The plain string fields keep the last occurrence if an element repeats.
                    this.ticker = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901561976)))
                {
                    this.fiId = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public SecurityId SecurityId
        {
            get
            {
                return securityId;
            }
            set
            {
                securityId=value;
            }
        }

        /// <summary>
        /// [Optional] Ticker symbol credit union uses to identify the security
        /// Only available for securities that are identified by the financial institution's own code.
        /// </summary>
        public string Ticker
        {
            get
            {
                return ticker;
            }
            set
            {
                ticker=value;
            }
        }

        /// <summary>
        /// [Optional] Financial institution organization identifier
        /// </summary>
        public string FIID
        {
            get
            {
                return fiId;
            }
            set
            {
                fiId=value;
            }
        }

        internal void WriteSecurityRequest(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // A null identifier is left out, so the output can hold only the ticker and
            // institution id, or nothing but the wrapper.
            if (this.securityId != null)
            {
                this.securityId.WriteSecurityId(xmlTextWriter, StringTable2.fmp(1901585022));
            }
            if (this.ticker != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901561933), this.ticker);
            }
            if (this.fiId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901561976), this.fiId);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
