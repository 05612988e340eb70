using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Drawing;

/// <summary>
/// This class defines graphs that can be placed at any point on pdf-file.
/// </summary>
public sealed class Graph : BaseParagraph
{
    private double _height;
    /// <summary>
    /// Shapes added to this list are checked against the size given to UpdateBoundsCheckMode. The
    /// Width and Height setters do not refresh that size.
    /// </summary>
    private BoundsCheckableList<Shape> _shapes = new();
    private TextFragment _title;
    private BorderInfo _border;
    private bool _changePosition = true;
    private double _left;
    private double _top;
    private bool _ignoreResetPositionLeft;
    private bool _ignoreResetPositionTop;
    private double _width;
    private GraphInfo _graphInfo = new();

    /// <summary>
    /// This does not register a bounds-check size. Clone relies on it and then fills the shape
    /// list.
    /// </summary>
    internal Graph()
    {
    }

    /// <summary>
    /// Constructor of the class Graph.
    /// </summary>
    /// <param name="width">width of the graph.</param>
    /// <param name="height">height of the graph.</param>
    public Graph(double width, double height)
    {
        _width = width;
        _height = height;
        // Registers the graph size so that later Shapes.Add calls check each shape against width ×
        // height.
        _shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
    }

    /// <summary>
    /// Constructor of the class Graph.
    /// </summary>
    /// <param name="width">width of the graph.</param>
    /// <param name="height">height of the graph.</param>
    [System.Obsolete("Constructor is deprecated. Please use constructor with double instead")]
    public Graph(float width, float height)
    {
        _width = width;
        _height = height;
        _shapes.UpdateBoundsCheckMode(BoundsCheckMode.Default, width, height);
    }

    /// <summary>
    /// Gets and sets graph info.
    /// </summary>
    public GraphInfo GraphInfo
    {
        get { return _graphInfo; }
        set { _graphInfo = value; }
    }

    /// <summary>
    /// Property that sets the graph border.
    /// </summary>
    /// <value>A class that contains of the graph border attributes.</value>
    public BorderInfo Border
    {
        get { return _border; }
        set { _border = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the graph has to change its position after adding TextFragment to Paragraphs collection.
    /// </summary>
    public bool IsChangePosition
    {
        get { return _changePosition; }
        set { _changePosition = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating left position of the graph.
    /// </summary>
    public double Left
    {
        get { return _left; }
        set
        {
            _left = value;
            // Marks the position as explicit, so TryAppendOperators uses Left instead of the flow
            // position.
            _ignoreResetPositionLeft = true;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating top position of the graph.
    /// </summary>
    public double Top
    {
        get { return _top; }
        set
        {
            _top = value;
            // Marks the position as explicit, so TryAppendOperators uses Top instead of the flow
            // position.
            _ignoreResetPositionTop = true;
        }
    }


    /// <summary>
    /// Shapes collection.
    /// </summary>
    public BoundsCheckableList<Shape> Shapes
    {
        get { return _shapes; }
        set { _shapes = value; }
    }


    /// <summary>
    /// Title TextFragment.
    /// </summary>
    public TextFragment Title
    {
        get { return _title; }
        set { _title = value; }
    }

    /// <summary>
    /// Gets or sets a value indicating width of Graph.
    /// </summary>
    public double Width
    {
        get { return _width; }
        set { _width = value; }
    }

    /// <summary>
    /// Gets or sets a value of the graph height.
    /// </summary>
    public double Height
    {
        get { return _height; }
        set { _height = value; }
    }

    internal bool GetHasLeft()
    {
        return _ignoreResetPositionLeft;
    }

    internal void SetHasLeft(bool val)
    {
        _ignoreResetPositionLeft = val;
    }

    internal bool GetHasTop()
    {
        return _ignoreResetPositionTop;
    }

    internal void SetHasTop(bool val)
    {
        _ignoreResetPositionTop = val;
    }

    /// <summary>
    /// Method for cloning graph.
    /// </summary>
    /// <returns>The clone graph.</returns>
    public override object Clone()
    {
        Graph dest = new Graph();
        if (Title != null)
            dest.Title = Title.Clone() as TextFragment;
        if (Border != null)
            dest.Border = Border.Clone() as BorderInfo;
        if (GraphInfo != null)
            dest.GraphInfo = GraphInfo.Clone() as GraphInfo;
        dest.Width = Width;
        // The Left and Top setters force the explicit-position flags to true. SetHasLeft and
        // SetHasTop must therefore come after them to restore the source's real flags.
        dest.Left = Left;
        dest.Top = Top;
        dest.SetHasLeft(GetHasLeft());
        dest.SetHasTop(GetHasTop());
        dest.IsInLineParagraph = IsInLineParagraph;
        dest.IsChangePosition = IsChangePosition;
        dest.Height = Height;
        // The shapes are copied into the clone's own list, so adding or removing one affects one graph only.
        foreach (var shape in Shapes)
            dest.Shapes.Add(shape);
        return dest;
    }

    /// <summary>
    /// Returns false without emitting anything when the graph would cross the bottom margin but
    /// would fit on an empty page. A graph taller than the usable height is drawn anyway. Example:
    /// yInd 100, Height 50, bottom margin 72 gives 50 &lt; 72, so it returns false.
    /// </summary>
    internal bool TryAppendOperators(ref double xInd, ref double yInd, bool multilined, List<Operator> ops, Page page)
    {
        // Move text to a new page if it goes beyond current page limit, unless an explicit Top
        // places the graph above the bottom margin.
        bool fitsAtTop = GetHasTop() && page.Rect.Height - Top - page.PageInfo.Margin.Top - Height >= page.PageInfo.Margin.Bottom;
        if (!fitsAtTop && (yInd - Height) < page.PageInfo.Margin.Bottom &&
            (Height < (page.Rect.Height - page.PageInfo.Margin.Bottom - page.PageInfo.Margin.Top)))
        {
            return false;
        }
        // Every path that reaches this point must end at the matching GRestore below.
        ops.Add(new GSave());
        if (GetHasLeft())
        {
            // An explicit Left is measured from the left page margin.
            xInd = Left + page.PageInfo.Margin.Left;
        }

        if (GetHasTop())
        {
            // An explicit Top is measured downward from the top margin and turned into a bottom-up
            // y. Example: page height 842, Top 100, top margin 72 gives yInd 670.
            yInd = page.Rect.Height - Top - page.PageInfo.Margin.Top;
        }

        // yInd is the top edge, so the origin moves to the bottom-left corner. Rotation, skew and
        // scaling are concatenated after it, so they pivot on that corner.
        ops.Add(new ConcatenateMatrix(new Matrix(1, 0, 0, 1, xInd, yInd - Height)));

        if (this.GraphInfo.RotationAngle != 0)
        {
            // The angles are stored in degrees and converted to radians here.
            ops.Add(new ConcatenateMatrix(Matrix.Rotation(this.GraphInfo.RotationAngle * Math.PI / 180)));
        }

        if (this.GraphInfo.SkewAngleX != 0 || this.GraphInfo.SkewAngleY != 0)
        {
            ops.Add(
                new ConcatenateMatrix(Matrix.Skew(this.GraphInfo.SkewAngleX*Math.PI/180,
                    this.GraphInfo.SkewAngleY*Math.PI/180)));
        }

        if (this.GraphInfo.ScalingRateX != 1 || this.GraphInfo.ScalingRateY != 1)
        {
            ops.Add(new ConcatenateMatrix(Matrix.Scaling(this.GraphInfo.ScalingRateX, this.GraphInfo.ScalingRateY)));
        }

        foreach (var shape in Shapes)
        {
            // Save and restore around each shape keep one shape's graphics state from leaking into
            // the next.
            ops.Add(new GSave());
            shape.AddOps(ops, page, xInd, yInd - Height);
            ops.Add(new GRestore());
        }

        if (Title != null)
            yInd -= 1;

        if (_border != null)
        {
            // The border is drawn in the graph's local coordinates, so it is rotated, skewed and
            // scaled with the shapes.
            Table.PrepareBoder(_border, new Point(0, 0), new Point(_width, _height), ops, BorderCornerStyle.None);
        }

        this.AddRectangle(page, new DraneZo.Rectangle(xInd, yInd, xInd + _width, yInd - _height, true));

        // If needed to add next lines then move current position
        if (this.IsChangePosition)
        {
            // The flow position advances only when IsChangePosition is set.
            this.AddRectangle(ref xInd, ref yInd, xInd + _width, yInd - Height, multilined);
        }
        ops.Add(new GRestore());

        return true;
    }

    // serialization BaseParagraphs
    internal override void WriteXml(XmlTextWriter writer)
    {
        writer.WriteStartElement("Graph");

        if (this.Left != 0 || GetHasLeft())
            writer.WriteAttributeString("Left", this.Left.ToString(CultureInfo.InvariantCulture));
        if (this.Top != 0 || GetHasTop())
            writer.WriteAttributeString("Top", this.Top.ToString(CultureInfo.InvariantCulture));
        if (this.Width != 0)
            writer.WriteAttributeString("Width", this.Width.ToString(CultureInfo.InvariantCulture));
        if (this.Height != 0)
            writer.WriteAttributeString("Height", this.Height.ToString(CultureInfo.InvariantCulture));

        // Border
        if (this.Border != null)
        {
            writer.WriteStartElement("BorderInfo");
            this.Border.Serialize(writer);
            writer.WriteEndElement();
        }

        // GraphInfo
        if (!this.GraphInfo.IsDefault())
        {
            writer.WriteStartElement("GraphInfo");
            this.GraphInfo.Serialize(writer);
            writer.WriteEndElement();
        }

        // Title TextFragment
        if (this.Title != null)
        {
            writer.WriteStartElement("Title");
            this.Title.WriteXml(writer);
            writer.WriteEndElement();
        }

        // shapes
        foreach (var shape in this.Shapes)
        {
            shape.WriteXml(writer);
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Numbers are written with the invariant culture; a value that does not parse that way was
    /// stored by an older version in the current culture.
    /// </summary>
    private static double ParseNumber(string value)
    {
        return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : System.Convert.ToDouble(value);
    }

    internal override void ReadXml(XmlReader reader)
    {
        // parse Graph properties
        for (int i = reader.AttributeCount, counter = 0; counter < i; counter++)
        {
            reader.MoveToAttribute(counter);
            switch (reader.Name)
            {
                case "Left":
                    // Going through the property marks the position as explicit.
                    this.Left = ParseNumber(reader.Value);
                    break;
                case "Top":
                    Top = ParseNumber(reader.Value);
                    break;
                case "Width":
                    this.Width = ParseNumber(reader.Value);
                    break;
                case "Height":
                    this.Height = ParseNumber(reader.Value);
                    break;
                default:
                    // Attributes not handled here are passed to the base class.
                    base.ReadXml(reader);
                    break;
            }
        }

        reader.MoveToElement();
        if (reader.IsEmptyElement)
            return;

        // The child readers leave the reader on the following node. wasMoved skips the next Read
        // so that node is not lost. The shape branch does not set it, so a Read follows a shape.
        bool wasMoved = false;
        while ((wasMoved == true) || reader.Read())
        {
            wasMoved = false;
            switch (reader.NodeType)
            {
                case XmlNodeType.Element:
                    switch (reader.Name)
                    {
                        case "Title":
                            this.Title = new TextFragment();
                            this.Title.ReadXml(reader);
                            wasMoved = true;
                            break;
                        case "BorderInfo":
                            this.Border = new BorderInfo();
                            this.Border.Deserialize(reader);
                            wasMoved = true;
                            break;
                        case "GraphInfo":
                            this._graphInfo = new GraphInfo();
                            _graphInfo.Deserialize(reader);
                            wasMoved = true;
                            break;
                        default:
                            {
                                // Any element name other than Title, BorderInfo or GraphInfo is
                                // treated as a shape type.
                                Shape newShape = ShapeFactory.Create(reader.Name);
                                newShape.ReadXml(reader);
                                Shapes.Add(newShape);
                            }
                            break;
                    }

                    break;
                case XmlNodeType.EndElement:
                    // The first end tag reached at this level closes the graph.
                    return;
            }
        }
    }
}
