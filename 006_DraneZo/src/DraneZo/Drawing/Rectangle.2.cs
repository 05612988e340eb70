using System.Xml;
using DraneZo.Operators;
using DraneZo.Text;
using static global::StringTable5;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Represents rectangle shape.
    /// </summary>
    public sealed class Rectangle : Shape
    {
        /// <summary>
        /// Width of the rectangle.
        /// </summary>
        private double width;
        /// <summary>
        /// Height of the rectangle.
        /// </summary>
        private double height;
        /// <summary>
        /// Left coordinate of the lower left corner of the rectangle.
        /// </summary>
        private double left;
        /// <summary>
        /// Bottom coordinate of the lower left corner of the rectangle.
        /// </summary>
        private double bottom;
        /// <summary>
        /// Radius of the corners of a rounded rectangle.
        /// If value equals 0 (by default) the corners are straight
        /// </summary>
        private double roundedCornerRadius;
        /// <summary>
        /// Initializes a new instance of the <see cref="Rectangle"/> class.
        /// </summary>
        /// <param name="left">left coordinate of the rectangle.</param>
        /// <param name="bottom">bottom coordinate of the rectangle.</param>
        /// <param name="width">width of the rectangle.</param>
        /// <param name="height">height of the rectangle.</param>
        public Rectangle(float left, float bottom, float width, float height)
        {
            this.left = left;
            this.bottom = bottom;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Gets or sets the radius of the corners of a rounded rectangle.
        /// If value equals 0 (by default) the corners are straight
        /// </summary>
        /// <value>The radius of the corners of a rounded rectangle.</value>
        public double RoundedCornerRadius
        {
            get { return this.roundedCornerRadius; }
            set { this.roundedCornerRadius = value; }
        }

        /// <summary>
        /// Gets or sets the left coordinate of the rectangle.
        /// </summary>
        /// <value>The left coordinate of the rectangle.</value>
        public double Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        /// <summary>
        /// Gets or sets the bottom coordinate of the rectangle.
        /// </summary>
        /// <value>The bottom.</value>
        public double Bottom
        {
            get { return this.bottom; }
            set { this.bottom = value; }
        }

        /// <summary>
        /// Gets or sets the width of the rectangle.
        /// </summary>
        /// <value>The width of the rectangle.</value>
        public double Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>
        /// Gets or sets the height of the rectangle.
        /// </summary>
        /// <value>The height of the rectangle.</value>
        public double Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        /// <summary>
        /// Checks if all rectangle coordinates are in specified bounds
        /// </summary>
        /// <param name="containerWidth">Container bounds width</param>
        /// <param name="containerHeight">Container bounds height</param>
        /// <returns>True if all rectangle coordinates are in specified bounds</returns>
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            return Geometry3.ckdg(this.Left, this.Bottom, containerWidth, containerHeight, true)
                && Geometry3.ckdg(this.Left, this.Bottom + this.height, containerWidth, containerHeight, true)
                && Geometry3.ckdg(this.Left + this.width, this.Bottom + this.height, containerWidth, containerHeight, true)
                && Geometry3.ckdg(this.Left + this.width, this.Bottom, containerWidth, containerHeight, true);
        }

        /// <summary>
        ///  Append operators.
        /// </summary>
        /// <param name="operators">List with operators.</param>
        internal override void AppendOperators(System.Collections.Generic.List<Operator> operators)
        {
            if (PdfUtilities.AreDoublesEqual(this.roundedCornerRadius, 0D))
            {
                operators.Add(new DraneZo.Operators.Re(this.left, this.bottom, this.width, this.height));
            }
            else
            {
            Rect(this.GraphInfo,
                new Point(this.left, this.bottom + this.height),
                new Point(this.left + this.width, this.bottom),
                operators,
                this.roundedCornerRadius);
            }
        }

        internal override DraneZo.Rectangle GetBoundingRectangle()
        {
            return new DraneZo.Rectangle(this.Left, this.Bottom, this.Left + this.Width, this.Bottom + this.Height, true);
        }

        internal override void WriteXml(XmlTextWriter writer)
        {
            double doubleVal;

            writer.WriteStartElement(Lookup(-844165268));

            if (this.Bottom != 0)
            {
                doubleVal = this.Bottom;
                writer.WriteAttributeString(Lookup(-844175305), doubleVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (this.Height != 0)
            {
                doubleVal = this.Height;
                writer.WriteAttributeString(Lookup(-844739764), doubleVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (this.Left != 0)
            {
                doubleVal = this.Left;
                writer.WriteAttributeString(Lookup(-844174610), doubleVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (this.Width != 0)
            {
                doubleVal = this.Width;
                writer.WriteAttributeString(Lookup(-844737428), doubleVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            
            if (RoundedCornerRadius != 0)
            {
                doubleVal = this.RoundedCornerRadius;
                writer.WriteAttributeString(Lookup(-844165252), doubleVal.ToString(System.Globalization.CultureInfo.InvariantCulture));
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

        internal override void ReadXml(XmlReader reader)
        {
            //Get any attributes
            int attributeCount = reader.AttributeCount;
            for (int i = 0; i < attributeCount; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == Lookup(-844175305))
                {
                    this.Bottom = ParseNumber(reader.Value);
                }
                else if (name == Lookup(-844739764))
                {
                    this.Height = ParseNumber(reader.Value);
                }
                else if (name == Lookup(-844174610))
                {
                    this.Left = ParseNumber(reader.Value);
                }
                else if (name == Lookup(-844737428))
                {
                    this.Width = ParseNumber(reader.Value);
                }
                else if (name == Lookup(-844165252))
                {
                    this.RoundedCornerRadius = ParseNumber(reader.Value);
                }
            }
        }

        protected internal override void ClipShading(Point start, Point end)
        {
            if (end.X - start.X > this.width)
            {
                end.X = start.X + this.width;
            }

            if (end.Y - start.Y > this.height)
            {
                end.Y = start.Y + this.height;
            }
        }

        private static void Rect(GraphInfo graphInfo,
            Point topLeft,
            Point bottomRight,
            System.Collections.Generic.List<Operator> operators,
            double distance)
        {
            if (graphInfo != null && graphInfo.LineWidth != 0)
            {
                operators.Add(new DraneZo.Operators.SetLineWidth(graphInfo.LineWidth));
            }

            operators.Add(new DraneZo.Operators.MoveTo(topLeft.X + distance, topLeft.Y));
            operators.Add(new DraneZo.Operators.LineTo(bottomRight.X - distance, topLeft.Y));
            operators.Add(new DraneZo.Operators.CurveTo2(bottomRight.X, topLeft.Y, bottomRight.X, topLeft.Y - distance));
            operators.Add(new DraneZo.Operators.LineTo(bottomRight.X, bottomRight.Y + distance)); //right
            operators.Add(new DraneZo.Operators.CurveTo2(bottomRight.X, bottomRight.Y, bottomRight.X - distance, bottomRight.Y));
            operators.Add(new DraneZo.Operators.LineTo(topLeft.X + distance, bottomRight.Y)); //bottom
            operators.Add(new DraneZo.Operators.CurveTo2(topLeft.X, bottomRight.Y, topLeft.X, bottomRight.Y + distance));
            operators.Add(new DraneZo.Operators.LineTo(topLeft.X, topLeft.Y - distance));//left
            operators.Add(new DraneZo.Operators.CurveTo2(topLeft.X, topLeft.Y, topLeft.X + distance, topLeft.Y));
        }
    }
}
