/*
 * Wraps a closing-statement request in a transaction envelope. The constructor lets the base type
 * read the same node first, then picks out an optional extension and the INVSTMTENDRQ body.
 * WriteXml writes the base content, the extension and the body, in that order, inside one
 * caller-named element.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Request to obtain final statement on the investment account.
    /// </summary>
    public class InvestmentStatementEndTransactionRequest : AbstractTransactionRequest
    {
        #region Fields
        OfxExtensionType _ofxExtension;
        InvestmentStatementEndRequest _investmentStatementEndRequest;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentStatementEndTransactionRequest()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentStatementEndTransactionRequest(XmlNode node)
            : base(node)
        {
            // Only OFXEXTENSION and INVSTMTENDRQ are handled by this loop; every other child is
            // ignored here. If either one repeats, the later object replaces the earlier one.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("OFXEXTENSION"))
                {
                    _ofxExtension = new OfxExtensionType(n);
                }
                else if (n.LocalName.Equals("INVSTMTENDRQ"))
                {
                    _investmentStatementEndRequest = new InvestmentStatementEndRequest(n);
                }
            }
        }
        #endregion Constructor

        #region Properties

        public OfxExtensionType OfxExtension
        {
            get
            {
                return _ofxExtension;
            }
            set
            {
                _ofxExtension = value;
            }
        }

        public InvestmentStatementEndRequest InvestmentStatementEndRequest
        {
            get
            {
                return _investmentStatementEndRequest;
            }
            set
            {
                _investmentStatementEndRequest = value;
            }
        }

        #endregion Properties

        #region Methods

        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            // This call resolves to the one-argument WriteXml, not to this two-argument method, so
            // there is no recursion. Its output comes first inside the element.
            WriteXml(writer);

            // The extension is written before the request body, and each is skipped while null.
            if (_ofxExtension != null)
            {
                _ofxExtension.SerializeExtension(writer, "OFXEXTENSION");
            }
            if (_investmentStatementEndRequest != null)
            {
                _investmentStatementEndRequest.WriteXml(writer, "INVSTMTENDRQ");
            }
            writer.WriteEndElement();
        }
        #endregion Methods

    }
}
