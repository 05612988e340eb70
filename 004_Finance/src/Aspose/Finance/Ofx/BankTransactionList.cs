/*
 * Holds a start date, an end date and a list of statement transactions. Values are read from the
 * direct children of an XML node and written back under a caller-chosen element name. Dates are
 * kept as raw inner text, with no parsing or checking. The writer emits the dates first and then
 * each transaction, skipping any date that is null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
namespace Aspose.Finance.Ofx
{
    public class BankTransactionList
    {
        #region public Constructors
        public BankTransactionList()
        {
        }
        #endregion
        /// <summary>
        /// If a date child appears more than once, the last value overwrites the earlier ones. Each
        /// transaction child adds a new entry in document order, and children with other names are
        /// ignored.
        /// </summary>
        internal BankTransactionList(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901590408)))
                {
                    this._dateStart = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901590454)))
                {
                    this._dataEnd = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589561)))
                {
                    StatementTransactions.Add(new StatementTransaction(childNode));
                }
            }
        }
        #region public Properties
        /// <summary>
        /// Returned exactly as read. An empty element gives an empty string, which is written back,
        /// since only null is skipped.
        /// </summary>
        public String StartDate
        {
            get
            {
                return this._dateStart;
            }
               set
            {
                this._dateStart = value;
            }
        }

        public String EndDate
        {
            get
            {
                return this._dataEnd;
            }
               set
            {
                this._dataEnd = value;
            }
        }

        /// <summary>
        /// Created empty on first read and kept. A null assigned through the setter is replaced by
        /// a new empty list on the next read.
        /// </summary>
        public List<StatementTransaction> StatementTransactions
        {
            get
            {
                if (this._statementTransactions == null)
                {
                    this._statementTransactions = new List<StatementTransaction>();
                }
                return this._statementTransactions;
            }
               set
            {
                this._statementTransactions = value;
            }
        }
        #endregion
        #region internal methods
        /// <summary>
        /// The output order is start date, end date, then transactions, whatever the source order
        /// was. Each transaction is written by its laq method with the same name key the
        /// constructor matched.
        /// </summary>
        internal void WriteTransactionList(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            if (this._dateStart != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901590408), this._dateStart);
            }
            if (this._dataEnd != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901590454), this._dataEnd);
            }
            if (this._statementTransactions != null && this._statementTransactions.Count > 0)
            {
                foreach (StatementTransaction statementTransaction in this._statementTransactions)
                {
                    statementTransaction.laq(writer, StringTable2.fmp(1901589561));
                }
            }
            writer.WriteEndElement();
        }
        #endregion
        #region private fields
        private String _dateStart;
        /// <summary>
        /// Backs EndDate and is read by the writer.
        /// </summary>
        private String _dataEnd;
        private List<StatementTransaction> _statementTransactions;
        #endregion
    }
}
