/*
 * Payee add request with a payee identifier, a Payee, a destination bank account and account
 * strings. Values are read from matching direct children of an XML node and written back in a
 * fixed order inside a caller-named element.
 */
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class PayeeRequest : AbstractPayeeRequest
    {
        #region public Constructors
        public PayeeRequest()
        {
        }
        #endregion
        /// <summary>
        /// The request base takes no node, so every field is read in this single pass. Scalar
        /// children that repeat keep the last value, and account children accumulate.
        /// </summary>
        internal PayeeRequest(XmlNode node) : base()
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                // The name key for the payee identifier is the same one ExtendedPayee uses for its
                // identifier.
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589491)))
                {
                    this._payeeId = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589361)))
                {
                    this.Payee = new Payee(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589373)))
                {
                    this.BankAccountTo = new BankAccount(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589356)))
                {
                    // Each account child's inner text becomes one entry. Because the getter
                    // creates the list on demand, the first Add always has a list to add to.
                    this.PayeeAccounts.Add(childNode.InnerText);
                }
            }
        }
        #region public Properties
        public string PayeeId
        {
            get
            {
                return this._payeeId;
            }
               set
            {
                this._payeeId = value;
            }
        }

        public Payee Payee
        {
            get
            {
                return this._payee;
            }
               set
            {
                this._payee = value;
            }
        }

        public BankAccount BankAccountTo
        {
            get
            {
                return this._bankAccountTo;
            }
               set
            {
                this._bankAccountTo = value;
            }
        }

        /// <summary>
        /// Created empty on first read. Reading it alone does not change what is written, because
        /// an empty list is skipped.
        /// </summary>
        public List<string> PayeeAccounts
        {
            get
            {
                if (this._payeeAccounts == null)
                {
                    this._payeeAccounts = new List<string>();
                }
                return this._payeeAccounts;
            }
               set
            {
                this._payeeAccounts = value;
            }
        }
        #endregion
        #region internal methods
        /// <summary>
        /// The output order is payee identifier, payee, bank account, then the account strings. A
        /// null field is left out, so an unfilled request writes only the empty element named
        /// localName.
        /// </summary>
        internal void WritePayeeRequest(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            if (this._payeeId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589491), this._payeeId);
            }
            if (this._payee != null)
            {
                this._payee.WriteXml(writer, StringTable2.fmp(1901589361));
            }
            if (this._bankAccountTo != null)
            {
                this._bankAccountTo.WriteXmlElement(writer, StringTable2.fmp(1901589373));
            }
            // Each string becomes its own element under the same name key the constructor matched.
            if (this._payeeAccounts != null && this._payeeAccounts.Count > 0)
            {
                foreach (string payeeAccount in this._payeeAccounts)
                {
                    writer.WriteElementString(StringTable2.fmp(1901589356), payeeAccount);
                }
            }
            writer.WriteEndElement();
        }
        #endregion
        #region Fields
        private string _payeeId;
        private Payee _payee;
        private BankAccount _bankAccountTo;
        private List<string> _payeeAccounts;
        #endregion
    }
}
