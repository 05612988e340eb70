/*
 * Wraps at most one bank message-set version aggregate: it reads it from a matching child element
 * and writes it back inside an element named by the caller. If several matching children appear,
 * only the last is kept. If none does, the property stays null and writing produces an empty
 * wrapper.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container
    /// </summary>
    public class BankMessageSet : AbstractMessageSet
    {

        #region Fields
        private BankMessageSetV1 bankMessageSetV1Value;
        #endregion // Fields

        #region Constructors
        public BankMessageSet()
        {
        }

        internal BankMessageSet(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // Children with other names are ignored, and a later match replaces an earlier
                // one.
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BANKMESSAGESET_BANKMESSAGESETV1))
                {
                    this.bankMessageSetV1Value = new BankMessageSetV1(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public BankMessageSetV1 BankMessageSetV1
        {
            set
            {
                this.bankMessageSetV1Value = value;
            }
            get
            {
                return this.bankMessageSetV1Value;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// The version element is written under the same name the reader matched, so the output can
        /// be parsed back by this class.
        /// </summary>
        internal void WriteBankSet(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            if (this.bankMessageSetV1Value != null)
            {
                this.bankMessageSetV1Value.WriteBankVersion(writer, OfxConst.C_OFX_PROFILE_BANKMESSAGESET_BANKMESSAGESETV1);
            }

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
