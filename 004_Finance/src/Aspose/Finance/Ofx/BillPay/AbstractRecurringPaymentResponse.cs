/*
 * Base for recurring payment responses that carries one recurring server identifier, read from the
 * node's children and written back by WriteRecurringServerId.
 */
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public abstract class AbstractRecurringPaymentResponse
    {
        internal AbstractRecurringPaymentResponse()
        {
        }
        /// <summary>
        /// Reads only the identifier child. If it is repeated, the last value wins, and other
        /// children are left for subclass constructors.
        /// </summary>
        internal AbstractRecurringPaymentResponse(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901578551)))
                {
                    this._recurringServerId = childNode.InnerText;
                }
            }
        }
        public string RecurringServerId
        {
            get
            {
                return this._recurringServerId;
            }
               set
            {
                this._recurringServerId = value;
            }
        }
        /// <summary>
        /// Writes the bare child element inside the caller's open element. A null identifier writes
        /// nothing.
        /// </summary>
        internal void WriteRecurringServerId(XmlTextWriter writer)
        {
            if (this._recurringServerId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901578551), this._recurringServerId);
            }
        }
        private string _recurringServerId;
    }
}
