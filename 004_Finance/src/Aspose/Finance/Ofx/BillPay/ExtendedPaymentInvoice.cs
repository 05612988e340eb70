/*
 * Wraps a list of invoices. Entries are read from the matching direct children of an XML node, in
 * document order, and each is written back inside a wrapper element named by the caller.
 */
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class ExtendedPaymentInvoice
    {
        #region public Constructors
        public ExtendedPaymentInvoice()
        {
        }
        #endregion
        /// <summary>
        /// Each matching child adds one Invoice built from that child, so repeated children give
        /// repeated entries, and unmatched children are ignored.
        /// </summary>
        internal ExtendedPaymentInvoice(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589315)))
                {
                    Invoices.Add(new Invoice(childNode));
                }
            }
        }
        #region public Properties
        /// <summary>
        /// Created empty on first read and kept afterwards. After a null assignment, the next read
        /// creates a new empty list.
        /// </summary>
        public List<Invoice> Invoices
        {
            get
            {
                if (this._invoices == null)
                {
                    this._invoices = new List<Invoice>();
                }
                return this._invoices;
            }
               set
            {
                this._invoices = value;
            }
        }
        #endregion
        #region internal methods
        /// <summary>
        /// The wrapper element is written even when the list is null or empty, so a present but
        /// empty aggregate round-trips as an empty element. Each invoice is written under the same
        /// name key the constructor matched.
        /// </summary>
        internal void WriteInvoices(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            if (this._invoices != null && this._invoices.Count > 0)
            {
                foreach (Invoice invoice in this._invoices)
                {
                    invoice.WriteXml(writer, StringTable2.fmp(1901589315));
                }
            }
            writer.WriteEndElement();
        }
        #endregion
        #region Fields
        private List<Invoice> _invoices;
        #endregion
    }
}
