using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// Challenge Request
    /// </summary>
    public class ChallengeRequest
    {
        private string userId;
        private string fiCertificateId;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public ChallengeRequest()
            : base()
        {
        }

        /// <summary>
        /// Unknown children are ignored, and a missing child leaves its field null.
        /// </summary>
        internal ChallengeRequest(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901591908)))
                {
                    this.userId = childNode.InnerText;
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
        /// [Optional] Identifier for the customer's certificate currently on file at the FI 
        /// The FI must reject a Challenge Request that specifies a Certificate ID that does not match the certificate registered for that customer.
        /// If a customer on file at credit union does not have a certificate on file at the FI, there is no Certificate ID.
        /// The consumer software should treat the certificate as self-signed (CA value is the same as TY value in Encrypted Block).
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
        /// Neither field is checked before writing. A null field is simply omitted.
        /// </summary>
        internal void WriteChallengeRequest(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            if (this.userId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901591908), this.userId);
            }
            if (this.fiCertificateId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573868), this.fiCertificateId);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
