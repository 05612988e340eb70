/*
 * Holds extended payment details: an enum saying what the payment is for, check and description
 * text, and an optional invoice aggregate. It reads them from an XML node's children and writes
 * them back inside a caller-named element. The enum value is paired with a bool flag, so it is
 * written only after it has been parsed or assigned. The invoice aggregate is read by passing its
 * child node to ExtendedPaymentInvoice and written through that type's WriteInvoices.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class ExtendedPayment
    {
        #region public Constructors
        public ExtendedPayment()
        {
        }
        #endregion
        /// <summary>
        /// Only the four matching children are read, and unmatched ones are ignored. If a child is
        /// repeated, the later one replaces the earlier value, including a second invoice
        /// aggregate.
        /// </summary>
        internal ExtendedPayment(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589407)))
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException for text that is
                    // neither a member name nor a number, which aborts the whole constructor.
                    this._extendedPaymentFor = (ExtendedPaymentForEnum)Enum.Parse(typeof(ExtendedPaymentForEnum), childNode.InnerText);
                    // Setting the flag here means a parsed value is written back by
                    // WriteExtendedPayment. Without it, the enum's zero default would be
                    // indistinguishable from an explicit value.
                    this._extendedPaymentForUndefined = true;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589390)))
                {
                    this._extendedPaymentCheck = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589409)))
                {
                    this._extendedPaymentDescription = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589328)))
                {
                    // The invoice aggregate child is parsed in full by ExtendedPaymentInvoice,
                    // which collects its invoice entries.
                    this._extendedPaymentInvoice = new ExtendedPaymentInvoice(childNode);
                }
            }
        }
        #region public  Properties
        /// <summary>
        /// Any assignment sets the flag, so even the enum's zero value is written afterwards. The
        /// flag cannot be cleared through this class.
        /// </summary>
        public ExtendedPaymentForEnum ExtendedPaymentFor
        {
            get
            {
                return this._extendedPaymentFor;
            }
               set
            {
                this._extendedPaymentFor = value;
                this._extendedPaymentForUndefined = true;
            }
        }

        public string ExtendedPaymentCheck
        {
            get
            {
                return this._extendedPaymentCheck;
            }
               set
            {
                this._extendedPaymentCheck = value;
            }
        }

        public string ExtendedPaymentDescription
        {
            get
            {
                return this._extendedPaymentDescription;
            }
               set
            {
                this._extendedPaymentDescription = value;
            }
        }

        /// <summary>
        /// May be null, and then no invoice element is written. Setting an empty
        /// ExtendedPaymentInvoice still writes an empty invoice element.
        /// </summary>
        public ExtendedPaymentInvoice ExtendedPaymentInvoice
        {
            get
            {
                return this._extendedPaymentInvoice;
            }
               set
            {
                this._extendedPaymentInvoice = value;
            }
        }
        #endregion
        #region internal methods
        /// <summary>
        /// The output order is the purpose, check, description, then the invoice aggregate, with
        /// null text and a null invoice skipped. With nothing set, only the empty element named
        /// localName is written.
        /// </summary>
        internal void WriteExtendedPayment(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            if (this._extendedPaymentForUndefined)
            {
                writer.WriteElementString(StringTable2.fmp(1901589407), Enum.GetName(typeof(ExtendedPaymentForEnum), this._extendedPaymentFor));
            }
            if (this._extendedPaymentCheck != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589390), this._extendedPaymentCheck);
            }
            if (this._extendedPaymentDescription != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589409), this._extendedPaymentDescription);
            }
            if (this._extendedPaymentInvoice != null)
            {
                // The invoice object writes its own wrapper under the same name key the
                // constructor matched, so the result reads back through the invoice branch.
                this._extendedPaymentInvoice.WriteInvoices(writer, StringTable2.fmp(1901589328));
            }
            writer.WriteEndElement();
        }
        #endregion
        #region private properties
        private ExtendedPaymentForEnum _extendedPaymentFor;
        /// <summary>
        /// True once ExtendedPaymentFor has been parsed or assigned. It is the only thing that
        /// decides whether the writer emits that value.
        /// </summary>
        private bool _extendedPaymentForUndefined;
        private string _extendedPaymentCheck;
        private string _extendedPaymentDescription;
        private ExtendedPaymentInvoice _extendedPaymentInvoice;
        #endregion
    }
}
