namespace DraneZo
{
    using System;
    using System.Xml;

    /// <summary>
    /// Represents a table's margin.
    /// </summary>
    public sealed partial class MarginInfo : ICloneable
    {
        private double left;
        private double right;
        private double top;
        private double bottom;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarginInfo"/> class.
        /// </summary>
        /// <param name="left">A distance from table left to it's container.</param>
        /// <param name="bottom">A bottom margin of the table.</param>
        /// <param name="right">A distance from table right to it's container.</param>
        /// <param name="top">A top margin of the table.</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.top = top;
        }

        /// <summary>
        /// Gets or sets the left cell padding.
        /// </summary>
        /// <value>The left padding.</value>
        public double Left { get => this.left; set => this.left = value; }

        /// <summary>
        /// Gets or sets the right cell padding.
        /// </summary>
        /// <value>The right padding.</value>
        public double Right { get => this.right; set => this.right = value; }

        /// <summary>
        /// Gets or sets the top cell padding.
        /// </summary>
        /// <value>The top padding.</value>
        public double Top { get => this.top; set => this.top = value; }

        /// <summary>
        /// Gets or sets the bottom cell padding.
        /// </summary>
        /// <value>The bottom padding.</value>
        public double Bottom { get => this.bottom; set => this.bottom = value; }

        /// <summary>
        /// Clone the margin info.
        /// </summary>
        /// <returns>Cloned MarginInfo.</returns>
        public object Clone()
        {
            var mi = new MarginInfo();
            mi.Left = this.Left;
            mi.Right = this.Right;
            mi.Top = this.Top;
            mi.Bottom = this.Bottom;

            return mi;
        }

        /// <summary>
        /// Indicates if all properties is equal to zero.
        /// </summary>
        /// <returns>If all properties is equal to zero.</returns>
        internal bool IsEmpty()
        {
            // Checks zero through DictionaryHelper.AreEqual instead of the plain != 0 comparisons
            // used elsewhere in this class.
            return DictionaryHelper.AreEqual(this.Left, 0d) && DictionaryHelper.AreEqual(this.Right, 0d) && DictionaryHelper.AreEqual(this.Top, 0d) && DictionaryHelper.AreEqual(this.Bottom, 0d);
        }

        /// <summary>
        /// Saves properties to xml string.
        /// </summary>
        /// <param name="writer">The xml writer.</param>
        internal void WriteNonZeroAttributes(XmlTextWriter writer)
        {
            // skip if all parameters equal 0
            if (this.IsEmpty())
            {
                return;
            }

            // Margins that are exactly zero are not written. A reader given this output leaves
            // those margins at whatever value it already had.
            if (this.Left != 0)
            {
                writer.WriteAttributeString("Left", this.Left.ToString());
            }

            if (this.Right != 0)
            {
                writer.WriteAttributeString("Right", this.Right.ToString());
            }

            if (this.Top != 0)
            {
                writer.WriteAttributeString("Top", this.Top.ToString());
            }

            if (this.Bottom != 0)
            {
                writer.WriteAttributeString("Bottom", this.Bottom.ToString());
            }
        }

        internal void WriteAllAttributes(XmlTextWriter writer)
        {
            // All four attributes are written, zeros included, in the same order as the non-zero
            // variant.
            writer.WriteAttributeString("Left", this.Left.ToString());
            writer.WriteAttributeString("Right", this.Right.ToString());
            writer.WriteAttributeString("Top", this.Top.ToString());
            writer.WriteAttributeString("Bottom", this.Bottom.ToString());
        }

        /// <summary>
        /// Loads properties from xml file.
        /// </summary>
        /// <param name="reader">The xml reader.</param>
        internal void ReadXmlAttributes(XmlReader reader)
        {
            var attributesCount = reader.AttributeCount;
            for (var i = 0; i < attributesCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "Left":
                        this.Left = Table.StrToDbl(reader.Value);
                        break;
                    case "Right":
                        this.Right = Table.StrToDbl(reader.Value);
                        break;
                    case "Top":
                        this.Top = Table.StrToDbl(reader.Value);
                        break;
                    case "Bottom":
                        this.Bottom = Table.StrToDbl(reader.Value); 
                        break;
                }
            }
        }

        /// <summary>
        /// Indicates if the information about it is needed to save or no.
        /// </summary>
        /// <returns>True if the information is needed to save, and otherwise.</returns>
        internal bool HasNonZeroMargin()
        {
            // True if any single margin is non-zero; negative values count as non-zero.
            return this.Left != 0 || this.Right != 0 || this.Top != 0 || this.Bottom != 0;
        }
    }
}
