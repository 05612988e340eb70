using System;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    ///     Class represents graph objects border
    /// </summary>
    public sealed partial class BorderInfo : ICloneable
    {
        private GraphInfo left;
        private GraphInfo right;
        private GraphInfo top;
        private GraphInfo bottom;
        private double roundedBorderRadius;

        /// <summary>
        ///     Creates <see cref="BorderInfo" /> instance
        /// </summary>
        /// <param name="borderSide">Specifies sides of the object to apply borders to</param>
        public BorderInfo(BorderSide borderSide)
        {
            CreateSides(borderSide);
        }

        /// <summary>
        ///     Creates <see cref="BorderInfo" /> instance
        /// </summary>
        /// <param name="borderSide">Specifies sides of the object to apply borders to</param>
        /// <param name="borderWidth">Width of the border</param>
        public BorderInfo(BorderSide borderSide, float borderWidth)
        {
            // Only the sides set in borderSide get a GraphInfo and the width. Example: Left | Top
            // leaves Right and Bottom null.
            CreateSides(borderSide);
            var borderSide2 = borderSide;
            if ((borderSide & BorderSide.Left) != 0)
            {
                Left.LineWidth = borderWidth;
            }

            if ((borderSide2 & BorderSide.Top) != 0)
            {
                Top.LineWidth = borderWidth;
            }

            if ((borderSide2 & BorderSide.Right) != 0)
            {
                Right.LineWidth = borderWidth;
            }

            if ((borderSide2 & BorderSide.Bottom) != 0)
            {
                Bottom.LineWidth = borderWidth;
            }
        }

        /// <summary>
        ///     Creates <see cref="BorderInfo" /> instance
        /// </summary>
        /// <param name="borderSide">Specifies sides of the object to apply borders to</param>
        /// <param name="borderWidth">Width of the border</param>
        /// <param name="borderColor">Color of the border</param>
        public BorderInfo(BorderSide borderSide, float borderWidth, Color borderColor)
        {
            CreateSides(borderSide);
            var borderSide2 = borderSide;
            if ((borderSide & BorderSide.Left) != 0)
            {
                Left.LineWidth = borderWidth;
                Left.Color = borderColor;
            }

            if ((borderSide2 & BorderSide.Top) != 0)
            {
                Top.LineWidth = borderWidth;
                Top.Color = borderColor;
            }

            if ((borderSide2 & BorderSide.Right) != 0)
            {
                Right.LineWidth = borderWidth;
                Right.Color = borderColor;
            }

            if ((borderSide2 & BorderSide.Bottom) != 0)
            {
                Bottom.LineWidth = borderWidth;
                Bottom.Color = borderColor;
            }
        }

        /// <summary>
        ///     Creates <see cref="BorderInfo" /> instance
        /// </summary>
        /// <param name="borderSide">Specifies sides of the object to apply borders to</param>
        /// <param name="info">
        ///     GraphInfo with the default settings of the object.
        ///     If <see cref="BorderSide.Left" />/<see cref="BorderSide.Top" />/<see cref="BorderSide.Right" />/<see cref="BorderSide.Bottom"       />
        ///     is not specified in borderSide argument then corresponding border settings
        ///     will be ignored.
        /// </param>
        public BorderInfo(BorderSide borderSide, GraphInfo info)
        {
            // The same info instance is stored on every chosen side, so a change made through one
            // side shows on all of them. Sides not in borderSide stay null.
            var borderSide2 = borderSide;
            if ((borderSide & BorderSide.Left) != 0)
            {
                Left = info;
            }

            if ((borderSide2 & BorderSide.Top) != 0)
            {
                Top = info;
            }

            if ((borderSide2 & BorderSide.Right) != 0)
            {
                Right = info;
            }

            if ((borderSide2 & BorderSide.Bottom) != 0)
            {
                Bottom = info;
            }
        }

        /// <summary>
        ///     Gets <see cref="GraphInfo" /> object specifying left border of the object
        /// </summary>
        public GraphInfo Left
        {
            get { return left; }
            set { left = value; }
        }

        /// <summary>
        ///     Gets <see cref="GraphInfo" /> object specifying right border of the object
        /// </summary>
        public GraphInfo Right
        {
            get { return right; }
            set { right = value; }
        }

        /// <summary>
        ///     Gets <see cref="GraphInfo" /> object specifying top border of the object
        /// </summary>
        public GraphInfo Top
        {
            get { return top; }
            set { top = value; }
        }

        /// <summary>
        ///     Gets <see cref="GraphInfo" /> object specifying bottom border of the object
        /// </summary>
        public GraphInfo Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        /// <summary>
        ///     Gets or sets the radius of the border´s rounded corners
        /// </summary>
        public double RoundedBorderRadius
        {
            get { return roundedBorderRadius; }
            set { roundedBorderRadius = value; }
        }

        internal bool HasUniformSides()
        {
            // A missing side makes the border non-uniform, so it is written side by side.
            if (Top == null || Bottom == null || Left == null || Right == null)
            {
                return false;
            }

            // True only if all four sides are present and match in dash phase, colour, doubling,
            // line width and dash array. Each property is compared against Top, with Bottom and
            // Right also checked against their opposite side. Widths are compared through
            // AngleMath.evep with 0.01.
            return Top.DashPhase == Bottom.DashPhase && Left.DashPhase == Right.DashPhase &&
                   Top.DashPhase == Left.DashPhase && Top.Color == Bottom.Color && Left.Color == Right.Color &&
                   Top.Color == Left.Color && Top.IsDoubled == Bottom.IsDoubled &&
                   Left.IsDoubled == Right.IsDoubled && Top.IsDoubled == Left.IsDoubled &&
                   AngleMath.evep(Top.LineWidth, Bottom.LineWidth, 0.01) &&
                   AngleMath.evep(Left.LineWidth, Right.LineWidth, 0.01) &&
                   AngleMath.evep(Top.LineWidth, Left.LineWidth, 0.01) && DashArraysEqual(Top.DashArray, Bottom.DashArray) &&
                   DashArraysEqual(Left.DashArray, Right.DashArray) && DashArraysEqual(Top.DashArray, Left.DashArray);
        }

        private static bool DashArraysEqual(int[] first, int[] second)
        {
            // The same reference, including both null, counts as equal; after that, one null is
            // unequal. Example: {3, 2} matches {3, 2}, but {3} does not.
            if (first == second)
            {
                return true;
            }

            if (first == null || second == null)
            {
                return false;
            }

            if (first.Length != second.Length)
            {
                return false;
            }

            for (var i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each flag in sides creates a fresh GraphInfo; sides without a flag keep their current
        /// value.
        /// </summary>
        private void CreateSides(BorderSide sides)
        {
            var borderSide = sides;
            if ((sides & BorderSide.Left) != 0)
            {
                Left = new GraphInfo();
            }

            if ((borderSide & BorderSide.Top) != 0)
            {
                Top = new GraphInfo();
            }

            if ((borderSide & BorderSide.Right) != 0)
            {
                Right = new GraphInfo();
            }

            if ((borderSide & BorderSide.Bottom) != 0)
            {
                Bottom = new GraphInfo();
            }
        }

        #region ICloneable Members

        /// <summary>
        ///     Creates copy of the object
        /// </summary>
        /// <returns>
        ///     Copy of the object
        /// </returns>
        public object Clone()
        {
            var borderInfo = new BorderInfo();
            // Null sides stay null in the copy. Present sides go through GraphInfo.Clone instead
            // of sharing the reference.
            if (Left != null)
            {
                borderInfo.Left = Left.Clone() as GraphInfo;
            }

            if (Right != null)
            {
                borderInfo.Right = Right.Clone() as GraphInfo;
            }

            if (Top != null)
            {
                borderInfo.Top = Top.Clone() as GraphInfo;
            }

            if (Bottom != null)
            {
                borderInfo.Bottom = Bottom.Clone() as GraphInfo;
            }

            borderInfo.RoundedBorderRadius = RoundedBorderRadius;
            return borderInfo;
        }

        #endregion
        internal void WriteSide(XmlTextWriter writer, string elementName, GraphInfo info)
        {
            if (info == null)
            {
                return;
            }

            writer.WriteStartElement(elementName);
            // A side with default appearance still gets an empty element, so it is not lost on
            // reading.
            if (!info.HasDefaultAppearance())
            {
                info.WriteAttributes(writer);
            }

            writer.WriteEndElement();
        }

        internal void WriteBorderXml(XmlTextWriter writer)
        {
            if (RoundedBorderRadius != 0.0)
            {
                // The radius attribute is written before any side element starts, so it lands on
                // the element the caller has open; a radius of 0 is left out entirely.
                writer.WriteAttributeString(StringTable3.fnyf(-1480413277), RoundedBorderRadius.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            // Uniform sides are saved as one element that the reader expands to all four sides;
            // otherwise each side is written on its own and null sides are skipped.
            if (HasUniformSides())
            {
                WriteSide(writer, StringTable3.fnyf(-1480413603), Top);
                return;
            }

            WriteSide(writer, StringTable3.fnyf(-1480394680), Top);
            WriteSide(writer, StringTable3.fnyf(-1480413812), Bottom);
            WriteSide(writer, StringTable3.fnyf(-1480413625), Left);
            WriteSide(writer, StringTable3.fnyf(-1480413584), Right);
        }

        internal void ReadBorderXml(XmlReader reader)
        {
            var startDepth = reader.Depth;
            var attributeCount = reader.AttributeCount;
            for (var i = 0; i < attributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // Only this attribute is read; if it is absent, the current radius is kept.
                if (reader.Name == StringTable3.fnyf(-1480413277))
                {
                    double radius;
                    RoundedBorderRadius = double.TryParse(reader.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out radius)
                        ? radius
                        : Convert.ToDouble(reader.Value);
                }
            }

            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            // Whitespace, text and inner end tags are skipped. Reading stops at the end of the
            // border element, leaving the reader on the node after it, or at the first element
            // name it does not know, leaving the reader on that element. A later side element
            // replaces one read earlier.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth <= startDepth)
                {
                    reader.Read();
                    return;
                }

                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                var name = reader.Name;
                if (name == StringTable3.fnyf(-1480413625))
                {
                    Left = new GraphInfo();
                    Left.ReadAttributes(reader);
                }
                else if (name == StringTable3.fnyf(-1480413584))
                {
                    Right = new GraphInfo();
                    Right.ReadAttributes(reader);
                }
                else if (name == StringTable3.fnyf(-1480394680))
                {
                    Top = new GraphInfo();
                    Top.ReadAttributes(reader);
                }
                else if (name == StringTable3.fnyf(-1480413812))
                {
                    Bottom = new GraphInfo();
                    Bottom.ReadAttributes(reader);
                }
                else if (name == StringTable3.fnyf(-1480413603))
                {
                    // Top is read once and the other sides get their own clones, so later edits to
                    // one side do not change the others.
                    Top = new GraphInfo();
                    Top.ReadAttributes(reader);
                    Bottom = Top.Clone() as GraphInfo;
                    Right = Top.Clone() as GraphInfo;
                    Left = Top.Clone() as GraphInfo;
                }
                else
                {
                    return;
                }
            }
        }
    }
}
