/*
 * Collects the securities a security-list request asks about, as an ordered list of
 * SecurityRequest objects. Parsing appends one object per matching child in document order.
 * Writing emits them back in list order under the same key, inside a wrapper element whose name
 * the caller supplies.
 */
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Security list request
    /// </summary>
    public class SecurityListRequest
    {
        private List<SecurityRequest> securityRequests;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public SecurityListRequest()
            : base()
        {
        }

        internal SecurityListRequest(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901574010)))
                {
                    // Adding through the property creates the list on the first matching child.
                    this.SecurityRequests.Add(new SecurityRequest(childNode));
                }
            }
        }

        /// <summary>
        /// [Optional]
        /// </summary>
        public List<SecurityRequest> SecurityRequests
        {
            get
            {
                if(securityRequests==null)
                {
                    securityRequests=new List<SecurityRequest>();
                }
                return securityRequests;
            }
            set
            {
                securityRequests=value;
            }
        }

        internal void WriteSecurityListRequest(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // A null or empty list still produces the wrapper element, but no children.
            if (this.securityRequests != null && this.securityRequests.Count > 0)
            {
                foreach (SecurityRequest securityRequest in this.securityRequests)
                {
                    securityRequest.WriteSecurityRequest(xmlTextWriter, StringTable2.fmp(1901574010));
                }
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
