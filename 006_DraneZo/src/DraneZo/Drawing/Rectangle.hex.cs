using DraneZo.Operators;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DraneZo.Drawing
{
	/// <summary>
	/// Represents the rectangle shape object with drawing specification such as line width, line cap, etc. 
	/// </summary>
	/// <example>
	/// <para>Here is an example of creating a rectangle shape.</para>
	/// <code>
	/// Document doc = new Document();
	/// Page page = doc.Pages.Add();
	/// Graph graph = new Graph(500, 500);
	/// page.Paragraphs.Add(graph);
	/// Rectangle rectangle = new Rectangle(0, 0, 300, 300);
	/// rectangle.GraphInfo.Color = Color.Black;
	/// rectangle.GraphInfo.LineWidth = 4;
	/// rectangle.GraphInfo.FillColor = Color.White;
	/// graph.Shapes.Add(rectangle);
	/// doc.Save(this.DataDir + "RectGraph_out.pdf");
	/// </code>
	/// </example>
    public sealed class Rectangle : Shape
    {
        #region members

        private double _bottom;

        private double _height;

        private double _left;

        private double _width;

        private double _roundedCornerRadius;

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="T:DraneZo.Drawing.Rectangle" /> class.
        /// </summary>
        /// <param name="left">Specifies the left position of the rectangle.</param>
        /// <param name="bottom">Specifies the bottom position of the rectangle.</param>
        /// <param name="width">Specifies the width of the rectangle.</param>
        /// <param name="height">Specifies the height of the rectangle.</param>
        public Rectangle(float left, float bottom, float width, float height)
        {
            _left = left;
            _bottom = bottom;
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Gets or sets the corner radius. Default value is 0.
        /// </summary>
        public double RoundedCornerRadius { get { return _roundedCornerRadius; } set { _roundedCornerRadius = value; } }

        /// <summary>
        /// Gets or sets the left position coordinate of the rectangle.
        /// </summary>
        public double Left { get { return _left; } set { _left = value; } }

        /// <summary>
        /// Specifies the bottom coordinate of the rectangle.
        /// </summary>
        public double Bottom { get { return _bottom; } set { _bottom = value; } }

        /// <summary>
        /// Specifies the width of the rectangle.
        /// </summary>
        public double Width { get { return _width; } set { _width = value; } }

        /// <summary>
        /// Specifies the height of the rectangle.
        /// </summary>
        public double Height { get { return _height; } set { _height = value; } }

        #region Drawing

        public override bool CheckBounds(double containerWidth, double containerHeight)
        {
            // All four corners must lie inside the container. Example: Left 10, Bottom 20, Width
            // 100, Height 50 tests (10,20), (10,70), (110,70) and (110,20).
            return (BoundsHelper.CheckPositionWithinContainer(this.Left, this.Bottom, containerWidth, containerHeight, true)
                && BoundsHelper.CheckPositionWithinContainer(this.Left, this.Bottom + _height, containerWidth, containerHeight, true)
                && BoundsHelper.CheckPositionWithinContainer(this.Left + _width, this.Bottom + _height, containerWidth, containerHeight, true)
                && BoundsHelper.CheckPositionWithinContainer(this.Left + _width, this.Bottom, containerWidth, containerHeight, true));
        }

        internal override void AppendOperators(List<Operator> content)
        {
            // A radius equal to zero within comparison tolerance gives a plain rectangle; any
            // other radius gives a rounded outline.
            if (DoubleComparer.CompareDoubles(_roundedCornerRadius, 0))
            {
                content.Add(new Re(_left, _bottom, _width, _height));
            }
            else
            {
                // Start is the top-left corner and end the bottom-right. Example: Left 10, Bottom
                // 20, Width 100, Height 50 give (10,70) and (110,20).
                DrawRoundedCorners(this.GraphInfo, new Point(_left, _bottom + _height), new Point(_left + _width, _bottom), content, _roundedCornerRadius);
            }
        }

        internal override DraneZo.Rectangle GetBounds()
        {
            return new DraneZo.Rectangle(this.Left, Bottom, this.Left + this.Width, this.Bottom + this.Height, true);
        }

        #endregion

        /// <summary>
        /// Clip the start and end control point to stay within shape boundaries
        /// </summary>
        /// <param name="start">Start control point.</param>
        /// <param name="end">End control point.</param>
        protected internal override void ClipShading(Point start, Point end)
        {
            Point new_end = end;
            if (((new_end.X - start.X) > this._width))
                new_end.X = start.X + this._width;

            if (new_end.Y - start.Y > this._height)
                new_end.Y = start.Y + this._height;
        }


        #region private methods

        /// <summary>
        /// Traces the outline clockwise from the top edge. Each corner is a curve with its control
        /// point at the corner and its end a radius along the next edge. A radius above half the
        /// shorter side makes edges run backwards: width 100 with radius 60 sends the top edge from
        /// 70 back to 40.
        /// </summary>
        private static void DrawRoundedCorners(GraphInfo graphInfo, Point start, Point end, List<Operator> content, double radius)
        {
            // Sets the line width itself because the rounded outline is built from separate
            // segments. With no GraphInfo or a zero line width only this is skipped; the path is
            // still emitted.
            if (graphInfo != null && graphInfo.LineWidth != 0)
            {
                content.Add(new SetLineWidth(graphInfo.LineWidth));
            }

            content.Add(new MoveTo(start.X + radius, start.Y));
            content.Add(new LineTo(end.X - radius, start.Y));
            content.Add(new CurveTo2(end.X, start.Y, end.X, start.Y - radius));
            content.Add(new LineTo(end.X, end.Y + radius));
            content.Add(new CurveTo2(end.X, end.Y, end.X - radius, end.Y));
            content.Add(new LineTo(start.X + radius, end.Y));
            content.Add(new CurveTo2(start.X, end.Y, start.X, end.Y + radius));
            content.Add(new LineTo(start.X, start.Y - radius));
            content.Add(new CurveTo2(start.X, start.Y, start.X + radius, start.Y));
        }
        #endregion
        #region internal methods
        /// <summary>
        /// Writes information about rectangle object to a string.
        /// </summary>
        /// <param name="writer">Writer used to write rectangle object to a string.</param>
        internal override void WriteXml(XmlTextWriter writer)
        {
            string str;
            writer.WriteStartElement(StringTable2.GetString2(-1500134076));
            // Only non-zero values are written. An absent attribute leaves that property unchanged
            // on read.
            if (Bottom != 0) writer.WriteAttributeString(StringTable2.GetString2(-1500126275), str = Bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (Height != 0) writer.WriteAttributeString(StringTable2.GetString2(-1499684611), str = Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (this.Left != 0) writer.WriteAttributeString(StringTable2.GetString2(-1500126908), str = this.Left.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (Width != 0) writer.WriteAttributeString(StringTable2.GetString2(-1499676771), str = Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
            if (_roundedCornerRadius != 0) writer.WriteAttributeString(StringTable2.GetString2(-1500134028), str = _roundedCornerRadius.ToString(System.Globalization.CultureInfo.InvariantCulture));
            base.WriteXml(writer);
            writer.WriteEndElement(); //Rectangle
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
        /// Creates rectangle object from XML description.
        /// </summary>
        /// <param name="reader">XmlReader to create object.</param>
        internal override void ReadXml(XmlReader reader)
        {
            for (int idx = reader.AttributeCount, i = 0; i < idx; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == StringTable2.GetString2(-1500126275)) this.Bottom = ParseNumber(reader.Value);
                else if (name == StringTable2.GetString2(-1499684611)) this.Height = ParseNumber(reader.Value);
                else if (name == StringTable2.GetString2(-1500126908)) this.Left = ParseNumber(reader.Value);
                else if (name == StringTable2.GetString2(-1499676771)) this.Width = ParseNumber(reader.Value);
                else if (name == StringTable2.GetString2(-1500134028)) this.RoundedCornerRadius = ParseNumber(reader.Value);
            }
        }
        #endregion
    }
}
