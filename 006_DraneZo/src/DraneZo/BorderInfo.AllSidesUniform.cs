/*
 * Describes the four edges of a box border, each an optional GraphInfo, plus a corner radius, and
 * moves that description to and from XML. Constructors pick sides from BorderSide flags, and any
 * side whose flag is absent stays null; a null side is never written. WriteXml asks
 * AreAllSidesUniform whether the four sides match and, if so, writes one shared child element
 * instead of four. ReadXml accepts either form, and for the shared one it clones the read style
 * into every side. Clone copies each present side through GraphInfo.Clone.
 */
using System;
using System.Drawing;
namespace DraneZo
{
    public sealed partial class BorderInfo : ICloneable
    {
        private GraphInfo left;
        private GraphInfo right = null;
        private GraphInfo top = null;
        private GraphInfo bottom = null;
        /// <summary>
        /// Zero means no rounding, and WriteXml leaves a zero value out of the output.
        /// </summary>
        private double roundedBorderRadius;
        public BorderInfo(BorderSide borderSide)
        {
            // Each flagged side gets a fresh GraphInfo with its default style; unflagged sides
            // stay null.
            CreateSides(borderSide);
        }
        public BorderInfo(BorderSide borderSide, float borderWidth)
        {
            // Sides must exist before their width can be set, so CreateSides runs first; e.g.
            // BorderSide.Left | BorderSide.Top with width 2 gives those two sides width 2 and
            // leaves Right and Bottom null.
            CreateSides(borderSide);
            BorderSide sides = borderSide;
            // A side counts as selected when its bit is set, so any combined BorderSide value
            // works.
            if ((borderSide & BorderSide.Left) > 0)
            {
                Left.LineWidth = borderWidth;
            }
            if ((sides & BorderSide.Top) > 0)
            {
                this.Top.LineWidth = borderWidth;
            }
            if ((sides & BorderSide.Right) > 0)
            {
                Right.LineWidth = borderWidth;
            }
            if ((sides & BorderSide.Bottom) > 0)
            {
                Bottom.LineWidth = borderWidth;
            }
        }
        public BorderInfo(BorderSide borderSide, float borderWidth, Color borderColor)
        {
            // Works like the width constructor, but also sets the colour on each created side.
            CreateSides(borderSide);
            BorderSide sides = borderSide;
            if ((borderSide & BorderSide.Left) > 0)
            {
                Left.LineWidth = borderWidth;
                Left.Color = borderColor;
            }
            if ((sides & BorderSide.Top) > 0)
            {
                this.Top.LineWidth = borderWidth;
                Top.Color = borderColor;
            }
            if ((sides & BorderSide.Right) > 0)
            {
                Right.LineWidth = borderWidth;
                Right.Color = borderColor;
            }
            if ((sides & BorderSide.Bottom) > 0)
            {
                Bottom.LineWidth = borderWidth;
                Bottom.Color = borderColor;
            }
        }
        public BorderInfo(BorderSide borderSide, GraphInfo info)
        {
            // No GraphInfo is created here: every flagged side is given the very same info
            // instance, so a later change to one of those sides' style shows on all of them.
            BorderSide sides = borderSide;
            if ((borderSide & BorderSide.Left) > 0)
            {
                Left = info;
            }
            if ((sides & BorderSide.Top) > 0)
            {
                Top = info;
            }
            if ((sides & BorderSide.Right) > 0)
            {
                Right = info;
            }
            if ((sides & BorderSide.Bottom) > 0)
            {
                Bottom = info;
            }
        }
        public GraphInfo Left
        {
            get { return left; }
            set { left = value; }
        }
        public GraphInfo Right
        {
            get { return right; }
            set { right = value; }
        }
        public GraphInfo Top
        {
            get { return top; }
            set { top = value; }
        }
        public GraphInfo Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }
        /// <summary>
        /// Gets or sets a value for radius by which box corners are rounded. If this value is <c>zero</c>, corners are not rounded. Default value is <c>zero</c>.
        /// </summary>
        public double RoundedBorderRadius
        {
            get { return roundedBorderRadius; }
            set { roundedBorderRadius = value; }
        }
        /// <summary>
        /// True only when all four sides exist and match on dash phase, colour, doubling, line
        /// width and dash pattern. Each property is checked Top against Bottom, Left against Right
        /// and Top against Left, which ties all four sides together. Line widths are passed
        /// pairwise to DefaultColors.cbea with 0.01 instead of being compared with ==, and dash
        /// arrays go through ArraysEqual so equal contents in different arrays still match.
        /// </summary>
        internal bool AreAllSidesUniform()
        {
            // With a side missing, the border cannot be written as one shared element.
            if (Top == null || Bottom == null || this.Left == null || this.Right == null)
            {
                return false;
            }
            return Top.DashPhase == Bottom.DashPhase && this.Left.DashPhase == this.Right.DashPhase && Top.DashPhase == this.Left.DashPhase && Top.Color == Bottom.Color && this.Left.Color == this.Right.Color && Top.Color == this.Left.Color && Top.IsDoubled == Bottom.IsDoubled && this.Left.IsDoubled == this.Right.IsDoubled && Top.IsDoubled == this.Left.IsDoubled && DefaultColors.cbea(Top.LineWidth, Bottom.LineWidth, 0.01) && DefaultColors.cbea(this.Left.LineWidth, this.Right.LineWidth, 0.01) && DefaultColors.cbea(Top.LineWidth, this.Left.LineWidth, 0.01) && ArraysEqual(Top.DashArray, Bottom.DashArray) && ArraysEqual(this.Left.DashArray, this.Right.DashArray) && ArraysEqual(Top.DashArray, this.Left.DashArray);
        }
        /// <summary>
        /// Compares dash arrays by content: the same reference (including both null) is equal and
        /// one null is not; otherwise lengths and every element must match, e.g. {3,1} equals {3,1}
        /// but not {3}.
        /// </summary>
        private static bool ArraysEqual(int[] a, int[] b)
        {
            if (a == b)
            {
                return true;
            }
            if (a == null || b == null)
            {
                return false;
            }
            if (a.Length != b.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Only adds sides: a side that is already set and not named in the flags is left as it is.
        /// </summary>
        private void CreateSides(BorderSide borderSide)
        {
            BorderSide sides = borderSide;
            if ((borderSide & BorderSide.Left) > 0)
            {
                Left = new GraphInfo();
            }
            if ((sides & BorderSide.Top) > 0)
            {
                Top = new GraphInfo();
            }
            if ((sides & BorderSide.Right) > 0)
            {
                Right = new GraphInfo();
            }
            if ((sides & BorderSide.Bottom) > 0)
            {
                Bottom = new GraphInfo();
            }
        }
        /// <summary>
        /// Each present side is replaced in the copy by its own GraphInfo.Clone result rather than
        /// shared, and absent sides stay null in the copy.
        /// </summary>
        public object Clone()
        {
            BorderInfo clone = new BorderInfo();
            clone.RoundedBorderRadius = this.RoundedBorderRadius;
            if (this.Left != null)
            {
                clone.Left = this.Left.Clone() as GraphInfo;
            }
            if (this.Right != null)
            {
                clone.Right = this.Right.Clone() as GraphInfo;
            }
            if (this.Top != null)
            {
                clone.Top = this.Top.Clone() as GraphInfo;
            }
            if (this.Bottom != null)
            {
                clone.Bottom = this.Bottom.Clone() as GraphInfo;
            }
            return clone;
        }
        /// <summary>
        /// A null side produces no element at all. A side in its default style still writes an
        /// empty element, so its presence survives a round trip through ReadXml.
        /// </summary>
        internal void WriteSide(System.Xml.XmlTextWriter writer, string elementName, GraphInfo side)
        {
            if (side == null)
            {
                return;
            }

            writer.WriteStartElement(elementName);
            if (!side.IsDefaultStyle())
            {
                side.WriteXml(writer);
            }

            writer.WriteEndElement();
        }
        /// <summary>
        /// The caller must have opened the border element and written no content yet, because the
        /// radius is an attribute and XmlWriter only accepts attributes before child content.
        /// </summary>
        internal void WriteXml(System.Xml.XmlTextWriter writer)
        {
            // A zero radius is omitted, and ReadXml then leaves RoundedBorderRadius untouched.
            if (RoundedBorderRadius != 0)
            {
                writer.WriteAttributeString(StringTable.bbaj(1814504339), RoundedBorderRadius.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            // Uniform sides are written once, from Top. Otherwise each side goes out under its own
            // element name in the order Top, Bottom, Left, Right, and null sides are skipped.
            if (AreAllSidesUniform())
            {
                WriteSide(writer, StringTable.bbaj(1814504041), Top);
            }
            else
            {
                WriteSide(writer, StringTable.bbaj(1814517862), Top);
                WriteSide(writer, StringTable.bbaj(1814504838), Bottom);
                WriteSide(writer, StringTable.bbaj(1814504063), this.Left);
                WriteSide(writer, StringTable.bbaj(1814504002), this.Right);
            }
        }
        internal void ReadXml(System.Xml.XmlReader reader)
        {
            // The starting depth marks where this border element ends, so the loop below can tell
            // its own end tag from those of nested side elements.
            int startDepth = reader.Depth;
            int count = reader.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);
                if (reader.Name == StringTable.bbaj(1814504339))
                {
                    double radius;
                    RoundedBorderRadius = double.TryParse(reader.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out radius)
                        ? radius
                        : Convert.ToDouble(reader.Value);
                }
            }

            // Moves back from the last attribute to the element itself, which IsEmptyElement
            // needs.
            reader.MoveToElement();
            // An empty element has no end tag, so one Read steps past it and all sides keep their
            // current values.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            while (reader.Read())
            {
                // Reaching the border's own end tag ends the read, and one more Read leaves the
                // reader on the node after it.
                if (reader.NodeType == System.Xml.XmlNodeType.EndElement && reader.Depth <= startDepth)
                {
                    reader.Read();
                    return;
                }
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    string name = reader.Name;
                    if (name == StringTable.bbaj(1814504063))
                    {
                        this.Left = new GraphInfo();
                        this.Left.ReadXml(reader);
                    }
                    else if (name == StringTable.bbaj(1814504002))
                    {
                        Right = new GraphInfo();
                        Right.ReadXml(reader);
                    }
                    else if (name == StringTable.bbaj(1814517862))
                    {
                        Top = new GraphInfo();
                        Top.ReadXml(reader);
                    }
                    else if (name == StringTable.bbaj(1814504838))
                    {
                        Bottom = new GraphInfo();
                        Bottom.ReadXml(reader);
                    }
                    else if (name == StringTable.bbaj(1814504041))
                    {
                        // The shared element is read once into Top and cloned into the other
                        // three, so each side holds its own copy rather than a shared instance.
                        Top = new GraphInfo();
                        Top.ReadXml(reader);
                        Bottom = Top.Clone() as GraphInfo;
                        this.Right = Top.Clone() as GraphInfo;
                        this.Left = Top.Clone() as GraphInfo;
                    }
                    else
                    {
                        return;
                    }
                }
            }
        }
    }
}
