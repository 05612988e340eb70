/*
 * Holds four margin distances (left, right, top, bottom) as doubles, copies them through Clone,
 * and moves them to and from XML attributes named margin-left, margin-right, margin-top and
 * margin-bottom. WriteAttributes writes only the non-zero sides and nothing at all when IsEmpty
 * reports every side as zero, while WriteAllAttributes always writes all four. ReadAttributes
 * fills the matching properties from whatever of those attributes a reader's current element
 * carries.
 */
using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Represents MarginInfo
    /// </summary>
    public sealed partial class MarginInfo : ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MarginInfo"/> class.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="bottom">The bottom.</param>
        /// <param name="right">The right.</param>
        /// <param name="top">The top.</param>
        public MarginInfo(double left, double bottom, double right, double top)
        {
            // The parameters run left, bottom, right, top rather than in the field order, so new
            // MarginInfo(1, 2, 3, 4) gives Left 1, Bottom 2, Right 3 and Top 4.
            this.left = left;
            this.bottom = bottom;
            this.right = right;
            this.top = top;
        }

        private double left;
        private double right;
        private double top;
        private double bottom;

        /// <summary>
        /// Gets or sets Left
        /// </summary>
        public double Left
        {
            get { return left; }
            set { left = value; }
        }

        /// <summary>
        /// Gets or sets Right
        /// </summary>
        public double Right
        {
            get { return right; }
            set { right = value; }
        }

        /// <summary>
        /// Gets or sets Top
        /// </summary>
        public double Top
        {
            get { return top; }
            set { top = value; }
        }

        /// <summary>
        /// Gets or sets Bottom
        /// </summary>
        public double Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        /// <summary>
        /// Returns a copy of current MarginInfo
        /// </summary>
        /// <returns>Copy of current MarginInfo</returns>
        public object Clone()
        {
            // Builds a separate instance and copies the four values into it, so later changes to
            // either object do not affect the other.
            var target = new MarginInfo();

            target.Left = Left;
            target.Right = Right;
            target.Top = Top;
            target.Bottom = Bottom;

            return target;
        }

        internal bool IsEmpty()
        {
            // Returns true only when each of the four sides passes the DoubleComparer.evui check
            // against zero.
            if (DoubleComparer.evui(Left, 0d) &&
                DoubleComparer.evui(Right, 0d) &&
                DoubleComparer.evui(Top, 0d) &&
                DoubleComparer.evui(Bottom, 0d))
            {
                return true;
            }
            return false;
        }

        internal void WriteAttributes(XmlTextWriter writer)
        {
            // Whole-object check first; if it passes, no attribute is written even when a side is
            // not exactly zero.
            if (IsEmpty())
                return;

            // Each side is then tested with exact inequality, so a zero side gets no attribute and
            // a reader keeps its existing value for that side.
            if (Left != 0)
            {
                writer.WriteAttributeString("margin-left", Left.ToString());
            }

            if (Right != 0)
            {
                writer.WriteAttributeString("margin-right", Right.ToString());
            }

            if (Top != 0)
            {
                writer.WriteAttributeString("margin-top", Top.ToString());
            }

            if (Bottom != 0)
            {
                writer.WriteAttributeString("margin-bottom", Bottom.ToString());
            }
        }

        internal void WriteAllAttributes(XmlTextWriter writer)
        {
            // Every side is written, zeros included, so the output always carries all four
            // attributes.
            writer.WriteAttributeString("margin-left", this.Left.ToString());
            writer.WriteAttributeString("margin-right", this.Right.ToString());
            writer.WriteAttributeString("margin-top", Top.ToString());
            writer.WriteAttributeString("margin-bottom", Bottom.ToString());
        }

        internal void ReadAttributes(XmlReader reader)
        {
            // Visits every attribute by index; names other than the four margin names are ignored,
            // and any side without an attribute keeps its current value.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "margin-left":
                        {
                            this.Left = DraneZo.Table.hcfp(reader.Value);
                            break;
                        }
                    case "margin-right":
                        {
                            Right = DraneZo.Table.hcfp(reader.Value);
                            break;
                        }
                    case "margin-top":
                        {
                            Top = DraneZo.Table.hcfp(reader.Value);
                            break;
                        }
                    case "margin-bottom":
                        {
                            Bottom = DraneZo.Table.hcfp(reader.Value);
                            break;
                        }
                }
            }
        }

        internal bool HasAnyMargin()
        {
            // Uses exact comparison with zero rather than DoubleComparer.evui, so it returns true
            // as soon as any single side differs from zero.
            if (Left != 0 || Right != 0 || Top != 0 || Bottom != 0)
                return true;
            return false;
        }
    }
}
