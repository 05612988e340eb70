/*
 * Payee modify response carrying the inherited list identifier plus a Payee, a destination bank
 * account, an optional ExtendedPayee and a list of account strings. Parsing passes over the node's
 * children twice: the base constructor picks out the identifier, then this constructor reads the
 * rest. The write method emits all of these inside an element named by the caller.
 */
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class PayeeModResponse : AbstractPayeeResponse
    {
        #region public Constructors
        public PayeeModResponse()
        {
        }
        #endregion
        /// <summary>
        /// The identifier is not matched here because base(node) has already read it from the same
        /// children. A repeated payee, bank account or extended payee child replaces the earlier
        /// one.
        /// </summary>
        internal PayeeModResponse(XmlNode node) : base(node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589361)))
                {
                    this.Payee = new Payee(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589373)))
                {
                    this.BankAccountTo = new BankAccount(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589274)))
                {
                    // The extended payee child is parsed by ExtendedPayee, including its optional
                    // scope flag.
                    this.ExtendedPayee = new ExtendedPayee(childNode);
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589356)))
                {
                    // Each account child adds its text as a separate entry, kept in document
                    // order.
                    this.PayeeAccounts.Add(childNode.InnerText);
                }
            }
        }
        #region public Properties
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

        public ExtendedPayee ExtendedPayee
        {
            get
            {
                return this._extendedPayee;
            }
               set
            {
                this._extendedPayee = value;
            }
        }

        /// <summary>
        /// Created empty on first read and kept afterwards. After a null assignment, the next read
        /// recreates it.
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
        /// The output order is identifier, payee, bank account, account strings, then extended
        /// payee. Null members and an empty account list are skipped.
        /// </summary>
        internal void WritePayeeModResponse(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            // Writes the identifier from the base class first, directly inside the element just
            // opened.
            WritePayeeListId(writer);
            if (this._payee != null)
            {
                this._payee.WriteXml(writer, StringTable2.fmp(1901589361));
            }
            if (this._bankAccountTo != null)
            {
                this._bankAccountTo.WriteXmlElement(writer, StringTable2.fmp(1901589373));
            }
            if (this._payeeAccounts != null && this._payeeAccounts.Count > 0)
            {
                foreach (string payeeAccount in this._payeeAccounts)
                {
                    writer.WriteElementString(StringTable2.fmp(1901589356), payeeAccount);
                }
            }
            // The extended payee is written last here, after the account strings.
            if (this._extendedPayee != null)
            {
                this._extendedPayee.WriteExtendedPayee(writer, StringTable2.fmp(1901589274));
            }
            writer.WriteEndElement();
        }
        #endregion
        #region Fields
        private Payee _payee;
        private BankAccount _bankAccountTo;
        private List<string> _payeeAccounts;
        private ExtendedPayee _extendedPayee;
        #endregion
    }
}
