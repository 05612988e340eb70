/*
 * Holds the identifying fields of an investment transaction: institution and server ids, trade and
 * settle dates, a reversal id and a memo. The internal constructor copies each recognised child's
 * inner text into a string field. WriteXml writes the non-null fields back in a fixed order under
 * a caller-named element. No value is parsed or validated, so dates and ids round-trip as the
 * exact text that was read.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Represents investment transaction.
    /// </summary>
    public class InvestmentTransaction
    {
        #region Fields
        /// <summary>
        /// Every field is a raw string. Null means the element was absent from the input or never
        /// assigned.
        /// </summary>
        string _financiaInstitutiontransactionId;
        string _serverId;
        string _tradeDate;
        string _settleDate;
        /// <summary>
        /// Holds the text of the REVERSALFITID element.
        /// </summary>
        string _reversalFinancialinstitutionTransaction;
        string _memo;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentTransaction()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentTransaction(XmlNode node)
        {
            // Unrecognised children are ignored, and a repeated child overwrites the earlier
            // value. For example, two MEMO elements leave only the second memo.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("FITID"))
                {
                    _financiaInstitutiontransactionId = n.InnerText;
                }
                else if (n.LocalName.Equals("SRVRTID"))
                {
                    _serverId = n.InnerText;
                }
                else if (n.LocalName.Equals("DTTRADE"))
                {
                    _tradeDate = n.InnerText;
                }
                else if (n.LocalName.Equals("DTSETTLE"))
                {
                    _settleDate = n.InnerText;
                }
                else if (n.LocalName.Equals("REVERSALFITID"))
                {
                    _reversalFinancialinstitutionTransaction = n.InnerText;
                }
                else if (n.LocalName.Equals("MEMO"))
                {
                    _memo = n.InnerText;
                }
            }
        }
        #endregion Constructor

        #region Properties

        public string FITransactionId
        {
            get
            {
                return _financiaInstitutiontransactionId;
            }
            set
            {
                _financiaInstitutiontransactionId = value;
            }
        }

        public string ServerId
        {
            get
            {
                return _serverId;
            }
            set
            {
                _serverId = value;
            }
        }

        public string TradeDate
        {
            get
            {
                return _tradeDate;
            }
            set
            {
                _tradeDate = value;
            }
        }

        public string SettleDate
        {
            get
            {
                return _settleDate;
            }
            set
            {
                _settleDate = value;
            }
        }

        public string ReversalFITransactionId
        {
            get
            {
                return _reversalFinancialinstitutionTransaction;
            }
            set
            {
                _reversalFinancialinstitutionTransaction = value;
            }
        }

        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                _memo = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Element order is fixed here, so a transaction read with MEMO first is written with MEMO
        /// last.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            // Only null causes an element to be skipped. An empty string still produces an empty
            // FITID element.
            if (_financiaInstitutiontransactionId != null)
            {
                writer.WriteElementString("FITID", _financiaInstitutiontransactionId);
            }
            if (_serverId != null)
            {
                writer.WriteElementString("SRVRTID", _serverId);
            }
            if (_tradeDate != null)
            {
                writer.WriteElementString("DTTRADE", _tradeDate);
            }
            if (_settleDate != null)
            {
                writer.WriteElementString("DTSETTLE", _settleDate);
            }
            if (_reversalFinancialinstitutionTransaction != null)
            {
                writer.WriteElementString("REVERSALFITID", _reversalFinancialinstitutionTransaction);
            }
            if (_memo != null)
            {
                writer.WriteElementString("MEMO", _memo);
            }
            writer.WriteEndElement();
        }
        #endregion Methods
    }
}
