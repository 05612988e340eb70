/*
 * Holds two optional text values, a publisher and a bill identifier. It reads them from the direct
 * children of an XML node and writes them back, in that order, inside an element named by the
 * caller.
 */
using System.Xml;
namespace Aspose.Finance.Ofx.BillPay
{
    public class BillPubInfo
    {
        #region public Constructors
        public BillPubInfo()
        {
        }
        #endregion
        /// <summary>
        /// Only the two matching children are read. If either is repeated, the last one wins, and
        /// unmatched children are ignored.
        /// </summary>
        internal BillPubInfo(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.LocalName.Equals(StringTable2.fmp(1901589462)))
                {
                    this._billPublisher = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901589444)))
                {
                    this._billId = childNode.InnerText;
                }
            }
        }

        #region public Properties
        public string BillPublisher
        {
            get
            {
                return this._billPublisher;
            }
               set
            {
                this._billPublisher = value;
            }
        }

        public string BillId
        {
            get
            {
                return this._billId;
            }
               set
            {
                this._billId = value;
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Each value is written only when it is not null, so an object with neither value set
        /// produces an empty element named localName. The publisher always comes before the
        /// identifier, regardless of the source order.
        /// </summary>
        internal void WriteBillPubInfo(XmlTextWriter writer, string localName)
        {
            writer.WriteStartElement(localName);
            if (this._billPublisher != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589462), this._billPublisher);
            }
            if (this._billId != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901589444), this._billId);
            }
            writer.WriteEndElement();
        }
        #endregion
        #region private properties
        private string _billPublisher;
        private string _billId;
        #endregion
    }
}
