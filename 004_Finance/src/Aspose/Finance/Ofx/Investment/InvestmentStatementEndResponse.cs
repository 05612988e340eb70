/*
 * Holds a closing-statement response for one investment account: its default currency, the
 * account, and any number of closing records. Parsing walks the element's children and creates one
 * InvestmentClosing for each INVCLOSING child through a lazily built list. WriteXml emits CURDEF,
 * the account and then each closing, in that order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Represents a response to a request to obtain information about final investment statement.
    /// </summary>
    public class InvestmentStatementEndResponse
    {
        #region Fields
        /// <summary>
        /// This field has no initializer. An instance built without CURDEF holds the enum's zero
        /// value and still writes it.
        /// </summary>
        CurrencyEnum _currency;
        InvestmentAccount _investmentAccount;
        List<InvestmentClosing> _investmentClosings;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentStatementEndResponse()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentStatementEndResponse(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("CURDEF"))
                {
                    // Enum.Parse is case-sensitive and throws for text that is neither a member
                    // name nor a number. That stops the whole response from being built.
                    _currency = (CurrencyEnum)Enum.Parse(typeof(CurrencyEnum), n.InnerText);
                }
                else if (n.LocalName.Equals("INVACCTFROM"))
                {
                    _investmentAccount = new InvestmentAccount(n);
                }
                else if (n.LocalName.Equals("INVCLOSING"))
                {
                    // Goes through the property, so the list is created when the first closing
                    // arrives. Each repeated INVCLOSING adds another entry, in document order.
                    InvestmentClosings.Add(new InvestmentClosing(n));
                }
            }
        }
        #endregion Constructor

        #region Properties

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

        public List<InvestmentClosing> InvestmentClosings
        {
            get
            {
                // Created on first read. After null is assigned, the next read starts a new empty
                // list.
                if (_investmentClosings == null)
                {
                    _investmentClosings = new List<InvestmentClosing>();
                }
                return _investmentClosings;
            }
            set
            {
                _investmentClosings = value;
            }
        }

        #endregion Properties

        #region Methods

        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            writer.WriteElementString("CURDEF", Enum.GetName(typeof(CurrencyEnum), _currency));
            if (_investmentAccount != null)
            {
                _investmentAccount.WriteXml(writer, "INVACCTFROM");
            }
            // Uses the field directly, so writing a response with no closings never creates a
            // list.
            if (_investmentClosings != null && _investmentClosings.Count > 0)
            {
                foreach (InvestmentClosing ic in _investmentClosings)
                {
                    ic.WriteClosing(writer, "INVCLOSING");
                }
            }
            writer.WriteEndElement();
        }
        #endregion Methods
    }
}
