/*
 * Reads SELLTYPE, UNITTYPE and SELLALL from a SELLMF open order on top of the AbstractOpenOrder
 * fields, after the base constructor has run. It writes all three back after the base fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for SELLMF element.
    /// </summary>
    public class OpenOrderSellMutualFund : AbstractOpenOrder
    {
        private SellTypeEnum _sellType;
        private UnitTypeEnum _unitType;
        /// <summary>
        /// Defaults to false, so once parsed, a missing SELLALL element looks the same as an
        /// explicit false.
        /// </summary>
        private bool _sellAll;

        public OpenOrderSellMutualFund()
        {
        }

        internal OpenOrderSellMutualFund(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // The two enum values go through Enum.Parse and throw on unknown text. SELLALL is
                // converted by InvariantFormatter, the same helper the writer uses. Other children
                // are ignored here, and a repeated tag overwrites the earlier value.
                if (node.LocalName.Equals("SELLTYPE"))
                    this._sellType = (SellTypeEnum)Enum.Parse(typeof(SellTypeEnum), node.InnerText);
                else if (node.LocalName.Equals("UNITTYPE"))
                    this._unitType = (UnitTypeEnum)Enum.Parse(typeof(UnitTypeEnum), node.InnerText);
                else if (node.LocalName.Equals("SELLALL"))
                    this._sellAll = InvariantFormatter.ParseBoolean(node.InnerText);
            }
        }

        /// <summary>
        /// Element SELLTYPE.
        /// </summary>
        public SellTypeEnum SellType
        {
            get { return this._sellType; }
            set { this._sellType = value; }
        }

        /// <summary>
        /// Element UNITTYPE.
        /// </summary>
        public UnitTypeEnum UnitType
        {
            get { return this._unitType; }
            set { this._unitType = value; }
        }

        /// <summary>
        /// Element SELLALL.
        /// </summary>
        public bool SellAll
        {
            get { return this._sellAll; }
            set { this._sellAll = value; }
        }

        internal void WriteOpenOrderSellMutualFund(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteOpenOrder(w);
            // All three elements are written unconditionally, in the order SELLTYPE, UNITTYPE,
            // SELLALL. A fresh instance therefore outputs both enum defaults and false.
            w.WriteElementString("SELLTYPE", Enum.GetName(typeof(SellTypeEnum), this._sellType));
            w.WriteElementString("UNITTYPE", Enum.GetName(typeof(UnitTypeEnum), this._unitType));
            w.WriteElementString("SELLALL", InvariantFormatter.ToInvariantString(this._sellAll));
            w.WriteEndElement();
        }

    }

}
