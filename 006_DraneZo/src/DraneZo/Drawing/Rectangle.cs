using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DraneZo.Operators;
namespace DraneZo.Drawing;
/// <summary>
/// Represents a rectangle shape on a page.
/// </summary>
public sealed class Rectangle : Shape
{
    /// <summary>
    /// The bottom of a rectangle.
    /// </summary>
    private double bottom;
    /// <summary>
    /// The height of a rectangle.
    /// </summary>
    private double height;
    /// <summary>
    /// The left of a rectangle.
    /// </summary>
    private double left;
    /// <summary>
    /// The width of a rectangle.
    /// </summary>
    private double width;
    /// <summary>
    /// The radius of the corner of a rectangle.
    /// </summary>
    private double cornerRadius;
    /// <summary>
    /// Initializes a new instance of the <see cref="Rectangle" /> class.
    /// </summary>
    /// <param name="left">An x-coordinate of left lower corner. By default 0.</param>
    /// <param name="bottom">An y-coordinate of left lower corner. By default 0.</param>
    /// <param name="width">The width of a rectangle. By default 0.</param>
    /// <param name="height">The height of a rectangle. By default 0.</param>
    public Rectangle(float left, float bottom, float width, float height)
    {
        this.left = left;
        this.bottom = bottom;
        this.width = width;
        this.height = height;
    }
    /// <summary>
    /// Gets or sets a radius of the corner. If the value is 0 corners become sharp.
    /// </summary>
    /// <value>Double value. By default is 0.</value>
    public double RoundedCornerRadius
    {
        get
        {
            return cornerRadius;
        }
        set
        {
            cornerRadius = value;
        }
    }
    /// <summary>
    /// Gets or sets an x-coordinate of left lower corner.
    /// </summary>
    /// <value>Double value. By default is 0.</value>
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
    /// Gets or sets an y-coordinate of left lower corner.
    /// </summary>
    /// <value>Double value. By default is 0.</value>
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
    /// Gets or sets the width of a rectangle.
    /// </summary>
    /// <value>Double value. By default is 0.</value>
    public double Width
    {
        get
        {
            return width;
        }
        set
        {
            width = value;
        }
    }
    /// <summary>
    /// Gets or sets the height of a rectangle.
    /// </summary>
    /// <value>Double value. By default is 0.</value>
    public double Height
    {
        get
        {
            return height;
        }
        set
        {
            height = value;
        }
    }
    /// <summary>
    /// Checks if drawn content may be fully placed within container.
    /// </summary>
    /// <param name="containerWidth">Container width.</param>
    /// <param name="containerHeight">Container height.</param>
    public override bool CheckBounds(double containerWidth, double containerHeight)
    {
        // All four corners must lie inside the container, and any corner outside gives false.
        // Example: left 10, bottom 10, width 50 and height 20 test (10,10), (10,30), (60,30) and
        // (60,10).
        if (GeometryHelper.IsPointInside(this.Left, Bottom, containerWidth, containerHeight, true) && GeometryHelper.IsPointInside(this.Left, Bottom + height, containerWidth, containerHeight, true) && GeometryHelper.IsPointInside(this.Left + width, Bottom + height, containerWidth, containerHeight, true))
        {
            return GeometryHelper.IsPointInside(this.Left + width, Bottom, containerWidth, containerHeight, true);
        }
        return false;
    }
    internal override void AppendOperators(List<Operator> operators)
    {
        // A radius within epsilon of zero gives one plain rectangle path. Any other radius, even a
        // tiny one, takes the curved path.
        if (CommonHelpers.IsWithinEpsilon(cornerRadius, 0.0))
        {
            operators.Add(new Re(left, bottom, width, height));
        }
        else
        {
            // The point passed as lowerLeftCorner is the top-left (left, bottom+height), and
            // upperRightCorner is the bottom-right (left+width, bottom). So inside
            // DrawRoundedRectangle, "lowerLeftCorner.Y - radius" steps down from the top edge.
            DrawRoundedRectangle(this.GraphInfo, new Point(left, bottom + height), new Point(left + width, bottom), operators, cornerRadius);
        }
    }
    internal override DraneZo.Rectangle GetBoundingBox()
    {
        // Corners are (Left, Bottom) and (Left+Width, Bottom+Height). Example: 10, 10, 50, 20
        // gives (10,10)-(60,30). Text layout in Shape centres the caption in this box.
        return new DraneZo.Rectangle(this.Left, Bottom, this.Left + Width, Bottom + Height, true);
    }
    internal override void WriteXml(XmlTextWriter writer)
    {
        string s = "";
        writer.WriteStartElement(MessageLookup.GetString(1581159512));
        if (Bottom != 0.0)
        {
            double bottom = Bottom;
            s = bottom.ToString(CultureInfo.InvariantCulture);
            writer.WriteAttributeString(MessageLookup.GetString(1581168514), s);
        }
        if (Height != 0.0)
        {
            double height = Height;
            s = height.ToString(CultureInfo.InvariantCulture);
            writer.WriteAttributeString(MessageLookup.GetString(1580722793), s);
        }
        if (this.Left != 0.0)
        {
            double left = this.Left;
            s = left.ToString(CultureInfo.InvariantCulture);
            writer.WriteAttributeString(MessageLookup.GetString(1581166661), s);
        }
        if (Width != 0.0)
        {
            double width = Width;
            s = width.ToString(CultureInfo.InvariantCulture);
            writer.WriteAttributeString(MessageLookup.GetString(1580725513), s);
        }
        if (RoundedCornerRadius != 0.0)
        {
            double roundedCornerRadius = RoundedCornerRadius;
            s = roundedCornerRadius.ToString(CultureInfo.InvariantCulture);
            writer.WriteAttributeString(MessageLookup.GetString(1581159528), s);
        }
        // The base writes the graphic-style child element here, before WriteEndElement, so that
        // child is nested inside this element.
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
        return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : Convert.ToDouble(value);
    }
    internal override void ReadXml(XmlReader reader)
    {
        int attributeCount = reader.AttributeCount;
        for (int i = 0; i < attributeCount; i++)
        {
            reader.MoveToAttribute(i);
            string name = reader.Name;
            if (name == MessageLookup.GetString(1581168514))
            {
                Bottom = ParseNumber(reader.Value);
            }
            else if (name == MessageLookup.GetString(1580722793))
            {
                Height = ParseNumber(reader.Value);
            }
            else if (name == MessageLookup.GetString(1581166661))
            {
                this.Left = ParseNumber(reader.Value);
            }
            else if (name == MessageLookup.GetString(1580725513))
            {
                Width = ParseNumber(reader.Value);
            }
            else if (name == MessageLookup.GetString(1581159528))
            {
                RoundedCornerRadius = ParseNumber(reader.Value);
            }
        }
    }
    protected internal override void ClipShading(Point start, Point end)
    {
        // Caps the gradient span at the rectangle's size. Example: start X 0, end X 80 and width
        // 50 give end X 50. Only an overshoot past start+width or start+height is changed; an end
        // below the start is left as it is.
        if (end.X - start.X > width)
        {
            end.X = start.X + width;
        }
        if (end.Y - start.Y > height)
        {
            end.Y = start.Y + height;
        }
    }
    /// <summary>
    /// Actual drawing method for cases of radiused corner.
    /// </summary>
    private static void DrawRoundedRectangle(GraphInfo graphInfo, Point lowerLeftCorner, Point upperRightCorner, List<Operator> operators, double radius)
    {
        // With no graphic info or a zero line width, only the line width operator is skipped;
        // the path is always added, as with the plain re path.
        if (graphInfo != null && graphInfo.LineWidth != 0f)
        {
            operators.Add(new SetLineWidth(graphInfo.LineWidth));
        }
        // The path runs clockwise from the top edge, and each corner is one CurveTo2 whose first
        // point is the corner itself. Example: left 0, bottom 0, width 100, height 50, radius 10
        // goes (10,50) to (90,50), curves to (100,40), then to (100,10), (90,0), (10,0), (0,10),
        // (0,40) and (10,50).
        operators.Add(new MoveTo(lowerLeftCorner.X + radius, lowerLeftCorner.Y));
        operators.Add(new LineTo(upperRightCorner.X - radius, lowerLeftCorner.Y));
        operators.Add(new CurveTo2(upperRightCorner.X, lowerLeftCorner.Y, upperRightCorner.X, lowerLeftCorner.Y - radius));
        operators.Add(new LineTo(upperRightCorner.X, upperRightCorner.Y + radius));
        operators.Add(new CurveTo2(upperRightCorner.X, upperRightCorner.Y, upperRightCorner.X - radius, upperRightCorner.Y));
        operators.Add(new LineTo(lowerLeftCorner.X + radius, upperRightCorner.Y));
        operators.Add(new CurveTo2(lowerLeftCorner.X, upperRightCorner.Y, lowerLeftCorner.X, upperRightCorner.Y + radius));
        operators.Add(new LineTo(lowerLeftCorner.X, lowerLeftCorner.Y - radius));
        operators.Add(new CurveTo2(lowerLeftCorner.X, lowerLeftCorner.Y, lowerLeftCorner.X + radius, lowerLeftCorner.Y));
    }
}
