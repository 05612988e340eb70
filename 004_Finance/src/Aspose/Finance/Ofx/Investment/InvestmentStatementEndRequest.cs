/*
 * Carries the parameters of a request for an investment closing statement: the account, an
 * optional date range and whether a statement image is wanted. The internal constructor reads
 * these from an element's children, and WriteXml writes them back in a fixed order under a
 * caller-chosen tag. Dates stay as raw strings. The image switch is paired with a presence flag,
 * so it is written only once it has been supplied.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Represents a request to obtain information about final investment statement.
    /// </summary>
    public class InvestmentStatementEndRequest
    {
        #region Fields
        InvestmentAccount _investmentAccount;
        /// <summary>
        /// Dates are kept exactly as the XML text, with no parsing and no check that the start
        /// precedes the end.
        /// </summary>
        string _startDate;
        string _endDate;
        bool _includeStatementImage;

        /// <summary>
        /// Becomes true once INCIMAGE has been read or IncludeStatementImage assigned. WriteXml
        /// emits INCIMAGE only when it is true.
        /// </summary>
        bool _isIncludeStatementImage;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentStatementEndRequest()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentStatementEndRequest(XmlNode node)
        {
            // Unrecognised children are ignored, and a repeated child replaces the value read
            // before it.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("INVACCTFROM"))
                {
                    _investmentAccount = new InvestmentAccount(n);
                }
                else if (n.LocalName.Equals("DTSTART"))
                {
                    _startDate = n.InnerText;
                }
                else if (n.LocalName.Equals("DTEND"))
                {
                    _endDate = n.InnerText;
                }
                else if (n.LocalName.Equals("INCIMAGE"))
                {
                    _includeStatementImage = InvariantFormatter.ParseBoolean(n.InnerText);
                    // Setting the flag here means a parsed INCIMAGE with a false value is written
                    // back rather than dropped.
                    _isIncludeStatementImage = true;
                }
            }
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Account request data corresponds to.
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
        /// Start date specified as a range.
        /// </summary>
        public string StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                _startDate = value;
            }
        }

        /// <summary>
        /// End date specified as a range.
        /// </summary>
        public string EndDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                _endDate = value;
            }
        }

        /// <summary>
        /// Y = include, N = omit. Default is N.
        /// </summary>
        public bool IncludeStatementImage
        {
            get
            {
                return _includeStatementImage;
            }
            set
            {
                _includeStatementImage = value;
                // Assigning false still marks the switch as present, so INCIMAGE is then written
                // carrying the false value.
                _isIncludeStatementImage = true;
            }
        }

        #endregion Properties

        #region Methods

        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            // Each element is omitted while its field is null. A default-constructed request
            // therefore writes only the empty wrapper element.
            if (_investmentAccount != null)
            {
                _investmentAccount.WriteXml(writer, "INVACCTFROM");
            }
            if (_startDate != null)
            {
                writer.WriteElementString("DTSTART", _startDate);
            }
            if (_endDate != null)
            {
                writer.WriteElementString("DTEND", _endDate);
            }
            if (_isIncludeStatementImage)
            {
                writer.WriteElementString("INCIMAGE", InvariantFormatter.ToInvariantString(_includeStatementImage));
            }
            writer.WriteEndElement();
        }
        #endregion Methods
    }
}
