/*
 * Wraps at most one bill payment message-set version aggregate: it reads it from a matching child
 * element and writes it back inside an element named by the caller. When the child repeats, the
 * last one wins. When it is missing, the property stays null and the output is an empty wrapper.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container
    /// </summary>
    public class BillPayMessageSet : AbstractMessageSet
    {

        #region Fields
        private BillPayMessageSetV1 billPayMessageSetV1Value;
        #endregion // Fields

        #region Constructors
        public BillPayMessageSet()
        {
        }

        internal BillPayMessageSet(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // Only this child name is recognised; every other child is ignored.
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESET_BILLPAYMESSAGESETV1))
                {
                    this.billPayMessageSetV1Value = new BillPayMessageSetV1(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public BillPayMessageSetV1 BillPayMessageSetV1
        {
            set
            {
                this.billPayMessageSetV1Value = value;
            }
            get
            {
                return this.billPayMessageSetV1Value;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// The version is written under the same tag name the reader looks for, which keeps output
        /// and input symmetric.
        /// </summary>
        internal void WriteBillPaySet(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            if (this.billPayMessageSetV1Value != null)
            {
                this.billPayMessageSetV1Value.WriteBillPayVersion(writer, OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESET_BILLPAYMESSAGESETV1);
            }

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
