/*
 * Wraps a full investment statement response in a transaction envelope. The constructor lets the
 * base type read the node, then keeps an optional extension and the INVSTMTRS body. WriteXml emits
 * the base content, the extension and the body inside one element named by the caller.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Represents transaction data about ivestment statement.
    /// </summary>
    public class InvestmentStatementTransactionResponse : AbstractTransactionResponse
    {
        #region Fields
        OfxExtensionType _ofxExtension;
        InvestmentStatementResponse _investmentStatementResponse;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentStatementTransactionResponse()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentStatementTransactionResponse(XmlNode node)
            : base(node)
        {
            // Children other than OFXEXTENSION and INVSTMTRS are ignored by this loop. If either
            // one repeats, the last occurrence wins.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("OFXEXTENSION"))
                {
                    _ofxExtension = new OfxExtensionType(n);
                }
                else if (n.LocalName.Equals("INVSTMTRS"))
                {
                    _investmentStatementResponse = new InvestmentStatementResponse(n);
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

        public InvestmentStatementResponse InvestmentStatementResponse
        {
            get
            {
                return _investmentStatementResponse;
            }
            set
            {
                _investmentStatementResponse = value;
            }
        }

        #endregion Properties

        #region Methods

        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            // Calls the one-argument WriteXml, not this method, so its content precedes the
            // extension and the statement body.
            this.WriteXml(writer);
            // The extension and the body are each skipped while null.
            if (_ofxExtension != null)
            {
                _ofxExtension.SerializeExtension(writer, "OFXEXTENSION");
            }
            if (_investmentStatementResponse != null)
            {
                _investmentStatementResponse.WriteXml(writer, "INVSTMTRS");
            }
            writer.WriteEndElement();
        }
        #endregion Methods

    }
}
