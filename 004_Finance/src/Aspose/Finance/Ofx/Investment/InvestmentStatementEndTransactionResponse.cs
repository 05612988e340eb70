/*
 * Wraps a closing-statement response in a transaction envelope. The constructor lets the base type
 * read the node, then keeps an optional extension and the INVSTMTENDRS body. WriteXml emits the
 * base content, the extension and the body, in that order, inside one element whose name the
 * caller chooses.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Investment Statement End Transaction Response
    /// </summary>
    public class InvestmentStatementEndTransactionResponse : AbstractTransactionResponse
    {
        #region Fields
        OfxExtensionType _ofxExtension;
        InvestmentStatementEndResponse _investmentStatementEndResponse;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Creates new instance.
        /// </summary>
        public InvestmentStatementEndTransactionResponse()
        {
        }

        /// <summary>
        /// Creates new instance from XML node.
        /// </summary>
        /// <param name="node">The XML node.</param>
        internal InvestmentStatementEndTransactionResponse(XmlNode node)
            : base(node)
        {
            // Children other than OFXEXTENSION and INVSTMTENDRS are ignored by this loop. If
            // either one repeats, the last occurrence wins.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("OFXEXTENSION"))
                {
                    _ofxExtension = new OfxExtensionType(n);
                }
                else if (n.LocalName.Equals("INVSTMTENDRS"))
                {
                    _investmentStatementEndResponse = new InvestmentStatementEndResponse(n);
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
        
        public InvestmentStatementEndResponse InvestmentStatementEndResponse
        {
            get
            {
                return _investmentStatementEndResponse;
            }
            set
            {
                _investmentStatementEndResponse = value;
            }
        }

        #endregion Properties

        #region Methods

        internal void WriteXml(XmlTextWriter writer, string tag)
        {
            writer.WriteStartElement(tag);

            // Calls the one-argument WriteXml rather than this method, so its content lands first,
            // before the extension and body.
            this.WriteXml(writer);
            // The extension and the body are each written only when non-null.
            if (_ofxExtension != null)
            {
                _ofxExtension.SerializeExtension(writer, "OFXEXTENSION");
            }
            if (_investmentStatementEndResponse != null)
            {
                _investmentStatementEndResponse.WriteXml(writer, "INVSTMTENDRS");
            }
            writer.WriteEndElement();
        }
        #endregion Methods

    }
}
