/*
 * Reads an investment transaction list from an XmlNode into typed objects and writes it back out
 * through an XmlTextWriter. The internal constructor walks the element's direct children once. It
 * keeps DTSTART and DTEND as raw strings, sends each recognised transaction tag to the class of
 * the same kind, and puts INVBANKTRAN entries in a separate list. WriteTransactions writes the
 * dates, then every investment transaction in list order, then every bank transaction. Both lists
 * are created lazily by their getters, so the writer reads the fields directly and skips a list
 * that was never touched.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for INVTRANLIST element.
    /// </summary>
    public class InvestmentTransactionList
    {
        /// <summary>
        /// Raw DTSTART text. When it is null the element is left out on write, but an empty string
        /// still produces an element.
        /// </summary>
        private string _startDate;
        private string _endDate;
        /// <summary>
        /// Holds every non-bank transaction under its shared base type, and the writer picks each
        /// output tag from the runtime type. The field stays null until InvestmentTransactions is
        /// first read.
        /// </summary>
        private List<AbstractInvestmentTransactionBase> _investmentTransactions;
        /// <summary>
        /// Because bank transactions are kept apart, on write they always follow all investment
        /// transactions, however they were interleaved in the parsed input.
        /// </summary>
        private List<InvestmentBankTransaction> _bankTransactions;

        public InvestmentTransactionList()
        {
        }

        /// <summary>
        /// Only the parse path fills the object; the public parameterless constructor leaves both
        /// dates and both lists null.
        /// </summary>
        internal InvestmentTransactionList(XmlNode elem)
        {
            // Only direct children are examined, and children with any other local name are
            // ignored without error. LocalName is compared ordinally and case-sensitively, so a
            // namespace prefix makes no difference but "buystock" would not match. Repeated
            // transaction tags each append an entry, while a repeated DTSTART or DTEND overwrites
            // the earlier value.
            foreach (XmlNode node in elem.ChildNodes)
            {
                // The adds go through the properties rather than the fields, so a list is
                // allocated only when its first entry arrives. An element with no transactions
                // therefore leaves both list fields null.
                if (node.LocalName.Equals("DTSTART"))
                    _startDate = node.InnerText;
                else if (node.LocalName.Equals("DTEND"))
                    _endDate = node.InnerText;
                else if (node.LocalName.Equals("BUYDEBT"))
                    InvestmentTransactions.Add(new BuyDebt(node));
                else if (node.LocalName.Equals("BUYMF"))
                    InvestmentTransactions.Add(new BuyMutualFund(node));
                else if (node.LocalName.Equals("BUYOPT"))
                    InvestmentTransactions.Add(new BuyOption(node));
                else if (node.LocalName.Equals("BUYOTHER"))
                    InvestmentTransactions.Add(new BuyOther(node));
                else if (node.LocalName.Equals("BUYSTOCK"))
                    InvestmentTransactions.Add(new BuyStock(node));
                else if (node.LocalName.Equals("CLOSUREOPT"))
                    InvestmentTransactions.Add(new ClosureOption(node));
                else if (node.LocalName.Equals("INCOME"))
                    InvestmentTransactions.Add(new Income(node));
                else if (node.LocalName.Equals("INVEXPENSE"))
                    InvestmentTransactions.Add(new InvestmentExpense(node));
                else if (node.LocalName.Equals("JRNLFUND"))
                    InvestmentTransactions.Add(new JournalFund(node));
                else if (node.LocalName.Equals("JRNLSEC"))
                    InvestmentTransactions.Add(new JournalSecurity(node));
                else if (node.LocalName.Equals("MARGININTEREST"))
                    InvestmentTransactions.Add(new MarginInterest(node));
                else if (node.LocalName.Equals("REINVEST"))
                    InvestmentTransactions.Add(new Reinvest(node));
                else if (node.LocalName.Equals("RETOFCAP"))
                    InvestmentTransactions.Add(new ReturnOfCapital(node));
                else if (node.LocalName.Equals("SELLDEBT"))
                    InvestmentTransactions.Add(new SellDebt(node));
                else if (node.LocalName.Equals("SELLMF"))
                    InvestmentTransactions.Add(new SellMutualFund(node));
                else if (node.LocalName.Equals("SELLOPT"))
                    InvestmentTransactions.Add(new SellOption(node));
                else if (node.LocalName.Equals("SELLOTHER"))
                    InvestmentTransactions.Add(new SellOther(node));
                else if (node.LocalName.Equals("SELLSTOCK"))
                    InvestmentTransactions.Add(new SellStock(node));
                else if (node.LocalName.Equals("SPLIT"))
                    InvestmentTransactions.Add(new Split(node));
                else if (node.LocalName.Equals("TRANSFER"))
                    InvestmentTransactions.Add(new Transfer(node));
                else if (node.LocalName.Equals("INVBANKTRAN"))
                    this.InvestmentBankTransactions.Add(new InvestmentBankTransaction(node));
            }
        }

        /// <summary>
        /// Element DTSTART.
        /// </summary>
        public string StartDate
        {
            get { return this._startDate; }
            set { this._startDate = value; }
        }

        /// <summary>
        /// Element DTEND.
        /// </summary>
        public string EndDate
        {
            get { return this._endDate; }
            set { this._endDate = value; }
        }

        public List<AbstractInvestmentTransactionBase> InvestmentTransactions
        {
            // Creates an empty list on first read, so callers can Add without a null check.
            // Assigning null through the setter is allowed, and the next read replaces it with a
            // fresh empty list.
            get { if (this._investmentTransactions == null) this._investmentTransactions = new List<AbstractInvestmentTransactionBase>(); return this._investmentTransactions; }
            set { this._investmentTransactions = value; }
        }

        /// <summary>
        /// Element INVBANKTRAN
        /// used to record a bank transaction related to an investment account
        /// </summary>
        public List<InvestmentBankTransaction> InvestmentBankTransactions
        {
            get { if (this._bankTransactions == null) this._bankTransactions = new List<InvestmentBankTransaction>(); return _bankTransactions; }
            set { this._bankTransactions = value; }
        }

        /// <summary>
        /// Writes the whole list as one element whose tag is chosen by the caller. Child order is
        /// fixed: DTSTART, DTEND, investment transactions, then bank transactions.
        /// </summary>
        internal void WriteTransactions(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            if (this._startDate != null)
                w.WriteElementString("DTSTART", this._startDate);
            if (this._endDate != null)
                w.WriteElementString("DTEND", this._endDate);

            // Reads the field rather than the property, so writing never allocates a list, and a
            // null or empty list writes no transaction elements.
            if (this._investmentTransactions != null && this._investmentTransactions.Count > 0)
            {
                foreach (AbstractInvestmentTransactionBase tran in this._investmentTransactions)
                {
                    // The type tests run top to bottom and the first match wins, and an item whose
                    // type matches none of them is written as nothing. Each branch writes the same
                    // literal tag the constructor maps to that class, so a SellStock read from
                    // SELLSTOCK goes back out as SELLSTOCK.
                    if (tran is BuyDebt)
                        (tran as BuyDebt).WriteBuyDebt(w, "BUYDEBT");
                    else if (tran is BuyMutualFund)
                        (tran as BuyMutualFund).WriteBuyMutualFund(w, "BUYMF");
                    else if (tran is BuyOption)
                        (tran as BuyOption).WriteBuyOption(w, "BUYOPT");
                    else if (tran is BuyOther)
                        (tran as BuyOther).WriteBuyOther(w, "BUYOTHER");
                    else if (tran is BuyStock)
                        (tran as BuyStock).WriteBuyStock(w, "BUYSTOCK");
                    else if (tran is ClosureOption)
                        (tran as ClosureOption).WriteClosureOption(w, "CLOSUREOPT");
                    else if (tran is Income)
                        (tran as Income).WriteIncome(w, "INCOME");
                    else if (tran is InvestmentExpense)
                        (tran as InvestmentExpense).WriteExpense(w, "INVEXPENSE");
                    else if (tran is JournalFund)
                        (tran as JournalFund).WriteJournalFund(w, "JRNLFUND");
                    else if (tran is JournalSecurity)
                        (tran as JournalSecurity).WriteJournalSecurity(w, "JRNLSEC");
                    else if (tran is MarginInterest)
                        (tran as MarginInterest).WriteMarginInterest(w, "MARGININTEREST");
                    else if (tran is Reinvest)
                        (tran as Reinvest).WriteReinvest(w, "REINVEST");
                    else if (tran is ReturnOfCapital)
                        (tran as ReturnOfCapital).WriteReturnOfCapital(w, "RETOFCAP");
                    else if (tran is SellDebt)
                        (tran as SellDebt).WriteSellDebt(w, "SELLDEBT");
                    else if (tran is SellMutualFund)
                        (tran as SellMutualFund).WriteSellMutualFund(w, "SELLMF");
                    else if (tran is SellOption)
                        (tran as SellOption).WriteSellOption(w, "SELLOPT");
                    else if (tran is SellOther)
                        (tran as SellOther).WriteSellOther(w, "SELLOTHER");
                    else if (tran is SellStock)
                        (tran as SellStock).WriteSellStock(w, "SELLSTOCK");
                    else if (tran is Split)
                        (tran as Split).WriteSplit(w, "SPLIT");
                    else if (tran is Transfer)
                        (tran as Transfer).WriteXml(w, "TRANSFER");
                }
            }

            // Input ordered BUYSTOCK, INVBANKTRAN, INCOME is written back as BUYSTOCK, INCOME,
            // INVBANKTRAN.
            if (this._bankTransactions != null && this._bankTransactions.Count > 0)
            {
                foreach (InvestmentBankTransaction bank in this._bankTransactions)
                    bank.WriteInvestmentBankTransaction(w, "INVBANKTRAN");
            }

            // Closes the element opened at the start. The element is written even when both dates
            // and both lists are absent, which gives an empty element.
            w.WriteEndElement();
        }

    }

}
