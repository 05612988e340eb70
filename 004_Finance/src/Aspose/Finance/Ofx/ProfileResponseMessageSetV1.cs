/*
 * Collects profile transaction responses. The internal constructor turns each PROFTRNRS child into
 * a ProfileTransactionResponse in document order, and WriteProfileResponses writes them back, each
 * as PROFTRNRS, inside a caller-named element.
 */
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx.Profile;

namespace Aspose.Finance.Ofx
{
	public class ProfileResponseMessageSetV1 : AbstractResponseMessageSet
	{
        private List<ProfileTransactionResponse> m_ProfileTransactionResponses;

        /// <summary>
        /// defaultc constructor
        /// </summary>
        public ProfileResponseMessageSetV1()
            : base()
        {

        }

        internal ProfileResponseMessageSetV1(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                // Other child names are ignored; adding through the property creates the list on
                // the first match.
                if (n.LocalName.Equals("PROFTRNRS"))
                    ProfileTransactionResponses.Add(new ProfileTransactionResponse(n));
            }
        }

        /// <summary>
        /// A collection of ProfileTransactionResponse
        /// </summary>
        public List<ProfileTransactionResponse> ProfileTransactionResponses
        {
            get
            {
                // Lazy creation lets callers Add without a null check.
                if (m_ProfileTransactionResponses == null)
                    m_ProfileTransactionResponses = new List<ProfileTransactionResponse>();
                return m_ProfileTransactionResponses;
            }
            set { m_ProfileTransactionResponses = value; }
        }

        internal void WriteProfileResponses(XmlTextWriter xmlWriter, string settingName)
		{
			xmlWriter.WriteStartElement(settingName);

            // Checking the field avoids creating a list just to write; with no responses the
            // wrapper is written empty.
            if (m_ProfileTransactionResponses != null && m_ProfileTransactionResponses.Count > 0)
            {
                foreach (ProfileTransactionResponse profTransactionResponse in m_ProfileTransactionResponses)
                {
                    profTransactionResponse.WriteProfileTransactionResponse(xmlWriter, "PROFTRNRS");
                }
            }

			// Write an end tag
			xmlWriter.WriteEndElement();
		}
	}
}
