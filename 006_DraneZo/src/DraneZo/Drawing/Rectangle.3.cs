using System;
using System.Collections.Generic;
using System.Xml;
using DraneZo.Operators;

namespace DraneZo.Drawing
{
    /// <summary>
    /// Rectangle represents rectangle shape
    /// </summary>
    public sealed class Rectangle : Shape
    {
        /// <summary>
        /// Stored as the bottom-left corner plus size, in the graph's coordinates.
        /// </summary>
        private double _bottom;
        private double _height;
        private double _left;
        private double _width;

        /// <summary>
        /// Initializes a new instance of the Rectangle class using left, bottom, width, and height parameters
        /// </summary>
        /// <param name="left">Left X-Coordinate</param>
        /// <param name="bottom">Bottomt Y-Coordinate</param>
        /// <param name="width">The width of the rectangle</param>
        /// <param name="height">The height of the rectangle</param>
        public Rectangle(float left, float bottom, float width, float height)
        {
            _left = left;
            _bottom = bottom;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Gets or sets the radius of rounded corner
        /// </summary>
        public double RoundedCornerRadius { get; set; }

        /// <summary>
        /// Gets or sets the left X-Coordinate
        /// </summary>
        public double Left
        {
            get { return this._left; }
            set { _left = value; }
        }

        /// <summary>
        /// Gets or sets the botom Y-Coordinate
        /// </summary>
        public double Bottom
        {
            get { return this._bottom; }
            set { _bottom = value; }
        }

        /// <summary>
        /// Gets or sets the width of the rectangle
        /// </summary>
        public double Width
        {
            get { return this._width; }
            set { _width = value; }
        }

        /// <summary>
        /// Gets or sets the height of the rectangle
        /// </summary>
        public double Height
        {
            get { return this._height; }
            set { this._height = value; }
        }

        /// <summary>
        /// Check if shape is in bounds of given box
        /// </summary>
        /// <param name="containerWidth">Box width</param>
        /// <param name="containerHeight">Box height</param>
        /// <returns>True, if shape is in bounds of given box</returns>
        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            // All four corners must lie inside the box.
            return BoundsChecker.IsPointIn(Left, Bottom, containerWidth, containerHeight, true)
                   && BoundsChecker.IsPointIn(Left, Bottom + _height, containerWidth, containerHeight, true)
                   && BoundsChecker.IsPointIn(Left + _width, Bottom + _height, containerWidth, containerHeight, true)
                   && BoundsChecker.IsPointIn(Left + _width, Bottom, containerWidth, containerHeight, true);
        }

        /// <summary>
        /// Prepares to process of attached shapes to graph content streams
        /// </summary>
        /// <param name="operators">Container for added operators</param>
        internal override void AppendOperators(List<Operator> operators)
        {
            // A radius compared equal to 0 uses the plain rectangle operator. Any other radius
            // builds the outline from lines and curves.
            if (StreamUtil.AreEqual(RoundedCornerRadius, 0d))
            {
                operators.Add(new Re(_left, _bottom, _width, _height));
            }
            else
            {
                // The first point is the top-left corner and the second the bottom-right corner.
                // RenderRect's geometry works with these values.
                RenderRect(GraphInfo, new Point(_left, _bottom + _height), new Point(_left + _width, _bottom), operators, RoundedCornerRadius);
            }
        }

        /// <summary>
        /// Get rectangle, which where oriented the content
        /// </summary>
        /// <returns>Area, which where occupied by content</returns>
        internal override DraneZo.Rectangle GetRectangle()
        {
            return new DraneZo.Rectangle(this.Left, Bottom, this.Left + Width, Bottom + Height, true);
        }

        /// <summary>
        /// Writes xml for current object
        /// </summary>
        /// <param name="writer">XmlWriter object</param>
        internal override void WriteXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Rectangle");
            // Values equal to 0 are omitted.
            if (Bottom != 0)
            {
                writer.WriteAttributeString("bottom", Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (Height != 0)
            {
                writer.WriteAttributeString("height", Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (this.Left != 0)
            {
                writer.WriteAttributeString("left", this.Left.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (Width != 0)
            {
                writer.WriteAttributeString("width", Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (RoundedCornerRadius != 0)
            {
                writer.WriteAttributeString("roundedCornerRadius", RoundedCornerRadius.ToString(System.Globalization.CultureInfo.InvariantCulture));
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
            return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : Convert.ToDouble(value);
        }

        /// <summary>
        /// Parses shape
        /// </summary>
        /// <param name="reader">xml read</param>
        internal override void ReadXml(XmlReader reader)
        {
            // Unknown attributes are ignored.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                switch (reader.Name)
                {
                    case "bottom":
                        {
                            Bottom = ParseNumber(reader.Value);
                            break;
                        }

                    case "height":
                        {
                            Height = ParseNumber(reader.Value);
                            break;
                        }

                    case "left":
                        {
                            Left = ParseNumber(reader.Value);
                            break;
                        }

                    case "width":
                        {
                            Width = ParseNumber(reader.Value);
                            break;
                        }

                    case "roundedCornerRadius":
                        {
                            RoundedCornerRadius = ParseNumber(reader.Value);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Get size of rectangle corners for specific start and end point
        /// </summary>
        /// <param name="start">Start point</param>
        /// <param name="end">End point</param>
        protected internal override void ClipShading(Point start, Point end)
        {
            // Limits the end so its span from start is at most the rectangle's size. For example,
            // start x 10, end x 200 and width 100 give end x 110.
            if (end.X - start.X > _width)
            {
                end.X = start.X + _width;
            }

            if (end.Y - start.Y > _height)
            {
                end.Y = start.Y + _height;
            }
        }

        /// <summary>
        /// Outlines a rounded rectangle, going clockwise from the top edge. For left 0, bottom 0,
        /// width 100, height 50 and radius 10: (10,50) to (90,50), curve to (100,40), down to
        /// (100,10), curve to (90,0), left to (10,0), curve to (0,10), up to (0,40), curve back to
        /// (10,50). No close-path operator is added.
        /// </summary>
        private static void RenderRect(GraphInfo graphInfo, Point bottomLeft, Point topRight, List<Operator> operators, double cornerRadius)
        {
            // If there is no graphinfo or LineWidth == 0 then no line width is set; the path is
            // still emitted, as a radius of 0 would emit the plain rectangle.
            if (graphInfo != null && graphInfo.LineWidth != 0)
            {
                operators.Add(new SetLineWidth(graphInfo.LineWidth));
            }

            operators.Add(new MoveTo(bottomLeft.X + cornerRadius, bottomLeft.Y));
            operators.Add(new LineTo(topRight.X - cornerRadius, bottomLeft.Y));

            operators.Add(new CurveTo2(topRight.X, bottomLeft.Y, topRight.X, bottomLeft.Y - cornerRadius));
            operators.Add(new LineTo(topRight.X, topRight.Y + cornerRadius));

            operators.Add(new CurveTo2(topRight.X, topRight.Y, topRight.X - cornerRadius, topRight.Y));
            operators.Add(new LineTo(bottomLeft.X + cornerRadius, topRight.Y));

            operators.Add(new CurveTo2(bottomLeft.X, topRight.Y, bottomLeft.X, topRight.Y + cornerRadius));
            operators.Add(new LineTo(bottomLeft.X, bottomLeft.Y - cornerRadius));

            operators.Add(new CurveTo2(bottomLeft.X, bottomLeft.Y, bottomLeft.X + cornerRadius, bottomLeft.Y));
        }
    }
}
