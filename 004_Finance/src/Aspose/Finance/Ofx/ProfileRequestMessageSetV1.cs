/*
 * Collects profile transaction requests. The internal constructor turns each PROFTRNRQ child into
 * a ProfileTransactionRequest in document order, and WriteProfileRequests writes them back, each
 * as PROFTRNRQ, inside a caller-named element.
 */
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.Profile;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Collection of profile transaction requests (ProfileRequest)
    /// </summary>
	public class ProfileRequestMessageSetV1 : AbstractRequestMessageSet
    {
        private List<ProfileTransactionRequest> m_ProfileTransactionRequests;

        ///<summary>
        ///Default constructor of this class.
        /// </summary>
        public ProfileRequestMessageSetV1()
            : base()
        {

        }

        internal ProfileRequestMessageSetV1(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                // Other child names are ignored; adding through the property creates the list on
                // the first match.
                if (n.LocalName.Equals("PROFTRNRQ"))
                    ProfileTransactionRequests.Add(new ProfileTransactionRequest(n));
            }
        }

        public List<ProfileTransactionRequest> ProfileTransactionRequests
        {
            get
            {
                // Lazy creation lets callers Add without a null check.
                if (m_ProfileTransactionRequests == null)
                    m_ProfileTransactionRequests = new List<ProfileTransactionRequest>();
                return m_ProfileTransactionRequests;
            }
            set { m_ProfileTransactionRequests = value; }
        }

        internal void WriteProfileRequests(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // Checking the field avoids creating a list just to write; with no requests the
            // wrapper is written empty.
            if (m_ProfileTransactionRequests != null && m_ProfileTransactionRequests.Count > 0)
            {
                foreach (ProfileTransactionRequest profTransactionRequest in m_ProfileTransactionRequests)
                {
                    profTransactionRequest.WriteProfileTransactionRequest(xmlWriter, "PROFTRNRQ");
                }
            }

            // Write an end tag
            xmlWriter.WriteEndElement();
        }
    }
}
