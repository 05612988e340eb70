/*
 * Reads UNITTYPE from a BUYOTHER open order on top of the AbstractOpenOrder fields, after the base
 * constructor has run, and writes it back after the base fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for BUYOTHER element.
    /// </summary>
    public class OpenOrderBuyOther : AbstractOpenOrder
    {
        private UnitTypeEnum _unitType;

        public OpenOrderBuyOther()
        {
        }

        internal OpenOrderBuyOther(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // Enum.Parse throws on text that names no UnitTypeEnum member. Without a UNITTYPE
                // child, the field keeps the enum's default.
                if (node.LocalName.Equals("UNITTYPE"))
                    this._unitType = (UnitTypeEnum)Enum.Parse(typeof(UnitTypeEnum), node.InnerText);
            }
        }

        /// <summary>
        /// Element UNITTYPE.
        /// </summary>
        public UnitTypeEnum UnitType
        {
            get { return this._unitType; }
            set { this._unitType = value; }
        }

        internal void WriteOpenOrderBuyOther(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteOpenOrder(w);
            // Written unconditionally, so the default unit type is emitted when none was parsed or
            // set.
            w.WriteElementString("UNITTYPE", Enum.GetName(typeof(UnitTypeEnum), this._unitType));
            w.WriteEndElement();
        }

    }

}
