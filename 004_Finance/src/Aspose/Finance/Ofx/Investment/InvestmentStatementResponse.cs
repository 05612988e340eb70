/*
 * Holds an investment statement response: an as-of date, a default currency, the account, and
 * optional blocks for transactions, positions, balances, open orders, marketing text and 401(k)
 * data. The internal constructor dispatches each child element to the type that parses it.
 * WriteXml calls each block's own writer in a fixed order inside a caller-named element. Blocks
 * that were never present stay null and are left out on write, while CURDEF is written every time.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Returns the requested information about the investment account.
    /// </summary>
    public class InvestmentStatementResponse
    {
        #region Fields
        string _dateAsOf;
        /// <summary>
        /// Defaults to USD. A response parsed without CURDEF, or built with the parameterless
        /// constructor, therefore writes CURDEF as USD.
        /// </summary>
        CurrencyEnum _currency = CurrencyEnum.USD;
        InvestmentAccount _investmentAccount;
        /// <summary>
        /// Each nested block is held as a single object. The list types parse and write their own
        /// repeated children.
        /// </summary>
        InvestmentTransactionList _investmentTransactionList;
        InvestmentPositionList _investmentPositionList;
        InvestmentBalance _investmentBalance;
        InvestmentOpenOrderList _investmentOpenOrderList;
        string _marketingInformation;
        Investment401k _investment401K;
        Investment401kBalance _investment401KBalance;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentStatementResponse()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentStatementResponse(XmlNode node)
        {
            // Unknown children are ignored. A repeated child replaces the earlier object, so two
            // INVPOSLIST elements keep only the second.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("DTASOF"))
                {
                    _dateAsOf = n.InnerText;
                }
                else if (n.LocalName.Equals("CURDEF"))
                {
                    // Enum.Parse is case-sensitive and throws for text that is neither a member
                    // name nor a number. That aborts building the whole response.
                    _currency = (CurrencyEnum)Enum.Parse(typeof(CurrencyEnum), n.InnerText);
                }
                else if (n.LocalName.Equals("INVACCTFROM"))
                {
                    _investmentAccount = new InvestmentAccount(n);
                }
                else if (n.LocalName.Equals("INVTRANLIST"))
                {
                    _investmentTransactionList = new InvestmentTransactionList(n);
                }
                else if (n.LocalName.Equals("INVPOSLIST"))
                {
                    _investmentPositionList = new InvestmentPositionList(n);
                }
                else if (n.LocalName.Equals("INVBAL"))
                {
                    _investmentBalance = new InvestmentBalance(n);
                }
                else if (n.LocalName.Equals("INVOOLIST"))
                {
                    _investmentOpenOrderList = new InvestmentOpenOrderList(n);
                }
                // This starts a second if-chain. Every tag tested across both chains is distinct,
                // so each child still sets at most one field.
                if (n.LocalName.Equals("MKTGINFO"))
                {
                    // Uses the element's inner text, so any markup nested inside MKTGINFO is
                    // flattened to its text content.
                    _marketingInformation = n.InnerText;
                }
                else if (n.LocalName.Equals("INV401K"))
                {
                    _investment401K = new Investment401k(n);
                }
                else if (n.LocalName.Equals("INV401KBAL"))
                {
                    _investment401KBalance = new Investment401kBalance(n);
                }
            }
        }
        #endregion Constructor

        #region Properties

        public string DateAsOf
        {
            get
            {
                return _dateAsOf;
            }
            set
            {
                _dateAsOf = value;
            }
        }

        public CurrencyEnum Currency
        {
            get
            {
                return _currency;
            }
            set
            {
                _currency = value;
            }
        }

        public InvestmentAccount InvestmentAccountFrom
        {
            get
            {
                return _investmentAccount;
            }
            set
            {
                _investmentAccount = value;
            }
        }

        public InvestmentTransactionList InvestmentTransactionList
        {
            get
            {
                return _investmentTransactionList;
            }
            set
            {
                _investmentTransactionList = value;
            }
        }

        public InvestmentPositionList InvestmentPositionList
        {
            get
            {
                return _investmentPositionList;
            }
            set
            {
                _investmentPositionList = value;
            }
        }

        public InvestmentBalance InvestmentBalance
        {
            get
            {
                return _investmentBalance;
            }
            set
            {
                _investmentBalance = value;
            }
        }

        public InvestmentOpenOrderList InvestmentOpenOrderList
        {
            get
            {
                return _investmentOpenOrderList;
            }
            set
            {
                _investmentOpenOrderList = value;
            }
        }

        public string MarketingInformation
        {
            get
            {
                return _marketingInformation;
            }
            set
            {
                _marketingInformation = value;
            }
        }

        public Investment401k Investment401k
        {
            get
            {
                return _investment401K;
            }
            set
            {
                _investment401K = value;
            }
        }

        public Investment401kBalance Investment401kBalance
        {
            get
            {
                return _investment401KBalance;
            }
            set
            {
                _investment401KBalance = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The output order is fixed here and can differ from the order in which the children were
        /// read.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);
            if (_dateAsOf != null)
            {
                writer.WriteElementString("DTASOF", _dateAsOf);
            }
            // CURDEF has no null check because the field is a value type and always holds some
            // member.
            writer.WriteElementString("CURDEF", Enum.GetName(typeof(CurrencyEnum), _currency));
            if (_investmentAccount != null)
            {
                _investmentAccount.WriteXml(writer, "INVACCTFROM");
            }
            if (_investmentTransactionList != null)
            {
                // Each block is written by its own writer method, which receives the tag to wrap
                // itself in.
                _investmentTransactionList.WriteTransactions(writer, "INVTRANLIST");
            }
            if (_investmentPositionList != null)
            {
                _investmentPositionList.WriteXml(writer, "INVPOSLIST");
            }
            if (_investmentBalance != null)
            {
                _investmentBalance.WriteInvestmentBalance(writer, "INVBAL");
            }
            if (_investmentOpenOrderList != null)
            {
                _investmentOpenOrderList.WriteOpenOrders(writer, "INVOOLIST");
            }
            if (_marketingInformation != null)
            {
                writer.WriteElementString("MKTGINFO", _marketingInformation);
            }
            if (_investment401K != null)
            {
                _investment401K.WriteInvestment401k(writer, "INV401K");
            }
            if (_investment401KBalance != null)
            {
                _investment401KBalance.WriteInvestment401kBalance(writer, "INV401KBAL");
            }
            writer.WriteEndElement();
        }
        #endregion Methods
    }
}
