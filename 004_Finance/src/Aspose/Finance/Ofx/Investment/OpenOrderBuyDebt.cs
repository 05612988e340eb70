/*
 * Adds an auction flag and auction date to the open-order fields handled by AbstractOpenOrder. It
 * reads both from a BUYDEBT element after the base constructor has run, and writes them after the
 * base fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for BUYDEBT element.
    /// </summary>
    public class OpenOrderBuyDebt : AbstractOpenOrder
    {
        /// <summary>
        /// Defaults to false, and as a plain bool it cannot tell a missing AUCTION element from an
        /// explicit false.
        /// </summary>
        private bool _auction;
        private string _auctionDate;

        public OpenOrderBuyDebt()
        {
        }

        internal OpenOrderBuyDebt(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // Parsing and writing both convert AUCTION through InvariantFormatter, which keeps
                // the text form in one place. AUCTIONDATE is kept as raw text.
                if (node.LocalName.Equals("AUCTION"))
                    this._auction = InvariantFormatter.ParseBoolean(node.InnerText);
                else if (node.LocalName.Equals("AUCTIONDATE"))
                    this._auctionDate = node.InnerText;
            }
        }

        /// <summary>
        /// Element AUCTION.
        /// </summary>
        public bool Auction
        {
            get { return this._auction; }
            set { this._auction = value; }
        }

        /// <summary>
        /// Element AUCTIONDATE.
        /// </summary>
        public string AuctionDate
        {
            get { return this._auctionDate; }
            set { this._auctionDate = value; }
        }

        internal void WriteOpenOrderBuyDebt(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteOpenOrder(w);
            // AUCTION is written every time, even if no AUCTION element was parsed, while
            // AUCTIONDATE is written only when non-null.
            w.WriteElementString("AUCTION", InvariantFormatter.ToInvariantString(this._auction));
            if (this._auctionDate != null)
                w.WriteElementString("AUCTIONDATE", this._auctionDate);
            w.WriteEndElement();
        }

    }

}
