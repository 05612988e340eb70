/*
 * Reads a JRNLFUND element's destination sub-account, source sub-account and total on top of the
 * fields handled by AbstractInvestmentTransaction, and writes them back in the same element form.
 * The parse constructor lets the base constructor run first and then reads its own children, and
 * WriteJournalFund likewise writes the base fields before its own.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for JRNLFUND element.
    /// </summary>
    public class JournalFund : AbstractInvestmentTransaction
    {
        private SubAccountEnum _subAccountTo;
        private SubAccountEnum _subAccountFrom;
        /// <summary>
        /// Raw TOTAL text. When it is null the element is omitted on write.
        /// </summary>
        private string _total;

        public JournalFund()
        {
        }

        internal JournalFund(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // Enum.Parse throws when the text is neither a member name nor a number, so one
                // bad sub-account value stops the whole element from being built. Other children
                // are ignored here, and a repeated tag overwrites the earlier value.
                if (node.LocalName.Equals("SUBACCTTO"))
                    this._subAccountTo = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                else if (node.LocalName.Equals("SUBACCTFROM"))
                    this._subAccountFrom = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                else if (node.LocalName.Equals("TOTAL"))
                    this._total = node.InnerText;
            }
        }

        /// <summary>
        /// Element SUBACCTTO.
        /// To specify the destination sub-Account.
        /// </summary>
        public SubAccountEnum SubAccountTo
        {
            get { return this._subAccountTo; }
            set { this._subAccountTo = value; }
        }

        /// <summary>
        /// Element SUBACCTFROM.
        /// To specify the source sub-Account.
        /// </summary>
        public SubAccountEnum SubAccountFrom
        {
            get { return this._subAccountFrom; }
            set { this._subAccountFrom = value; }
        }

        /// <summary>
        /// Element TOTAL.
        /// For cash movements, the value can be set to “0”.
        /// </summary>
        public string Total
        {
            get { return this._total; }
            set { this._total = value; }
        }

        internal void WriteJournalFund(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteInvestmentTransaction(w);
            // Both sub-account elements are always written, SUBACCTTO first, using the enum's
            // default value when nothing was parsed or set. TOTAL is written only when non-null.
            w.WriteElementString("SUBACCTTO", Enum.GetName(typeof(SubAccountEnum), this._subAccountTo));
            w.WriteElementString("SUBACCTFROM", Enum.GetName(typeof(SubAccountEnum), this._subAccountFrom));
            if (this._total != null)
                w.WriteElementString("TOTAL", this._total);
            w.WriteEndElement();
        }

    }

}
