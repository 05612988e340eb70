/*
 * Holds the line settings for the four sides of an element's border, plus an optional corner
 * radius, and moves them to and from XML. The constructors use init to create a GraphInfo only for
 * the sides named in a BorderSide flag set, and leave the other sides null. WriteXml writes the
 * radius as an attribute of the element the caller has opened, then writes one shared child when
 * all four sides match, or one child per present side otherwise. ReadXml reverses this by reading
 * the attribute, then the children, until the element ends or an unknown child appears.
 */
using System;
using System.Globalization;
using System.Xml;

namespace DraneZo
{
    /// <summary>
    /// Border information for an element
    /// </summary>
    public sealed partial class BorderInfo : ICloneable
    {
        #region [Fields & Properties]

        /// <summary>
        /// XML attribute and element names used by WriteXml and ReadXml are fetched once from the
        /// string table, so both directions compare against the same strings.
        /// </summary>
        private static readonly string TAG_ROUNDED_BORDER = StringTable5.Lookup(-844174654);
        private static readonly string TAG_BORDER = StringTable5.Lookup(-844174632);
        private static readonly string TAG_TOP_BORDER = StringTable5.Lookup(-844186389);
        private static readonly string TAG_BOTTOM_BORDER = StringTable5.Lookup(-844175305);
        private static readonly string TAG_LEFT_BORDER = StringTable5.Lookup(-844174610);
        private static readonly string TAG_RIGHT_BORDER = StringTable5.Lookup(-844174605);

        private GraphInfo _left;

        /// <summary>
        /// Left border line properties
        /// </summary>
        public GraphInfo Left
        {
            get { return _left; }
            set { _left = value; }
        }

        private GraphInfo _right;

        /// <summary>
        /// Right border line properties
        /// </summary>
        public GraphInfo Right
        {
            get { return _right; }
            set { _right = value; }
        }

        private GraphInfo _top;

        /// <summary>
        /// Top border line properties
        /// </summary>
        public GraphInfo Top
        {
            get { return _top; }
            set { _top = value; }
        }

        private GraphInfo _bottom;

        /// <summary>
        /// Bottom border line properties
        /// </summary>
        public GraphInfo Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        /// <summary>
        /// WriteXml emits this value only when it is not 0, so a zero radius leaves no attribute in
        /// the output.
        /// </summary>
        private double _roundedBorderRadius;

        /// <summary>
        /// Border radius if border is rounded, otherwise 0
        /// </summary>
        public double RoundedBorderRadius
        {
            get { return _roundedBorderRadius; }
            set { _roundedBorderRadius = value; }
        }

        #endregion

        #region [Constructors]

        /// <summary>
        /// Sides outside borderSide stay null, and later code treats null as an absent side.
        /// </summary>
        public BorderInfo(BorderSide borderSide)
        {
            init(borderSide);
        }

        /// <summary>
        /// Initializes new instance of the BorderInfo class with a specific width
        /// </summary>
        /// <param name="borderSide">predefined set of border sides</param>
        /// <param name="borderWidth">Width of the border in points</param>
        public BorderInfo(BorderSide borderSide, float borderWidth)
        {
            // init runs first because the width assignments below dereference the new side
            // objects. For Left | Top, only Left and Top get borderWidth, while Right and Bottom
            // stay null.
            init(borderSide);

            if ((borderSide & BorderSide.Left) != 0)
            {
                Left.LineWidth = borderWidth;
            }

            if ((borderSide & BorderSide.Top) != 0)
            {
                Top.LineWidth = borderWidth;
            }

            if ((borderSide & BorderSide.Right) != 0)
            {
                Right.LineWidth = borderWidth;
            }

            if ((borderSide & BorderSide.Bottom) != 0)
            {
                Bottom.LineWidth = borderWidth;
            }
        }

        /// <summary>
        /// Initializes new instance of the BorderInfo class with a specific width and color
        /// </summary>
        /// <param name="borderSide">predefined set of border sides</param>
        /// <param name="borderWidth">Width of the border in points</param>
        /// <param name="borderColor">border color</param>
        public BorderInfo(BorderSide borderSide, float borderWidth, Color borderColor)
        {
            // Width and color are applied only to the sides that init just created, in the same
            // way as the width-only constructor.
            init(borderSide);

            if ((borderSide & BorderSide.Left) != 0)
            {
                Left.LineWidth = borderWidth;
                Left.Color = borderColor;
            }

            if ((borderSide & BorderSide.Top) != 0)
            {
                Top.LineWidth = borderWidth;
                Top.Color = borderColor;
            }

            if ((borderSide & BorderSide.Right) != 0)
            {
                Right.LineWidth = borderWidth;
                Right.Color = borderColor;
            }

            if ((borderSide & BorderSide.Bottom) != 0)
            {
                Bottom.LineWidth = borderWidth;
                Bottom.Color = borderColor;
            }
        }

        /// <summary>
        /// Initializes new instance of the BorderInfo class for the specific effects
        /// </summary>
        /// <param name="borderSide">predefined set of border sides</param>
        /// <param name="info">effect info</param>
        public BorderInfo(BorderSide borderSide, GraphInfo info)
        {
            // No init call here. Every selected side is set to the same info object, so a change
            // made through one side shows on all selected sides.
            if ((borderSide & BorderSide.Left) != 0)
            {
                Left = info;
            }

            if ((borderSide & BorderSide.Top) != 0)
            {
                Top = info;
            }

            if ((borderSide & BorderSide.Right) != 0)
            {
                Right = info;
            }

            if ((borderSide & BorderSide.Bottom) != 0)
            {
                Bottom = info;
            }
        }

        #endregion

        #region [Private methods]

        /// <summary>
        /// Checks if all four sides are present and share the same line style
        /// </summary>
        /// <returns></returns>
        internal bool HasUniformBorders()
        {
            // A missing side makes the borders non-uniform, which sends WriteXml down the per-side
            // path.
            if (Top == null || Bottom == null || Left == null || Right == null)
            {
                return false;
            }

            // Dash phase, color and doubling must be equal on all four sides. Line widths are
            // compared through MathHelper.AreClose with a 0.01 tolerance argument rather than by
            // exact equality. Dash arrays go through isEqualArrays, so two null arrays count as
            // equal.
            return Top.DashPhase == Bottom.DashPhase
                && Left.DashPhase == Right.DashPhase
                && Top.DashPhase == Left.DashPhase
                && Top.Color == Bottom.Color
                && Left.Color == Right.Color
                && Top.Color == Left.Color
                && Top.IsDoubled == Bottom.IsDoubled
                && Left.IsDoubled == Right.IsDoubled
                && Top.IsDoubled == Left.IsDoubled
                && MathHelper.AreClose(Top.LineWidth, Bottom.LineWidth, 0.01)
                && MathHelper.AreClose(Left.LineWidth, Right.LineWidth, 0.01)
                && MathHelper.AreClose(Top.LineWidth, Left.LineWidth, 0.01)
                && isEqualArrays(Top.DashArray, Bottom.DashArray)
                && isEqualArrays(Left.DashArray, Right.DashArray)
                && isEqualArrays(Top.DashArray, Left.DashArray);
        }
        /// <summary>
        /// Compares dash arrays by value. The same reference, including two nulls, gives true. A
        /// single null gives false. Otherwise the lengths and every element must match, so {3,2}
        /// equals {3,2}, but null differs from an empty array.
        /// </summary>
        private static bool isEqualArrays(int[] a, int[] b)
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
        /// Each set flag gets a fresh GraphInfo of its own, so the sides never share an object
        /// here.
        /// </summary>
        private void init(BorderSide borderSide)
        {
            if ((borderSide & BorderSide.Left) != 0)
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

        #endregion

        #region [Public methods]

        public object Clone()
        {
            // The copy starts from a fresh instance. Each present side is cloned separately, and a
            // null side stays null in the copy.
            BorderInfo info = new BorderInfo();
            info.RoundedBorderRadius = this.RoundedBorderRadius;
            if (this.Left != null)
            {
                info.Left = this.Left.Clone() as GraphInfo;
            }

            if (this.Right != null)
            {
                info.Right = this.Right.Clone() as GraphInfo;
            }

            if (this.Top != null)
            {
                info.Top = this.Top.Clone() as GraphInfo;
            }

            if (this.Bottom != null)
            {
                info.Bottom = this.Bottom.Clone() as GraphInfo;
            }

            return info;
        }

        /// <summary>
        /// A null side writes nothing at all. A side that IsDefault reports as default still gets
        /// an empty element, so its presence survives the trip through ReadXml, which creates a new
        /// GraphInfo for every side element it sees.
        /// </summary>
        internal void WriteBorderSide(XmlTextWriter writer, string nameXml, GraphInfo graph)
        {
            if (graph == null)
            {
                return;
            }

            writer.WriteStartElement(nameXml);
            if (!graph.IsDefault())
            {
                graph.WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        internal void WriteXml(XmlTextWriter writer)
        {
            // Attributes must come before any child element is written, so the radius goes first.
            // The invariant culture keeps the decimal point readable by the TryParse in ReadXml.
            if (RoundedBorderRadius != 0)
            {
                writer.WriteAttributeString(TAG_ROUNDED_BORDER, RoundedBorderRadius.ToString(CultureInfo.InvariantCulture));
            }

            // When all sides match, only Top is written, under the shared tag. ReadXml copies it
            // back to all four sides.
            if (HasUniformBorders())
            {
                WriteBorderSide(writer, TAG_BORDER, Top);
            }
            else
            {
                WriteBorderSide(writer, TAG_TOP_BORDER, Top);
                WriteBorderSide(writer, TAG_BOTTOM_BORDER, Bottom);
                WriteBorderSide(writer, TAG_LEFT_BORDER, Left);
                WriteBorderSide(writer, TAG_RIGHT_BORDER, Right);
            }
        }

        internal void ReadXml(XmlReader reader)
        {
            // The start depth lets the loop below tell this element's own end tag apart from the
            // end tags of nested children.
            int startDepth = reader.Depth;
            int c = reader.AttributeCount;
            for (int i = 0; i < c; ++i)
            {
                reader.MoveToAttribute(i);
                if (reader.Name == TAG_ROUNDED_BORDER)
                {
                    double radius;
                    RoundedBorderRadius = double.TryParse(reader.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out radius)
                        ? radius
                        : Convert.ToDouble(reader.Value);
                }
            }

            // The reader is returned from the last attribute to the element, because
            // IsEmptyElement is only meaningful on the element node.
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                // A self-closing element has no children, so the reader is advanced past it and
                // the sides keep their current values.
                reader.Read();
                return;
            }

            // The first element with an unrecognized name ends reading and leaves the reader
            // positioned on it. The end of this element ends reading with the reader on the node
            // after it.
            while (reader.Read())
            {
                // Reaching the end tag at or above the start depth means this element is finished.
                // The extra Read moves past it for the caller.
                if (reader.NodeType == XmlNodeType.EndElement && reader.Depth <= startDepth)
                {
                    reader.Read();
                    return;
                }

                if (reader.NodeType == XmlNodeType.Element)
                {
                    string name = reader.Name;
                    if (name == TAG_LEFT_BORDER)
                    {
                        // Each side element replaces any earlier value for that side, so if a side
                        // appears twice, the last occurrence wins.
                        Left = new GraphInfo();
                        Left.ReadXml(reader);
                    }
                    else if (name == TAG_RIGHT_BORDER)
                    {
                        Right = new GraphInfo();
                        Right.ReadXml(reader);
                    }
                    else if (name == TAG_TOP_BORDER)
                    {
                        Top = new GraphInfo();
                        Top.ReadXml(reader);
                    }
                    else if (name == TAG_BOTTOM_BORDER)
                    {
                        Bottom = new GraphInfo();
                        Bottom.ReadXml(reader);
                    }
                    else if (name == TAG_BORDER)
                    {
                        Top = new GraphInfo();
                        Top.ReadXml(reader);
                        // The shared element is read once into Top and then cloned, so the four
                        // sides end up as separate objects that can be changed on their own.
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

        #endregion
    }
}
