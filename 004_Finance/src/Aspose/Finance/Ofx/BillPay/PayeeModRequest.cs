/*
 * Payee modify request with a payee list identifier, a Payee, a destination bank account and a
 * list of payee account strings. The node constructor fills these from matching direct children,
 * and WritePayeeModRequest writes them back in a fixed order inside a caller-named element.
 */
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class PayeeModRequest : AbstractPayeeRequest
    {
        #region public Constructors
        public PayeeModRequest()
        {
        }
        #endregion
        /// <summary>
        /// Unlike the response types, this goes through the empty request base, so the identifier
        /// and every other field are read here. A repeated identifier, payee or bank account child
        /// replaces the earlier one, while each account child adds an entry.
        /// </summary>
        internal PayeeModRequest(XmlNode node) : base()
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589543)))
                {
                    this._payeeListId = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589361)))
                {
                    // Assigns through the property setter, which stores the new Payee in the same
                    // field the writer reads.
                    this.Payee = new Payee(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589373)))
                {
                    // Parsing of the bank account child is left to BankAccount's node constructor.
                    this._bankAccountTo = new BankAccount(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589356)))
                {
                    // Each account child contributes its inner text as one string, in document
                    // order. An empty element adds an empty string.
                    this.PayeeAccounts.Add(childNode.InnerText);
                }
            }
        }
        #region public Properties
        public string PayeeListId
        {
            get
            {
                return this._payeeListId;
            }
               set
            {
                this._payeeListId = value;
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
        /// Backed by a field whose name differs from the property's. The getter creates an empty
        /// list on first read, and the writer skips the accounts when the field is still null.
        /// </summary>
        public List<string> PayeeAccounts
        {
            get
            {
                if (this._newPayeeAccounts == null)
                {
                    this._newPayeeAccounts = new List<string>();
                }
                return this._newPayeeAccounts;
            }
               set
            {
                this._newPayeeAccounts = value;
            }
        }
        #endregion
        #region internal methods
        /// <summary>
        /// The output order is identifier, payee, bank account, then one element per account
        /// string. Null members are skipped, so a request with nothing set writes only the empty
        /// element named localName.
        /// </summary>
        internal void WritePayeeModRequest(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            if (this._payeeListId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589543), this._payeeListId);
            }
            if (this._payee != null)
            {
                this._payee.WriteXml(writer, StringTable2.fmp(1901589361));
            }
            if (this._bankAccountTo != null)
            {
                this._bankAccountTo.WriteXmlElement(writer, StringTable2.fmp(1901589373));
            }
            // Reads the field rather than the property, so writing never creates the list. Each
            // string becomes its own element under the name key the constructor matched.
            if (this._newPayeeAccounts != null && this._newPayeeAccounts.Count > 0)
            {
                foreach (string newPayeeAccount in this._newPayeeAccounts)
                {
                    writer.WriteElementString(StringTable2.fmp(1901589356), newPayeeAccount);
                }
            }
            writer.WriteEndElement();
        }
        #endregion
        #region Fields
        private string _payeeListId;
        private Payee _payee;
        private BankAccount _bankAccountTo;
        private List<string> _newPayeeAccounts;
        #endregion
    }
}
