/*
 * Reads BUYTYPE and UNITTYPE from a BUYMF open order on top of the AbstractOpenOrder fields, after
 * the base constructor has run. It writes both back after the base fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for BUYMF element.
    /// </summary>
    public class OpenOrderBuyMutualFund : AbstractOpenOrder
    {
        private BuyEnum _buyType;
        private UnitTypeEnum _unitType;

        public OpenOrderBuyMutualFund()
        {
        }

        internal OpenOrderBuyMutualFund(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // Each value goes through Enum.Parse, so text that is neither a member name nor a
                // number of the target enum throws and stops construction. Other children are
                // ignored here, and a repeated tag overwrites the earlier value.
                if (node.LocalName.Equals("BUYTYPE"))
                    this._buyType = (BuyEnum)Enum.Parse(typeof(BuyEnum), node.InnerText);
                else if (node.LocalName.Equals("UNITTYPE"))
                    this._unitType = (UnitTypeEnum)Enum.Parse(typeof(UnitTypeEnum), node.InnerText);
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

        /// <summary>
        /// Element UNITTYPE.
        /// </summary>
        public UnitTypeEnum UnitType
        {
            get { return this._unitType; }
            set { this._unitType = value; }
        }

        internal void WriteOpenOrderBuyMutualFund(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteOpenOrder(w);
            // Both elements are written unconditionally, BUYTYPE before UNITTYPE, with each enum's
            // default value when nothing was parsed or set.
            w.WriteElementString("BUYTYPE", Enum.GetName(typeof(BuyEnum), this._buyType));
            w.WriteElementString("UNITTYPE", Enum.GetName(typeof(UnitTypeEnum), this._unitType));
            w.WriteEndElement();
        }

    }

}
