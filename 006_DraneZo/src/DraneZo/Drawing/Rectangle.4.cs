/*
 * Models an axis-aligned rectangle given by its lower-left corner, width and height, with an
 * optional corner radius, as one kind of Shape. AppendOperators turns it into PDF path operators:
 * either one re rectangle, or a rounded outline built from lines and curves, which the base class
 * then fills and strokes. ToPdfRectangle and CheckBounds use the corner form for text placement
 * and page bounds checks. WriteXml and Load keep the five numbers as attributes of a
 * RectangleShape element, and the base class adds the graph settings as a child element.
 */
namespace DraneZo.Drawing
{
    public sealed class Rectangle : Shape
    {
        private double height;

        private double bottom;

        private double left;

        private double width;

        private double roundedCornerRadius;

        /// <summary>
        /// The constructor takes floats while the fields are doubles, so these values have float
        /// precision; the properties can later set full double values.
        /// </summary>
        public Rectangle(float left, float bottom, float width, float height)
            : base()
        {
            this.left = left;
            this.bottom = bottom;
            this.width = width;
            this.height = height;
        }

        /// <summary>Gets or sets roundedCornerRadius</summary>
        public double RoundedCornerRadius
        {
            get { return roundedCornerRadius; }
            set
            {
                this.roundedCornerRadius = value;
            }
        }

        /// <summary>Gets or sets left</summary>
        public double Left
        {
            get { return left; }
            set
            {
                this.left = value;
            }
        }

        /// <summary>Gets or sets bottom</summary>
        public double Bottom
        {
            get { return bottom; }
            set
            {
                this.bottom = value;
            }
        }

        /// <summary>Gets or sets width</summary>
        public double Width
        {
            get { return width; }
            set
            {
                this.width = value;
            }
        }

        /// <summary>Gets or sets height</summary>
        public double Height
        {
            get { return height; }
            set
            {
                this.height = value;
            }
        }
        /// <summary>check shape on right page bounds</summary>
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            // Checks all four corners (lower-left, upper-left, upper-right and lower-right)
            // against the container, and one corner outside gives false. For left 10, bottom 20,
            // width 100 and height 50 the corners are (10,20), (10,70), (110,70) and (110,20).
            if (BoundsChecker.IsInside(Left, Bottom, containerWidth, containerHeight, true) &&
                BoundsChecker.IsInside(Left, Bottom + height, containerWidth, containerHeight, true) &&
                BoundsChecker.IsInside(Left + width, Bottom + height, containerWidth, containerHeight, true) &&
                BoundsChecker.IsInside(Left + width, Bottom, containerWidth, containerHeight, true))
                return true;

            return false;
        }

        /// <summary>Write PDF-operators of rectangle to collection</summary>
        internal override void AppendOperators(System.Collections.Generic.List<Operator> ops)
        {
            // A radius judged zero by AreEqual gives a single re operator. Any other radius traces
            // the outline from the top-left corner (left, bottom+height) to the bottom-right
            // corner (left+width, bottom).
            if (DictionaryValueReader.AreEqual(roundedCornerRadius, 0))
                ops.Add(new DraneZo.Operators.Re(left, bottom, width, height));
            else
            {
                DrawRoundRectangle(GraphInfo, new Point(left, bottom + height), new Point(left + width, bottom), ops, roundedCornerRadius);
            }
        }

        internal override DraneZo.Rectangle ToPdfRectangle()
        {
            // Turns width and height into opposite corners, so left 10, bottom 20, width 100 and
            // height 50 give 10, 20, 110, 70.
            return new DraneZo.Rectangle(Left, Bottom, Left + Width, Bottom + Height, true);
        }


        /// <summary>Save rectangle information in XML representation</summary>
        internal override void WriteXml(System.Xml.XmlTextWriter writer)
        {
            double d;
            // Zero values are left out, so Load keeps the current value for any missing attribute.
            // The attributes come before base.WriteXml because it opens a child Graph element, and
            // after that XmlTextWriter accepts no more attributes here.
            writer.WriteStartElement("RectangleShape");
            if (Bottom != 0)
            {
                d = Bottom;
                writer.WriteAttributeString("Bottom", d.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Height != 0)
            {
                d = Height;
                writer.WriteAttributeString("Height", d.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Left != 0)
            {
                d = Left;
                writer.WriteAttributeString("Left", d.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (Width != 0)
            {
                d = Width;
                writer.WriteAttributeString("Width", d.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (RoundedCornerRadius != 0)
            {
                d = RoundedCornerRadius;
                writer.WriteAttributeString("RoundedCornerRadius", d.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            base.WriteXml(writer);
            writer.WriteEndElement();
        }
        /// <summary>
        /// Numbers are written with the invariant culture; a value that does not parse that way
        /// was stored by an older version in the current culture.
        /// </summary>
        private static double ParseNumber(string value)
        {
            double result;
            return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : System.Convert.ToDouble(value);
        }
        /// <summary>Load rectangle information from XML representation</summary>
        internal override void Load(System.Xml.XmlReader reader)
        {
            // Walks the current element's attributes by index. Names other than the five known
            // ones are ignored, and each value is set through its property.
            int count = reader.AttributeCount;
            for (int i = 0; i < count; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "Bottom":
                        Bottom = ParseNumber(reader.Value);
                        break;
                    case "Height":
                        Height = ParseNumber(reader.Value);
                        break;
                    case "Left":
                        Left = ParseNumber(reader.Value);
                        break;
                    case "Width":
                        Width = ParseNumber(reader.Value);
                        break;
                    case "RoundedCornerRadius":
                        RoundedCornerRadius = ParseNumber(reader.Value);
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>Correct coordinates for shading due to pattern infinitive origin.</summary>
        protected internal override void ClipShading(Point start, Point end)
        {
            // Caps the end so its span from start is no more than the width and height. With width
            // 100, start.X 10 and end.X 300, end.X becomes 110. A shorter span is left as it is.
            if ((end.X - start.X) > width)
                end.X = start.X + width;

            if ((end.Y - start.Y) > height)
                end.Y = start.Y + height;
        }

        /// <summary>
        /// p1 is the top-left corner and p2 the bottom-right. The path runs clockwise from one
        /// radius right of p1, and each corner is a curve ending one radius along the next edge.
        /// With p1 (10,70), p2 (110,20) and radius 5, it moves to (15,70), lines to (105,70),
        /// curves to (110,65), and so on back to (15,70).
        /// </summary>
        private static void DrawRoundRectangle(GraphInfo graphInfo, Point p1, Point p2, System.Collections.Generic.List<Operator> ops, double radius)
        {
            // With no GraphInfo or a zero line width, only the line width operator is skipped.
            // The path itself is always emitted, as with the plain re path.
            if (graphInfo != null && graphInfo.LineWidth != 0)
                ops.Add(new DraneZo.Operators.SetLineWidth(graphInfo.LineWidth));
            ops.Add(new DraneZo.Operators.MoveTo(p1.X + radius, p1.Y));
            ops.Add(new DraneZo.Operators.LineTo(p2.X - radius, p1.Y));
            ops.Add(new DraneZo.Operators.CurveTo2(p2.X, p1.Y, p2.X, p1.Y - radius));
            ops.Add(new DraneZo.Operators.LineTo(p2.X, p2.Y + radius));
            ops.Add(new DraneZo.Operators.CurveTo2(p2.X, p2.Y, p2.X - radius, p2.Y));
            ops.Add(new DraneZo.Operators.LineTo(p1.X + radius, p2.Y));
            ops.Add(new DraneZo.Operators.CurveTo2(p1.X, p2.Y, p1.X, p2.Y + radius));
            ops.Add(new DraneZo.Operators.LineTo(p1.X, p1.Y - radius));
            ops.Add(new DraneZo.Operators.CurveTo2(p1.X, p1.Y, p1.X + radius, p1.Y));
        }
    }
}
