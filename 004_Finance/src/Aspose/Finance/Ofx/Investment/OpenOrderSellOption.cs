/*
 * Reads OPTSELLTYPE from a SELLOPT open order on top of the AbstractOpenOrder fields, after the
 * base constructor has run, and writes it back after the base fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for SELLOPT element.
    /// </summary>
    public class OpenOrderSellOption : AbstractOpenOrder
    {
        private OptionSellEnum _optionSellType;

        public OpenOrderSellOption()
        {
        }

        internal OpenOrderSellOption(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // Enum.Parse throws on text that names no OptionSellEnum member. Without an
                // OPTSELLTYPE child, the field keeps the enum's default.
                if (node.LocalName.Equals("OPTSELLTYPE"))
                    this._optionSellType = (OptionSellEnum)Enum.Parse(typeof(OptionSellEnum), node.InnerText);
            }
        }

        /// <summary>
        /// Element OPTSELLTYPE.
        /// </summary>
        public OptionSellEnum OptionSellType
        {
            get { return this._optionSellType; }
            set { this._optionSellType = value; }
        }

        internal void WriteOpenOrderSellOption(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteOpenOrder(w);
            // Always written, so the default value is emitted when nothing was parsed or set.
            w.WriteElementString("OPTSELLTYPE", Enum.GetName(typeof(OptionSellEnum), this._optionSellType));
            w.WriteEndElement();
        }

    }

}
