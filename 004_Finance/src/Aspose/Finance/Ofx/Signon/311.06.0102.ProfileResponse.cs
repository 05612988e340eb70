using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// Challenge Response
    /// </summary>
    public class ChallengeResponse
    {
        private string userId;
        private string nonce;
        private string fiCertificateId;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public ChallengeResponse()
            : base()
        {
        }

        /// <summary>
        /// Reads the user, nonce and certificate children. Any other children are ignored.
        /// </summary>
        internal ChallengeResponse(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901591908)))
                {
                    this.userId = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573789)))
                {
                    // The nonce is kept as received text and never inspected or checked.
                    this.nonce = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573868)))
                {
                    this.fiCertificateId = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public string UserId
        {
            get
            {
                return userId;
            }
            set
            {
                userId=value;
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public string Nonce
        {
            get
            {
                return nonce;
            }
            set
            {
                nonce=value;
            }
        }

        /// <summary>
        /// [Optional] Identifier for the customer’s certificate currently on file at the FI. 
        /// If the customer who is the subject of the Challenge Request already has a certificate on file at the FI, the FI Challenge Response includes the FI’s idea of that certificate ID. 
        /// The consumer software must treat the certificate as self-signed. 
        /// If the customer does not currently have a certificate on file at the FI, the value of this element is the current date/time at the FI. 
        /// This value must NOT be set to all zeros.Note, this is an OFX date, not a CCYYMMDD date.
        /// </summary>
        public string FICertificateId
        {
            get
            {
                return fiCertificateId;
            }
            set
            {
                fiCertificateId=value;
            }
        }

        /// <summary>
        /// Fields are written in the order user, nonce, certificate, and null fields are skipped.
        /// Nothing checks the date rule in the property's documentation.
        /// </summary>
        internal void WriteChallengeResponse(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            if (this.userId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901591908), this.userId);
            }
            if (this.nonce != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573789), this.nonce);
            }
            if (this.fiCertificateId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573868), this.fiCertificateId);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
