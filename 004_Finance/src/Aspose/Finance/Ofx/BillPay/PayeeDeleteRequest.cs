/*
 * Payee delete request that carries only a payee list identifier, read from the node's children
 * and written back inside a caller-named element.
 */
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class PayeeDeleteRequest : AbstractPayeeRequest
    {
        #region public Constructors
        public PayeeDeleteRequest()
        {
        }
        #endregion
        /// <summary>
        /// The base constructor takes no node, so this class reads the identifier itself. If the
        /// identifier child is repeated, the last value wins.
        /// </summary>
        internal PayeeDeleteRequest(XmlNode node) : base()
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589543)))
                {
                    this._payeeListId = childNode.InnerText;
                }
            }
        }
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
        /// <summary>
        /// A null identifier yields just the empty element named localName.
        /// </summary>
        internal void WritePayeeDeleteRequest(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            if (this._payeeListId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589543), this._payeeListId);
            }
            writer.WriteEndElement();
        }
        private string _payeeListId;
    }
}
