namespace Aspose.Finance.Ofx.Tax1099
{
    using System;
    using System.Xml;

    /// <summary>
    /// The block showing amounts of stocks/bonds.
    /// </summary>
    public class StocksBonds
    {
        /// <summary>
        /// The amount is kept as raw text, so no number parsing or formatting is applied on read or
        /// write; null means "not present" and suppresses the element.
        /// </summary>
        private string stockBondAmount;
        private bool stockBondGross;
        /// <summary>
        /// A bool cannot be null, so this flag records whether the value was ever set, letting a
        /// false that was read or assigned be written while an untouched false is omitted.
        /// </summary>
        private bool stockBondGrossSet;
        private bool stockBondGrossLess;
        private bool stockBondGrossLessSet;

        /// <summary>
        /// Creates a new instance to represent the stocks/bonds (empty).
        /// </summary>
        public StocksBonds()
        {
        }

        /// <summary>
        /// Unknown child elements are ignored; a repeated element overwrites the earlier one, so
        /// the last occurrence wins.
        /// </summary>
        internal StocksBonds(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(StringTable2.fmp(1901569713)))
                {
                    stockBondAmount = child.InnerText;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569697)))
                {
                    // Parsing goes through the invariant formatter so the text read matches what
                    // WriteXmlElement writes back with ToInvariantString.
                    stockBondGross = InvariantFormatter.ParseBoolean(child.InnerText);
                    // Marking the flag here means a round trip re-emits the element even when its
                    // value is false.
                    stockBondGrossSet = true;
                }
                else if (child.LocalName.Equals(StringTable2.fmp(1901569708)))
                {
                    stockBondGrossLess = InvariantFormatter.ParseBoolean(child.InnerText);
                    stockBondGrossLessSet = true;
                }
            }
        }

        /// <summary>
        /// Gets and sets the amount of the stocks or bonds held.
        /// </summary>
        public string StockBondAmount
        {
            get
            {
                return this.stockBondAmount;
            }

            set
            {
                this.stockBondAmount = value;
            }
        }

        /// <summary>
        /// Gets and sets the value of a boolean field indicating gross proceeds from SOLD security, From 1099B.
        /// </summary>
        public bool StockBondGross
        {
            get
            {
                return this.stockBondGross;
            }

            set
            {
                this.stockBondGross = value;
                // Assigning any value, including false, turns on output of this element.
                this.stockBondGrossSet = true;
            }
        }

        /// <summary>
        /// Gets and sets the value of a boolean field indicating gross proceeds reduced by a service charge on SOLD security, From 1099B.
        /// </summary>
        public bool StockBondGrossLess
        {
            get
            {
                return this.stockBondGrossLess;
            }

            set
            {
                this.stockBondGrossLess = value;
                this.stockBondGrossLessSet = true;
            }
        }

        /// <summary>
        /// Child elements are written in a fixed order, and only those present: null strings and
        /// unset booleans produce nothing, so an empty instance writes an empty element.
        /// </summary>
        internal void WriteXmlElement(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            if (this.stockBondAmount != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901569713), this.stockBondAmount);
            }

            if (this.stockBondGrossSet)
            {
                writer.WriteElementString(StringTable2.fmp(1901569697), InvariantFormatter.ToInvariantString(this.stockBondGross));
            }

            if (this.stockBondGrossLessSet)
            {
                writer.WriteElementString(StringTable2.fmp(1901569708), InvariantFormatter.ToInvariantString(this.stockBondGrossLess));
            }

            writer.WriteEndElement();
        }
    }
}
