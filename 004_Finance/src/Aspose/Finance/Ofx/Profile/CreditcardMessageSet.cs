/*
 * Wraps at most one credit card message-set version aggregate: it reads it from a matching child
 * element and writes it back inside an element named by the caller. A repeated child replaces the
 * earlier one. With none present, the property stays null and writing produces just the empty
 * wrapper.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container
    /// </summary>
    public class CreditcardMessageSet : AbstractMessageSet
    {

        #region Fields
        private CreditcardMessageSetV1 creditcardMessageSetV1Value;
        #endregion // Fields

        #region Constructors
        public CreditcardMessageSet()
        {
        }

        internal CreditcardMessageSet(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // Other children are skipped without error.
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_CREDITCARDMESSAGESET_CCMESSAGESETV1))
                {
                    this.creditcardMessageSetV1Value = new CreditcardMessageSetV1(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public CreditcardMessageSetV1 CreditcardMessageSetV1
        {
            set
            {
                this.creditcardMessageSetV1Value = value;
            }
            get
            {
                return this.creditcardMessageSetV1Value;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// Writes the version under the same element name the constructor matches, so the output
        /// parses back into this class.
        /// </summary>
        internal void WriteCardSet(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            if (this.creditcardMessageSetV1Value != null)
            {
                this.creditcardMessageSetV1Value.WriteCardVersion(writer, OfxConst.C_OFX_PROFILE_CREDITCARDMESSAGESET_CCMESSAGESETV1);
            }

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
