/*
 * Holds four page margins and moves them to and from XML attributes. Values are plain doubles set
 * through the constructor or the properties, and Clone copies all four into a new instance.
 * Writing comes in two forms, one that leaves out zero sides and one that writes all four, and
 * ReadXml reads back whichever named attributes are present.
 */
using System;
using System.Globalization;
using System.Xml;


namespace DraneZo
{
    /// <summary>
    /// Provides margin for the page.
    /// </summary>
    public sealed partial class MarginInfo : ICloneable
    {
        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="left">Left margin.</param>
        /// <param name="bottom">Bottom margin.</param>
        /// <param name="right">Right margin.</param>
        /// <param name="top">Top margin.</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            // There is no range check, so negative or non-finite values are stored as given; the
            // parameter order is left, bottom, right, top.
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.top = top;
        }

        #endregion
        #region properties

        /// <summary>
        /// Left margin.
        /// </summary>
        public double Left
        {
            get { return left; }
            set { left = value; }
        }

        /// <summary>
        /// Right margin.
        /// </summary>
        public double Right
        {
            get { return right; }
            set { right = value; }
        }

        /// <summary>
        /// Top margin.
        /// </summary>
        public double Top
        {
            get { return top; }
            set { top = value; }
        }

        /// <summary>
        /// Bottom margin.
        /// </summary>
        public double Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Implementation of ICloneable.
        /// </summary>
        /// <returns>An object that represents copy of the current object.</returns>
        public object Clone()
        {
            // The four doubles are copied through the properties, so the copy is independent of
            // the original.
            var newMargin = new MarginInfo();
            newMargin.Left = Left;
            newMargin.Right = Right;
            newMargin.Top = Top;
            newMargin.Bottom = Bottom;
            return newMargin;
        }

        internal bool IsZero()
        {
            // Every side is compared with DoubleComparer.AreEqual, unlike HasValue and
            // WriteNonZeroXml, which use exact comparisons.
            if (DoubleComparer.AreEqual(this.Left, 0d) && DoubleComparer.AreEqual(this.Right, 0d) && DoubleComparer.AreEqual(Top, 0d) && DoubleComparer.AreEqual(Bottom, 0d))
                return true;
            return false;
        }

        internal void WriteNonZeroXml(XmlTextWriter writer)
        {
            // When all sides count as zero, no attribute is written at all.
            if (IsZero())
                return;
            // Each side is written only when it is exactly nonzero, e.g. Left 5 with the rest 0
            // writes only left="5"; the invariant culture writes 2.5 as "2.5" in every locale.
            if (this.Left != 0)
                writer.WriteAttributeString("left", Left.ToString(CultureInfo.InvariantCulture));
            if (this.Right != 0)
                writer.WriteAttributeString("right", Right.ToString(CultureInfo.InvariantCulture));
            if (this.Top != 0)
                writer.WriteAttributeString("top", Top.ToString(CultureInfo.InvariantCulture));
            if (this.Bottom != 0)
                writer.WriteAttributeString("bottom", this.Bottom.ToString(CultureInfo.InvariantCulture));
        }

        internal void WriteAllXml(XmlTextWriter writer)
        {
            // All four attributes are written even when zero, in the order left, right, top,
            // bottom.
            writer.WriteAttributeString("left", Left.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("right", Right.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("top", Top.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("bottom", Bottom.ToString(CultureInfo.InvariantCulture));
        }

        internal void ReadXml(XmlReader reader)
        {
            int count = reader.AttributeCount;
            // Attributes are visited by index; unknown names are ignored and missing sides keep
            // their current values, so reading into an existing object overwrites only the sides
            // the XML names.
            for (int i = 0; i < count; ++i)
            {
                // MoveToAttribute moves the reader itself, so after the loop it is left on the
                // last attribute rather than on the element.
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "left":
                        this.Left = Table.ParseDoubleInvariant(reader.Value);
                        break;
                    case "right":
                        this.Right = Table.ParseDoubleInvariant(reader.Value);
                        break;
                    case "top":
                        Top = Table.ParseDoubleInvariant(reader.Value);
                        break;
                    case "bottom":
                        Bottom = Table.ParseDoubleInvariant(reader.Value);
                        break;
                }
            }
        }

        internal bool HasValue()
        {
            // The comparison is exact, so this is true whenever any side differs from 0 by any
            // amount.
            if (this.Left != 0 || this.Right != 0 || Top != 0 || Bottom != 0)
                return true;
            return false;
        }

        #endregion

        //============= Data
        #region data

        private double left;
        private double right;
        private double top;
        private double bottom;
        #endregion
    }
}
