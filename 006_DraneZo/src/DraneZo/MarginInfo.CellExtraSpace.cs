using System;
using System.Xml;
using DraneZo.LogicalStructure;

namespace DraneZo
{
    /// <summary>
    /// Represents the extra space that can be added to each of the four sides of a table cell.
    /// </summary>
    public sealed partial class MarginInfo : ICloneable
    {
        /// <summary>
        /// The sides are plain doubles with no range checks, so negative values are stored as
        /// given.
        /// </summary>
        private double left;
        private double right;
        private double top;
        private double bottom;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="left">The extra space that will be added from the left cell side.</param>
        /// <param name="bottom">The extra space that will be added from the bottom cell side.</param>
        /// <param name="right">The extra space that will be added from the right cell side.</param>
        /// <param name="top">The extra space that will be added from the top cell side.</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            // The parameter order is left, bottom, right, top, which differs from the property
            // order. For example, new MarginInfo(1, 2, 3, 4) gives Left 1, Bottom 2, Right 3, Top
            // 4.
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.top = top;
        }

        /// <summary>
        /// The extra space that will be added from the left cell side.
        /// </summary>
        public double Left
        {
            get
            {
                return left;
            }
            set
            {
                left = value;
            }
        }

        /// <summary>
        /// The extra space that will be added from the right cell side.
        /// </summary>
        public double Right
        {
            get
            {
                return right;
            }
            set
            {
                right = value;
            }
        }

        /// <summary>
        /// The extra space that will be added from the top cell side.
        /// </summary>
        public double Top
        {
            get
            {
                return top;
            }
            set
            {
                top = value;
            }
        }

        /// <summary>
        /// The extra space that will be added from the bottom cell side.
        /// </summary>
        public double Bottom
        {
            get
            {
                return bottom;
            }
            set
            {
                bottom = value;
            }
        }

        /// <summary>
        /// Creates new instance of MarginInfo class, which is copy of current MarginInfo instance.
        /// </summary>
        /// <returns>Object, which is copy of current MarginInfo instance.</returns>
        public object Clone()
        {
            // All four sides are value-type doubles, so the copy is fully independent, and later
            // changes to either instance do not affect the other.
            MarginInfo obj = new MarginInfo
            {
                Left = Left,
                Right = Right,
                Top = Top,
                Bottom = Bottom
            };
            return obj;
        }

        /// <summary>
        /// Gets the value indicating whether all 4 sides are empty (equal to zero).
        /// </summary>   
        internal bool IsZero()
        {
            // Each side is compared to zero through Codec.bwre rather than with ==, and evaluation
            // stops at the first side that fails.
            if (Codec.bwre(Left, 0.0) && Codec.bwre(Right, 0.0) && Codec.bwre(Top, 0.0))
            {
                return Codec.bwre(Bottom, 0.0);
            }
            return false;
        }

        internal void WriteNonZeroAttributes(XmlTextWriter xmlTextWriter)
        {
            // Nothing is written when IsZero holds. Otherwise each side is written only if it is
            // exactly non-zero, so a zero side is left out and a reader keeps its existing value
            // for it.
            if (!IsZero())
            {
                if (Left != 0.0)
                {
                    // double.ToString() follows the current culture, so the written text depends
                    // on the thread's culture settings.
                    xmlTextWriter.WriteAttributeString(StringTable.agcb(1670593259u), Left.ToString());
                }
                if (Right != 0.0)
                {
                    xmlTextWriter.WriteAttributeString(StringTable.agcb(1670593248u), Right.ToString());
                }
                if (Top != 0.0)
                {
                    xmlTextWriter.WriteAttributeString(StringTable.agcb(1670598364u), Top.ToString());
                }
                if (Bottom != 0.0)
                {
                    xmlTextWriter.WriteAttributeString(StringTable.agcb(1670592523u), Bottom.ToString());
                }
            }
        }

        /// <summary>
        /// Unlike WriteNonZeroAttributes, this always writes all four sides, zeros included, in the
        /// order left, right, top, bottom.
        /// </summary>
        internal void WriteAttributes(XmlTextWriter xmlTextWriter)
        {
            xmlTextWriter.WriteAttributeString(StringTable.agcb(1670593259u), this.Left.ToString());
            xmlTextWriter.WriteAttributeString(StringTable.agcb(1670593248u), this.Right.ToString());
            xmlTextWriter.WriteAttributeString(StringTable.agcb(1670598364u), Top.ToString());
            xmlTextWriter.WriteAttributeString(StringTable.agcb(1670592523u), Bottom.ToString());
        }

        internal void ReadAttributes(XmlReader xmlReader)
        {
            // Attributes with other names are ignored, and a side with no attribute keeps its
            // current value. The reader is left positioned on the last attribute visited.
            int attributeCount = xmlReader.AttributeCount;
            for (int i = 0; i < attributeCount; i++)
            {
                xmlReader.MoveToAttribute(i);
                string name = xmlReader.Name;
                // This test is negated, so the else branch below handles the left-side attribute.
                if (!(name == StringTable.agcb(1670593259u)))
                {
                    if (name == StringTable.agcb(1670593248u))
                    {
                        Right = DraneZo.Table.hbhf(xmlReader.Value);
                    }
                    else if (name == StringTable.agcb(1670598364u))
                    {
                        Top = DraneZo.Table.hbhf(xmlReader.Value);
                    }
                    else if (name == StringTable.agcb(1670592523u))
                    {
                        Bottom = DraneZo.Table.hbhf(xmlReader.Value);
                    }
                }
                else
                {
                    Left = DraneZo.Table.hbhf(xmlReader.Value);
                }
            }
        }

        internal bool HasNonZeroValue()
        {
            // The comparison is exact, so any value other than 0.0 counts as non-zero, including
            // very small values and NaN.
            if (!(Left == 0.0) || !(Right == 0.0) || !(Top == 0.0))
            {
                return true;
            }
            return Bottom != 0.0;
        }
    }
}
