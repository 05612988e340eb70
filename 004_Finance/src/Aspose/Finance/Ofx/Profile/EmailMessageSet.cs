/*
 * Wraps at most one email message-set version aggregate: it reads it from a matching child element
 * and writes it back inside an element named by the caller. The last matching child wins. Without
 * one, the property stays null and writing yields an empty wrapper.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container
    /// </summary>
    public class EmailMessageSet : AbstractMessageSet
    {

        #region Fields
        private EmailMessageSetV1 emailMessageSetV1Value;
        #endregion // Fields

        #region Constructors
        public EmailMessageSet()
        {
        }

        internal EmailMessageSet(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // Children with any other local name are ignored.
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_EMAILMESSAGESET_EMAILMESSAGESETV1))
                {
                    this.emailMessageSetV1Value = new EmailMessageSetV1(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public EmailMessageSetV1 EmailMessageSetV1
        {
            set
            {
                this.emailMessageSetV1Value = value;
            }
            get
            {
                return this.emailMessageSetV1Value;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// Uses the same element name for the version as the reader, keeping the round trip
        /// symmetric.
        /// </summary>
        internal void WriteEmailSet(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            if (this.emailMessageSetV1Value != null)
            {
                this.emailMessageSetV1Value.WriteEmailVersion(writer, OfxConst.C_OFX_PROFILE_EMAILMESSAGESET_EMAILMESSAGESETV1);
            }

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
