/*
 * Reads OPTBUYTYPE from a BUYOPT open order on top of the AbstractOpenOrder fields, after the base
 * constructor has run, and writes it back after the base fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for BUYOPT element.
    /// </summary>
    public class OpenOrderBuyOption : AbstractOpenOrder
    {
        private OptionBuyEnum _optionBuyType;

        public OpenOrderBuyOption()
        {
        }

        internal OpenOrderBuyOption(XmlNode elem)
            : base(elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                // Enum.Parse throws on text that names no OptionBuyEnum member. Without an
                // OPTBUYTYPE child, the field keeps the enum's default.
                if (node.LocalName.Equals("OPTBUYTYPE"))
                    this._optionBuyType = (OptionBuyEnum)Enum.Parse(typeof(OptionBuyEnum), node.InnerText);
            }
        }

        /// <summary>
        /// Element OPTBUYTYPE.
        /// </summary>
        public OptionBuyEnum OptionBuyType
        {
            get { return this._optionBuyType; }
            set { this._optionBuyType = value; }
        }

        internal void WriteOpenOrderBuyOption(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            base.WriteOpenOrder(w);
            // Always written, so the default value appears in the output when nothing was parsed
            // or set.
            w.WriteElementString("OPTBUYTYPE", Enum.GetName(typeof(OptionBuyEnum), this._optionBuyType));
            w.WriteEndElement();
        }

    }

}
