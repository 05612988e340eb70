/*
 * Reads a MARGININTEREST element's total, funding sub-account and two optional currency blocks on
 * top of the AbstractInvestmentTransaction fields, and writes them back. The base constructor runs
 * before this class reads its own children, and writing emits the base fields, then TOTAL,
 * SUBACCTFUND, CURRENCY and ORIGCURRENCY.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for MARGININTEREST element.
    /// </summary>
    public class MarginInterest : AbstractInvestmentTransaction
    {
        private string _total;
        private SubAccountEnum _subAccountFund;
        /// <summary>
        /// Both currency fields use the same Currency type and differ only in the tag they are read
        /// from and written to. Either may be null, and a null one is simply not written.
        /// </summary>
        private Currency _currency;
        private Currency _originCurrency;

        public MarginInterest()
        {
        }

        internal MarginInterest(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // TOTAL is kept as raw text, and SUBACCTFUND goes through Enum.Parse, which throws
                // on unknown text. CURRENCY and ORIGCURRENCY each build a Currency from their own
                // node. A second occurrence of any tag replaces the first, and other children are
                // ignored here.
                if (node.LocalName.Equals("TOTAL"))
                    this._total = node.InnerText;
                else if (node.LocalName.Equals("SUBACCTFUND"))
                    this._subAccountFund = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), node.InnerText);
                else if (node.LocalName.Equals("CURRENCY"))
                    this._currency = new Currency(node);
                else if (node.LocalName.Equals("ORIGCURRENCY"))
                    this._originCurrency = new Currency(node);
            }
        }

        /// <summary>
        /// Element TOTAL.
        /// Total amount of interest expense on the margin balance.
        /// </summary>
        public string Total
        {
            get { return this._total; }
            set { this._total = value; }
        }

        /// <summary>
        /// Element SUBACCTFUND.
        /// </summary>
        public SubAccountEnum SubAccountFund
        {
            get { return this._subAccountFund; }
            set { this._subAccountFund = value; }
        }

        /// <summary>
        /// Element CURRENCY.
        /// </summary>
        public Currency Currency
        {
            get { return this._currency; }
            set { this._currency = value; }
        }

        /// <summary>
        /// Element ORIGCURRENCY.
        /// </summary>
        public Currency OriginCurrency
        {
            get { return this._originCurrency; }
            set { this._originCurrency = value; }
        }

        internal void WriteMarginInterest(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteInvestmentTransaction(w);
            if (this._total != null)
                w.WriteElementString("TOTAL", this._total);
            // SUBACCTFUND is always written, so an instance built with the parameterless
            // constructor outputs the enum's default value here, while TOTAL and the currencies
            // are skipped when null.
            w.WriteElementString("SUBACCTFUND", Enum.GetName(typeof(SubAccountEnum), this._subAccountFund));
            if (this._currency != null)
                this._currency.WriteCurrencyXml(w, "CURRENCY");
            if (this._originCurrency != null)
                this._originCurrency.WriteCurrencyXml(w, "ORIGCURRENCY");
            w.WriteEndElement();
        }

    }

}
