/*
 * Base for payment responses that carries one server identifier, read from a child of the node and
 * written back by WriteServerId.
 */
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public abstract class AbstractPaymentResponse
    {
        #region internal Constructors
        internal AbstractPaymentResponse()
        {
        }
        /// <summary>
        /// Subclasses that pass the node here get the identifier filled in. If the identifier child
        /// is repeated, the last one wins, and other children are ignored.
        /// </summary>
        internal AbstractPaymentResponse(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901578589)))
                {
                    this._serverId = childNode.InnerText;
                }
            }
        }
        #endregion
        #region public Properties
        public string ServerId
        {
            get
            {
                return this._serverId;
            }
               set
            {
                this._serverId = value;
            }
        }
        #endregion
        #region internal methods
        /// <summary>
        /// Emits just the child element inside whatever element the caller has open. A null
        /// identifier writes nothing, but an empty string is still written.
        /// </summary>
        internal void WriteServerId(XmlTextWriter writer)
        {
            if (this._serverId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901578589), this._serverId);
            }
        }
        #endregion
        #region Fields
        private string _serverId;
        #endregion
    }
}
