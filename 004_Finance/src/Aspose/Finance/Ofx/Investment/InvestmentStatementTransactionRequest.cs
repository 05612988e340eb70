/*
 * Wraps a full investment statement request in a transaction envelope. The constructor lets the
 * base type read the same node, then keeps an optional extension and the INVSTMTRQ body. WriteXml
 * writes the base content, the extension and the body, in that order, inside one caller-named
 * element.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Request to obtain full statement on the investment account.
    /// </summary>
    public class InvestmentStatementTransactionRequest : AbstractTransactionRequest
    {
        #region Fields
        OfxExtensionType _ofxExtension;
        InvestmentStatementRequest _investmentStatementRequest;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentStatementTransactionRequest()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentStatementTransactionRequest(XmlNode node)
            : base(node)
        {
            // Only OFXEXTENSION and INVSTMTRQ are handled by this loop; other children are ignored
            // here. If either one repeats, the later object replaces the earlier one.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("OFXEXTENSION"))
                {
                    _ofxExtension = new OfxExtensionType(n);
                }
                else if (n.LocalName.Equals("INVSTMTRQ"))
                {
                    _investmentStatementRequest = new InvestmentStatementRequest(n);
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

        public InvestmentStatementRequest InvestmentStatementRequest
        {
            get
            {
                return _investmentStatementRequest;
            }
            set
            {
                _investmentStatementRequest = value;
            }
        }

        #endregion Properties

        #region Methods

        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            // Resolves to the one-argument WriteXml rather than this two-argument method, so
            // nothing recurses. Its output comes first inside the element.
            WriteXml(writer);

            // Each part is written only when non-null, with the extension placed before the
            // request body.
            if (_ofxExtension != null)
            {
                _ofxExtension.SerializeExtension(writer, "OFXEXTENSION");
            }
            if (_investmentStatementRequest != null)
            {
                _investmentStatementRequest.WriteXml(writer, "INVSTMTRQ");
            }
            writer.WriteEndElement();
        }
        #endregion Methods

    }
}
