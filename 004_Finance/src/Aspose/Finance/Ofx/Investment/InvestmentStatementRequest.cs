/*
 * Describes what an investment statement request asks for: the account, transaction and position
 * options, and a set of include switches. The internal constructor reads these from an element's
 * children, and WriteXml writes them back in a fixed order. The open-order and balance switches
 * are written every time. The 401(k), 401(k)-balance and transaction-image switches each carry a
 * presence flag and are written only after being read or assigned. Nested options such as INCTRAN
 * and INCPOS are delegated to their own types for both reading and writing.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Request to obtain information about an investment account.
    /// </summary>
    public class InvestmentStatementRequest
    {
        #region Fields
        InvestmentAccount _investmentAccount;
        IncTransaction _incTransaction;
        /// <summary>
        /// The open-order and balance switches have no presence flag. A default instance holds
        /// false for both and still writes them.
        /// </summary>
        bool _includeOpenOrder;
        IncPosition _incPosition;
        bool _includeBalance;
        bool _include401K;
        bool _include401KBalance;
        bool _includeTransactionImage;

        /// <summary>
        /// Presence flags for the three optional switches are raised by both the constructor and
        /// the setters. They let WriteXml tell an explicit false apart from a value never given.
        /// </summary>
        bool _isInclude401K;
        bool _isInclude401KBalance;
        bool _isIncludeTransactionImage;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentStatementRequest()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentStatementRequest(XmlNode node)
        {
            // Children with other names are ignored, and a repeated child overwrites the value
            // read before it.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("INVACCTFROM"))
                {
                    _investmentAccount = new InvestmentAccount(n);
                }
                else if (n.LocalName.Equals("INCTRAN"))
                {
                    _incTransaction = new IncTransaction(n);
                }
                else if (n.LocalName.Equals("INCOO"))
                {
                    // No flag is set here, because INCOO is written back whether or not it
                    // appeared in the input.
                    _includeOpenOrder = InvariantFormatter.ParseBoolean(n.InnerText);
                }
                else if (n.LocalName.Equals("INCPOS"))
                {
                    _incPosition = new IncPosition(n);
                }
                else if (n.LocalName.Equals("INCBAL"))
                {
                    _includeBalance = InvariantFormatter.ParseBoolean(n.InnerText);
                }
                else if (n.LocalName.Equals("INC401K"))
                {
                    _include401K = InvariantFormatter.ParseBoolean(n.InnerText);
                    // The flag is raised alongside the value, so a parsed false still round-trips.
                    _isInclude401K = true;
                }
                else if (n.LocalName.Equals("INC401KBAL"))
                {
                    _include401KBalance = InvariantFormatter.ParseBoolean(n.InnerText);
                    _isInclude401KBalance = true;
                }
                else if (n.LocalName.Equals("INCLUDETRANIMG"))
                {
                    _includeTransactionImage = InvariantFormatter.ParseBoolean(n.InnerText);
                    _isIncludeTransactionImage = true;
                }
            }
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Returns investment account from which request were sent.
        /// </summary>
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

        /// <summary>
        /// Information to include about investment transactions. Valid only for investment accounts.
        /// </summary>
        public IncTransaction IncTransaction
        {
            get
            {
                return _incTransaction;
            }
            set
            {
                _incTransaction = value;
            }
        }

        /// <summary>
        /// Y = include open order data, N = omit open order data. Default is N.
        /// </summary>
        public bool IncludeOpenOrder
        {
            get
            {
                return _includeOpenOrder;
            }
            set
            {
                _includeOpenOrder = value;
            }
        }

        /// <summary>
        /// Information to include about investment positions.
        /// </summary>
        public IncPosition IncPosition
        {
            get
            {
                return _incPosition;
            }
            set
            {
                _incPosition = value;
            }
        }

        /// <summary>
        /// Y = include balance data, N = omit balance data. Default is N.
        /// </summary>
        public bool IncludeBalance
        {
            get
            {
                return _includeBalance;
            }
            set
            {
                _includeBalance = value;
            }
        }

        /// <summary>
        /// Y = include 401K data, N = omit 401K data. Default is N.
        /// </summary>
        public bool Include401K
        {
            get
            {
                return _include401K;
            }
            set
            {
                _include401K = value;
                // Any assignment, true or false, marks INC401K for output. Nothing in this class
                // clears that mark afterwards.
                _isInclude401K = true;
            }
        }

        /// <summary>
        /// Y = include 401K balance data, N = omit 401K balance data. Default is N.
        /// </summary>
        public bool Include401KBalance
        {
            get
            {
                return _include401KBalance;
            }
            set
            {
                _include401KBalance = value;
                _isInclude401KBalance = true;
            }
        }

        /// <summary>
        /// Y = include image of transaction; N = omit image of transaction.
        /// </summary>
        public bool IncludeTransactionImage
        {
            get
            {
                return _includeTransactionImage;
            }
            set
            {
                _includeTransactionImage = value;
                _isIncludeTransactionImage = true;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Element order is fixed here, independent of the order in which the values were parsed or
        /// assigned.
        /// </summary>
        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            if (_investmentAccount != null)
            {
                _investmentAccount.WriteXml(writer, "INVACCTFROM");
            }
            if (_incTransaction != null)
            {
                // INCTRAN and INCPOS are written by their own types and skipped while null.
                _incTransaction.WriteElement(writer, "INCTRAN");
            }
            // Written even when IncludeOpenOrder was never set, in which case it carries the false
            // default.
            writer.WriteElementString("INCOO", InvariantFormatter.ToInvariantString(_includeOpenOrder));
            if (_incPosition != null)
            {
                _incPosition.WriteIncPosition(writer, "INCPOS");
            }
            writer.WriteElementString("INCBAL", InvariantFormatter.ToInvariantString(_includeBalance));
            // Example: a new instance with only Include401K = false set writes INCOO, INCBAL and
            // INC401K, but not INC401KBAL or INCLUDETRANIMG.
            if (_isInclude401K)
            {
                writer.WriteElementString("INC401K", InvariantFormatter.ToInvariantString(_include401K));
            }
            if (_isInclude401KBalance)
            {
                writer.WriteElementString("INC401KBAL", InvariantFormatter.ToInvariantString(_include401KBalance));
            }
            if (_isIncludeTransactionImage)
            {
                writer.WriteElementString("INCLUDETRANIMG", InvariantFormatter.ToInvariantString(_includeTransactionImage));
            }
            writer.WriteEndElement();
        }
        #endregion Methods
    }
}
