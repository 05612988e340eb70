/*
 * Reads BUYTYPE from a BUYSTOCK open order on top of the AbstractOpenOrder fields, after the base
 * constructor has run, and writes it back after the base fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for BUYSTOCK element.
    /// </summary>
    public class OpenOrderBuyStock : AbstractOpenOrder
    {
        private BuyEnum _buyType;

        public OpenOrderBuyStock()
        {
        }

        internal OpenOrderBuyStock(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // Enum.Parse throws on text that names no BuyEnum member. A missing BUYTYPE leaves
                // the enum's default.
                if (node.LocalName.Equals("BUYTYPE"))
                    this._buyType = (BuyEnum)Enum.Parse(typeof(BuyEnum), node.InnerText);
            }
        }

        /// <summary>
        /// Element BUYTYPE.
        /// </summary>
        public BuyEnum BuyType
        {
            get { return this._buyType; }
            set { this._buyType = value; }
        }

        internal void WriteOpenOrderBuyStock(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteOpenOrder(w);
            // Always written, so the default buy type appears in the output when none was parsed
            // or set.
            w.WriteElementString("BUYTYPE", Enum.GetName(typeof(BuyEnum), this._buyType));
            w.WriteEndElement();
        }

    }
}
