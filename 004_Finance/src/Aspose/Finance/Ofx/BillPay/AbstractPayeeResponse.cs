/*
 * Base for payee responses that carries a single payee list identifier. The node constructor reads
 * it from the node's children, and WritePayeeListId writes it back.
 */
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public abstract class AbstractPayeeResponse
    {
        #region internal Constructors
        internal AbstractPayeeResponse()
        {
        }
        /// <summary>
        /// Derived constructors run this first and then scan the same children again for their own
        /// fields. If the identifier child is repeated, the last one wins.
        /// </summary>
        internal AbstractPayeeResponse(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589543)))
                {
                    this._payeeListId = childNode.InnerText;
                }
            }
        }
        #endregion
        #region public Properties
        public string PayeeListId
        {
            get
            {
                return this._payeeListId;
            }
               set
            {
                this._payeeListId = value;
            }
        }
        #endregion
        #region internal methods
        /// <summary>
        /// Writes only the bare child element, with no wrapper, so the caller must already have an
        /// element open. A null identifier writes nothing.
        /// </summary>
        internal void WritePayeeListId(XmlTextWriter writer)
        {
            if (this._payeeListId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589543), this._payeeListId);
            }
        }
        #endregion
        #region Fields
        private string _payeeListId;
        #endregion
    }
}
