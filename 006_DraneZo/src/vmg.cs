/*
 * Builds drawing operators for a scalloped outline around a polygon, replays ordered graphics
 * painters onto a surface or an offscreen bitmap, merges XFA form markup and data from one
 * document into another, and helps manage items through AddReference and Dispose. StrokeBuilder
 * clamps points into a bounding box and puts them in counter-clockwise order. It then spaces
 * overlapping circles of equal radius along the edges and joins neighbouring intersections with
 * arcs, which AddArc turns into cubic curves for a fill pass and a stroke pass. XfaFormSync copies
 * template containers first, creating on first use a wrapper container and recording existing data
 * names in shared counters; it then copies data values with those counters so merged entries get
 * fresh indices. BindFormEvents afterwards groups the document's fields under one new parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using DraneZo;
using DraneZo.Operators;
using Color = DraneZo.Color;
using Matrix = System.Drawing.Drawing2D.Matrix;
using Point = DraneZo.Point;
using Rectangle = DraneZo.Rectangle;

/// <summary>
/// Holds path patterns only through its nested Keys2 class.
/// </summary>
internal sealed class KeyHolder
{
    /// <summary>
    /// Its four patterns are built once, when Keys2 is first used, each from a string returned by
    /// StringDecoder2.GetString.
    /// </summary>
    internal static class Keys2
    {
        public static readonly PathPattern FirstKey = new PathPattern(StringDecoder2.GetString(1579471420));
        public static readonly PathPattern SecondKey = new PathPattern(StringDecoder2.GetString(1579418057));
        public static readonly PathPattern ThirdKey = new PathPattern(StringDecoder2.GetString(1579418092));
        public static readonly PathPattern FourthKey = new PathPattern(StringDecoder2.GetString(1579418096));
    }
}

/// <summary>
/// Stateless: every entry point is static and works only on its arguments, though clamping writes
/// into the caller's Point objects.
/// </summary>
internal sealed class StrokeBuilder
{
    /// <summary>
    /// Shape and colour settings read by CreateStrokeOperators; radius plus line width also sets
    /// how far points are pulled in from the bounds.
    /// </summary>
    internal sealed class StrokeStyle
    {
        double radius;
        /// <summary>
        /// Fraction of a diameter used as the target distance between circle centres; below 1,
        /// neighbouring circles overlap.
        /// </summary>
        double flatness;
        /// <summary>
        /// Radians added to the end of each arc in the stroke pass only, so neighbouring stroked
        /// arcs run past their shared point.
        /// </summary>
        double extraSweep;
        /// <summary>
        /// While null, no fill pass is emitted.
        /// </summary>
        Color fillColor;
        Color strokeColor;
        double lineWidth;

        /// <summary>
        /// Defaults: line width 1, radius 9, flatness 0.8 (so node spacing 2 × 9 × 0.8 = 14.4) and
        /// extra sweep 0.4 radians; both colours stay unset until assigned.
        /// </summary>
        internal StrokeStyle()
        {
            this.SetLineWidth(1);
            this.SetRadius(9);
            this.SetFlatness(0.8);
            this.SetExtraSweep(0.4);
        }

        internal double GetRadius()
        {
            return (radius);
        }

        internal void SetRadius(double value)
        {
            radius = value;
        }

        internal double GetFlatness()
        {
            return (flatness);
        }

        internal void SetFlatness(double value)
        {
            flatness = value;
        }

        internal double GetExtraSweep()
        {
            return (extraSweep);
        }

        internal void SetExtraSweep(double value)
        {
            extraSweep = value;
        }

        internal Color GetFillColor()
        {
            return (fillColor);
        }

        internal void SetFillColor(Color value)
        {
            fillColor = value;
        }

        internal Color GetStrokeColor()
        {
            return (strokeColor);
        }

        internal void SetStrokeColor(Color value)
        {
            strokeColor = value;
        }

        internal double GetLineWidth()
        {
            return (lineWidth);
        }

        internal void SetLineWidth(double value)
        {
            lineWidth = value;
        }
    }

    /// <summary>
    /// One circle centre on the outline; startAngle is where its arc meets the previous node's
    /// circle and endAngle where it meets the next one, both in radians measured from this centre.
    /// </summary>
    sealed class OutlineNode
    {
        Point position;
        double startAngle;
        double endAngle;

        internal Point GetPosition()
        {
            return (position);
        }

        internal void SetPosition(Point value)
        {
            position = value;
        }

        internal double GetStartAngle()
        {
            return (startAngle);
        }

        internal void SetStartAngle(double value)
        {
            startAngle = value;
        }

        internal double GetEndAngle()
        {
            return (endAngle);
        }

        internal void SetEndAngle(double value)
        {
            endAngle = value;
        }
    }

    /// <summary>
    /// Returns an empty list when the bounds, shrunk by radius plus line width on every side, have
    /// no room left. Otherwise emits an optional filled path made of all arcs in order, then one
    /// subpath per node with its arc lengthened by the extra sweep, and one stroke in the stroke
    /// colour.
    /// </summary>
    internal static List<Operator> CreateStrokeOperators(Point[] points, Rectangle bounds, StrokeStyle style)
    {
        // Clamping first keeps every circle and its stroke inside the bounds: with LLX 0, URX 100,
        // radius 9 and width 1, x values end up in 10..90.
        if (!ClampPoints(points, bounds, style.GetRadius() + style.GetLineWidth()))
        {
            return new List<Operator>();
        }

        // Node angles assume counter-clockwise order, so arcs fall on the right of each edge,
        // which in y-up coordinates is outside the polygon.
        if (IsClockwise(points))
        {
            points = ReversePoints(points);
        }

        List<OutlineNode> nodes = CreateNodes(points, style);

        List<Operator> operators = new List<Operator>();

        if (style.GetFillColor() != null)
        {
            // AddArc emits only curves, so the fill path needs a MoveTo to the first node's start
            // point.
            operators.Add(new MoveTo(nodes[0].GetPosition().X + style.GetRadius() * Math.Cos(nodes[0].GetStartAngle()), nodes[0].GetPosition().Y + style.GetRadius() * Math.Sin(nodes[0].GetStartAngle())));

            // Consecutive arcs join because a node's start point is the intersection the previous
            // node's arc ends on, as long as the two centres are at most 2 × radius apart.
            for (int index = 0; index < nodes.Count; index++)
            {
                AddArc(operators, nodes[index].GetPosition().X, nodes[index].GetPosition().Y, style.GetRadius(), nodes[index].GetStartAngle(), nodes[index].GetEndAngle());
            }

            // Closing back to the first node's start point completes the region before it is
            // filled.
            operators.Add(new ClosePath());
            operators.Add(new SetRGBColor(style.GetFillColor().ToRgb()));
            operators.Add(new Fill());
        }

        double extraSweep;

        // Each stroked arc is its own subpath, so the extra sweep can overshoot the shared
        // intersection without changing the filled shape.
        foreach (OutlineNode node in nodes)
        {
            extraSweep = style.GetExtraSweep();

            operators.Add(new MoveTo(node.GetPosition().X + style.GetRadius() * Math.Cos(node.GetStartAngle()), node.GetPosition().Y + style.GetRadius() * Math.Sin(node.GetStartAngle())));
            AddArc(operators, node.GetPosition().X, node.GetPosition().Y, style.GetRadius(), node.GetStartAngle(), node.GetEndAngle() + extraSweep);
        }

        // One stroke call paints all subpaths added above in the stroke colour.
        operators.Add(new SetRGBColor(style.GetStrokeColor().ToRgb()));
        operators.Add(new Stroke());

        return operators;
    }

    /// <summary>
    /// Moves each point's X and Y into [bounds minimum + margin, bounds maximum − margin], writing
    /// into the caller's Point objects. Returns false before touching any point when either range
    /// is empty; for example, X bounds 0..15 with margin 10 give 10..5.
    /// </summary>
    static bool ClampPoints(Point[] points, Rectangle bounds, double margin)
    {
        double minX = bounds.LLX + margin;
        double maxX = bounds.URX - margin;

        if (minX > maxX)
        {
            return false;
        }

        double minY = bounds.LLY + margin;
        double maxY = bounds.URY - margin;

        if (minY > maxY)
        {
            return false;
        }

        foreach (Point point in points)
        {
            if (point.X < minX)
            {
                point.X = minX;
            }
            else if (point.X > maxX)
            {
                point.X = maxX;
            }

            if (point.Y < minY)
            {
                point.Y = minY;
            }
            else if (point.Y > maxY)
            {
                point.Y = maxY;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds a new array in reverse order holding the same Point objects; the input array is not
    /// changed.
    /// </summary>
    static Point[] ReversePoints(Point[] points)
    {
        int count = points.Length;
        Point[] reversed = new Point[count];

        for (int index = 0; index < count; index++)
        {
            reversed[index] = points[count - 1 - index];
        }

        return reversed;
    }

    /// <summary>
    /// Appends cubic Bézier curves approximating a counter-clockwise circular arc from startAngle
    /// to endAngle; the current point must already be the arc's start.
    /// </summary>
    static void AddArc(List<Operator> operators, double centerX, double centerY, double radius, double startAngle, double endAngle)
    {
        // An end below the start is raised by whole turns, so the arc always runs
        // counter-clockwise: for a node on a straight edge the angles are about 3.785 and −0.644,
        // and −0.644 becomes 5.640.
        while (endAngle < startAngle)
        {
            endAngle += 2 * Math.PI;
        }

        // Sweeps under 0.001 radians add nothing.
        if (endAngle - startAngle < 0.001)
        {
            return;
        }

        int segment;
        double segmentStart;
        double segmentEnd;
        double handle;
        // Each curve spans at most a quarter turn to keep the approximation close; the
        // 1.855-radian sweep above becomes 2 curves of 0.927 radians.
        int segmentCount = Math.Max(1, (int)Math.Ceiling((endAngle - startAngle) / (Math.PI / 2)));

        double segmentSweep = (endAngle - startAngle) / segmentCount;

        for (segment = 0; segment < segmentCount; segment++)
        {
            segmentStart = startAngle + segment * segmentSweep;
            segmentEnd = startAngle + (segment + 1) * segmentSweep;
            // Control-handle length for a circular arc of that sweep, 4/3 × tan(sweep/4): about
            // 0.315 for 0.927 radians and 0.552 for a quarter turn.
            handle = 4.0 * Math.Tan(segmentSweep / 4.0) / 3.0;

            double endX, endY;

            double startX = centerX + radius * Math.Cos(segmentStart);
            double startY = centerY + radius * Math.Sin(segmentStart);

            endX = centerX + radius * Math.Cos(segmentEnd);
            endY = centerY + radius * Math.Sin(segmentEnd);

            // Control points lie along the tangent (−sin, cos) at each end, scaled by handle ×
            // radius: forward from the start and backward from the end.
            operators.Add(new CurveTo(startX - handle * radius * Math.Sin(segmentStart), startY + handle * radius * Math.Cos(segmentStart), endX + handle * radius * Math.Sin(segmentEnd), endY - handle * radius * Math.Cos(segmentEnd), endX, endY));
        }
    }

    /// <summary>
    /// Places circle centres along every edge, including the closing edge from the last point back
    /// to the first. It then sets each node's start and end angles from its neighbours, treating
    /// the list as a ring.
    /// </summary>
    static List<OutlineNode> CreateNodes(Point[] points, StrokeStyle style)
    {
        double dx;
        List<OutlineNode> nodes = new List<OutlineNode>();
        int pointIndex, nodeIndex;
        double dy, length, offset;
        Point start;
        int stepCount;
        double step;
        OutlineNode current;
        double[] angles;

        // Target distance between centres; 14.4 with the defaults.
        double spacing = 2 * style.GetRadius() * style.GetFlatness();

        for (pointIndex = 0; pointIndex < points.Length; pointIndex++)
        {
            // Index 0 handles the closing edge, so the node list starts at the last point and then
            // follows the polygon.
            Point previousPoint = pointIndex == 0 ? points[points.Length - 1] : points[pointIndex - 1];

            start = previousPoint;

            Point end = points[pointIndex];

            double endX = end.X;

            dx = endX - start.X;
            dy = end.Y - start.Y;
            length = Math.Sqrt(dx * dx + dy * dy);
            dx /= length;
            dy /= length;

            // Rounds the edge length to a whole number of steps so nodes are evenly spaced on each
            // edge: a 30-unit edge gives round(30 / 14.4) = 2 steps of 15.
            stepCount = (int)(length / spacing + 0.5);
            // A short edge still gets one step, so its start point becomes a node.
            stepCount = Math.Max(1, stepCount);

            step = length / stepCount;

            offset = 0;

            // Nodes sit at offsets 0, step, 2 × step and so on, stopping before the edge end,
            // which starts the next edge; the 30-unit edge yields nodes at 0 and 15. A zero-length
            // edge yields none, so repeated points add no node.
            while (offset + 0.1 * step < length)
            {
                OutlineNode node = new OutlineNode();
                node.SetPosition(new Point(start.X + offset * dx, start.Y + offset * dy));
                nodes.Add(node);
                offset += step;
            }
        }

        // Each pair of neighbouring nodes, with the last wrapping to the first, shares one
        // intersection, stored as the previous node's end angle and the current node's start
        // angle.
        for (nodeIndex = 0; nodeIndex < nodes.Count; nodeIndex++)
        {
            OutlineNode previous = nodeIndex == 0 ? nodes[nodes.Count - 1] : nodes[nodeIndex - 1];

            current = nodes[nodeIndex];
            angles = ComputeAngles(previous.GetPosition(), current.GetPosition(), style.GetRadius());
            previous.SetEndAngle(angles[0]);
            current.SetStartAngle(angles[1]);
        }

        return nodes;
    }

    /// <summary>
    /// Finds where two circles of the given radius, centred at from and to, cross on the right of
    /// the direction from → to, and returns that point's angle seen from each centre. For centres
    /// 14.4 apart on the x axis with radius 9: ratio 0.8, offset acos(0.8) ≈ 0.644, giving −0.644
    /// and π + 0.644 ≈ 3.785, both naming the point (7.2, −5.4).
    /// </summary>
    static double[] ComputeAngles(Point from, Point to, double radius)
    {
        double dx = to.X - from.X;
        double dy = to.Y - from.Y;
        double ratio, direction, offset;

        double distance = Math.Sqrt(dx * dx + dy * dy);
        ratio = 0.5 * distance / radius;
        // When the circles don't meet (distance over 2 × radius), the ratio is held at 1, the
        // offset becomes 0, and each angle points straight at the other centre.
        ratio = Math.Max(-1, Math.Min(1, ratio));

        direction = Math.Atan2(dy, dx);
        offset = Math.Acos(ratio);

        return new double[] { direction - offset, Math.PI + direction + offset };
    }

    /// <summary>
    /// Sums (x₂ − x₁)(y₂ + y₁) over all edges including the closing one; a positive sum means
    /// clockwise in y-up coordinates. The square (0,0), (0,1), (1,1), (1,0) sums to 2 and counts as
    /// clockwise.
    /// </summary>
    static bool IsClockwise(Point[] points)
    {
        double sum = 0;

        for (int index = 0; index < points.Length; index++)
        {
            Point current = points[index];
            Point next = points[(index + 1) % points.Length];

            sum += (next.X - current.X) * (next.Y + current.Y);
        }

        return sum > 0;
    }
}

/// <summary>
/// Keeps an ordered list of painters and replays it onto the Graphics and path given to Bind, or
/// onto a fresh bitmap for CreateImage and CreatePen; list order is paint order.
/// </summary>
internal sealed class PatternRenderer : ITransaction
{
    private Graphics _content;
    private GraphicsPath _path;
    private List<IGraphicsPainter> _painters = new List<IGraphicsPainter>();

    public PatternRenderer()
    {
    }

    /// <summary>
    /// Must be called before Commit; the graphics and path are only stored and never disposed here.
    /// </summary>
    public void Bind(Graphics graphics, GraphicsPath path)
    {
        _content = graphics;
        _path = path;
    }

    public void Commit()
    {
        for (int index = 0; index < _painters.Count; index++)
        {
            _painters[index].PaintPath(_content, _path);
        }
    }

    public void Add(IGraphicsPainter painter)
    {
        this._painters.Add(painter);
    }

    /// <summary>
    /// Lets a painter be placed before ones already added, so it paints earlier.
    /// </summary>
    public void InsertAt(IGraphicsPainter painter, int index)
    {
        this._painters.Insert(index, painter);
    }

    /// <summary>
    /// The bitmap covers bounds plus margin, and the translation puts its top-left pixel back at
    /// (Left − margin, Top − margin).
    /// </summary>
    public ImageFill2 CreateImage(RectangleF bounds, float margin)
    {
        float offsetX, offsetY;
        ImageFill2 fill = new ImageFill2(this.RenderBitmap(bounds, margin, out offsetX, out offsetY));
        fill.SetImageFormat(System.Drawing.Imaging.ImageFormat.Png);
        fill.SetTransform(new TransformMatrix4(1, 0, 0, 1, offsetX, offsetY));

        return fill;
    }

    /// <summary>
    /// Uses the same bitmap in a TextureBrush translated to the bitmap's origin, so the texture
    /// lines up with the bounds; the brush and bitmap are disposed once the pen is built.
    /// </summary>
    public Pen CreatePen(RectangleF bounds, float margin)
    {
        Pen pen;
        float offsetX, offsetY;
        Bitmap bitmap = this.RenderBitmap(bounds, margin, out offsetX, out offsetY);
        var brush = new TextureBrush(bitmap) { Transform = new Matrix(1, 0, 0, 1, offsetX, offsetY) };
        pen = new Pen(brush);
        brush.Dispose();
        bitmap.Dispose();

        return pen;
    }

    /// <summary>
    /// Example: bounds at (10, 20) sized 50.4 × 30 with margin 2 give offsets (8, 18) and a 54 × 34
    /// bitmap; Convert.ToInt32 rounds to nearest with ties to even, and each side is at least 1
    /// pixel.
    /// </summary>
    private Bitmap RenderBitmap(RectangleF bounds, float margin, out float offsetX, out float offsetY)
    {
        offsetX = bounds.Left - margin;
        offsetY = bounds.Top - margin;

        int width = Convert.ToInt32(bounds.Width + margin * 2);
        int height = Convert.ToInt32(bounds.Height + margin * 2);

        int bitmapWidth = Math.Max(width, 1);
        int bitmapHeight = Math.Max(height, 1);

        Bitmap bitmap = new Bitmap(bitmapWidth, bitmapHeight);

        Graphics graphics = Graphics.FromImage(bitmap);
        // Translating by the negative offset maps the bounds area onto the bitmap, so painters
        // draw in their usual coordinates.
        Matrix transform = new Matrix(1f, 0f, 0f, 1f, -offsetX, -offsetY);
        graphics.Transform = transform;

        for (int index = 0; index < _painters.Count; index++)
        {
            // Painters get a null path here, unlike in Commit.
            _painters[index].PaintPath(graphics, null);
        }

        graphics.Dispose();

        return bitmap;
    }

    /// <summary>
    /// Disposes every painter and empties the list, so a later Commit or bitmap render paints
    /// nothing.
    /// </summary>
    public void Rollback()
    {
        if (_painters != null)
        {
            foreach (IGraphicsPainter painter in _painters)
            {
                painter.Dispose();
            }

            _painters.Clear();
        }
    }
}

/// <summary>
/// Merges XFA from other documents into _document. _datasets caches the wrapper container made on
/// first use, and _nameCounts carries per-name counts of existing data so merged data is indexed
/// after it.
/// </summary>
internal sealed class XfaFormSync
{
    private Document _document;
    private System.Xml.XmlNode _datasets;
    private Dictionary<string, int> _nameCounts = new Dictionary<string, int>();

    public XfaFormSync(Document document)
    {
        _document = document;
    }

    /// <summary>
    /// True once CopyTemplate has created the wrapper container; BindFormEvents acts only then.
    /// </summary>
    public bool HasGeneratedNode()
    {
        return _datasets != null;
    }

    /// <summary>
    /// If the source has no XFA, nothing happens. If the target has none, the source XDP is
    /// assigned whole and no renaming applies. Otherwise the template goes first, because creating
    /// the wrapper container fills _nameCounts, which the data copy then uses.
    /// </summary>
    public void MergeXfa(Document source, DefaultValueDictionary<string, string> renames)
    {
        if (!source.Form.HasXfa)
        {
            return;
        }

        if (!_document.Form.HasXfa)
        {
            _document.Form.AssignXfa(source.Form.XFA.XDP);
            return;
        }

        _document.Form.XFA.BeginUpdate();

        CopyTemplate(source.Form.XFA.Template, renames);
        CopyDatasets(source.Form.XFA.Datasets, renames);

        _document.Form.XFA.EndUpdate();
    }

    /// <summary>
    /// Creates the attribute when it is missing, so the value is set either way.
    /// </summary>
    void SetAttribute(System.Xml.XmlNode node, string name, string value)
    {
        System.Xml.XmlAttribute attribute = node.Attributes[name];
        if (attribute == null)
        {
            attribute = node.OwnerDocument.CreateAttribute(name);
            node.Attributes.Append(attribute);
        }

        attribute.InnerText = value;
    }

    /// <summary>
    /// Returns an empty string when the attribute is absent, so callers compare names without null
    /// checks.
    /// </summary>
    string GetAttribute(System.Xml.XmlNode node, string name)
    {
        string value = string.Empty;
        System.Xml.XmlAttribute attribute = node.Attributes[name];

        if (attribute != null)
        {
            value = attribute.InnerText;
        }

        return value;
    }

    /// <summary>
    /// On first use, adds a new container element, in the template's namespace and with two fixed
    /// attributes, beside the template's selected root node. It moves the root's selected child and
    /// then the root itself into it. In the data, the first child of the first dataset node is
    /// moved under a new element and counted into _nameCounts.
    /// </summary>
    System.Xml.XmlNode CreateRootContainer()
    {
        System.Xml.XmlNode firstData;

        System.Xml.XmlNode container;

        System.Xml.XmlNode root = _document.Form.XFA.Template.SelectSingleNode(StringDecoder2.GetString(1580922408), _document.Form.XFA.GetNamespaceManager());
        System.Xml.XmlNode parent = root.ParentNode;

        System.Xml.XmlElement element = _document.Form.XFA.XDP.CreateElement(StringDecoder2.GetString(1581164967), _document.Form.XFA.Template.NamespaceURI);
        container = element;

        this.SetAttribute(container, StringDecoder2.GetString(1580696750), StringDecoder2.GetString(1580665988));
        this.SetAttribute(container, StringDecoder2.GetString(1580919257), StringDecoder2.GetString(1580409321));

        parent.AppendChild(container);

        // Detached from root before root moves, so it ends up as root's sibling inside the
        // container rather than nested in it.
        System.Xml.XmlNode pageSet = root.SelectSingleNode(StringDecoder2.GetString(1580922420), _document.Form.XFA.GetNamespaceManager());

        root.RemoveChild(pageSet);
        container.AppendChild(pageSet);
        parent.RemoveChild(root);
        container.AppendChild(root);

        System.Xml.XmlNode data = _document.Form.XFA.Datasets.ChildNodes.Item(0);

        firstData = data.ChildNodes.Item(0);

        // Created with no namespace; it holds at most the one node moved below.
        System.Xml.XmlNode dataContainer = _document.Form.XFA.XDP.CreateElement(StringDecoder2.GetString(1580665988), string.Empty);

        if (firstData != null)
        {
            data.RemoveChild(firstData);
            dataContainer.AppendChild(firstData);
        }

        data.AppendChild(dataContainer);

        // Counts only that moved node, so at most one name is recorded and merged data of that
        // name starts at index 1.
        foreach (System.Xml.XmlNode child in dataContainer)
        {
            int count = 0;
            if (_nameCounts.ContainsKey(child.Name))
            {
                count = _nameCounts[child.Name];
            }

            _nameCounts[child.Name] = count + 1;
        }

        return container;
    }

    /// <summary>
    /// Builds the container once and returns the cached node after that.
    /// </summary>
    System.Xml.XmlNode GetRootContainer()
    {
        if (_datasets == null)
        {
            _datasets = CreateRootContainer();
        }

        return _datasets;
    }

    /// <summary>
    /// A node counts as a container when its name equals either of two decoded names.
    /// </summary>
    bool IsContainer(System.Xml.XmlNode node)
    {
        if (node.Name == StringDecoder2.GetString(1581164967))
        {
            return true;
        }

        if (node.Name == StringDecoder2.GetString(1581164947))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Appends a rebuilt copy of each child to target in order; children CloneNode cannot rebuild
    /// are dropped.
    /// </summary>
    void CopyChildren(System.Xml.XmlNode source, System.Xml.XmlNode target)
    {
        System.Xml.XmlNode current = null, copy = null;

        foreach (System.Xml.XmlNode child in source.ChildNodes)
        {
            current = child;
            System.Xml.XmlNode cloned = CloneNode(current, target.OwnerDocument, target.NamespaceURI);

            if (cloned == null)
            {
                continue;
            }

            copy = cloned;
            target.AppendChild(copy);
        }
    }

    /// <summary>
    /// Rebuilds a node inside the given document: comments and text keep their content. Elements
    /// are recreated under namespaceUri with every attribute, each keeping its own namespace, and
    /// with their children copied recursively. Other node types, such as CDATA or whitespace nodes,
    /// give null.
    /// </summary>
    System.Xml.XmlNode CloneNode(System.Xml.XmlNode source, System.Xml.XmlDocument document, string namespaceUri)
    {
        System.Xml.XmlNode copy = null;

        if (source.NodeType == System.Xml.XmlNodeType.Comment)
        {
            copy = document.CreateComment((source as System.Xml.XmlComment).Data);
        }
        else if (source.NodeType == System.Xml.XmlNodeType.Text)
        {
            copy = document.CreateTextNode((source as System.Xml.XmlText).Value);
        }
        else if (source.NodeType == System.Xml.XmlNodeType.Element)
        {
            copy = document.CreateElement(source.Name, namespaceUri);

            foreach (System.Xml.XmlAttribute attribute in source.Attributes)
            {
                System.Xml.XmlAttribute copiedAttribute = document.CreateAttribute(attribute.Name, attribute.NamespaceURI);
                copiedAttribute.InnerText = attribute.InnerText;
                copy.Attributes.Append(copiedAttribute);
            }

            this.CopyChildren(source, copy);
        }

        return copy;
    }

    /// <summary>
    /// Returns the first container child whose name attribute equals name, or null.
    /// </summary>
    System.Xml.XmlNode FindContainer(string name, System.Xml.XmlNode parent)
    {
        System.Xml.XmlNode current;

        System.Xml.XmlNode found = null;

        foreach (System.Xml.XmlNode child in parent.ChildNodes)
        {
            current = child;

            if (!this.IsContainer(current))
            {
                continue;
            }

            if (this.GetAttribute(current, StringDecoder2.GetString(1580696750)) != name)
            {
                continue;
            }

            found = current;
            break;
        }

        return found;
    }

    /// <summary>
    /// Walks the nodes matched by xpath in document order and renames any whose attribute value was
    /// already seen by appending a separator and a counter. Three nodes named A become A, A +
    /// separator + 1 and A + separator + 2; nodes without the attribute are skipped.
    /// </summary>
    void MakeNamesUnique(System.Xml.XmlNode root, string xpath, System.Xml.XmlNamespaceManager namespaces)
    {
        System.Xml.XmlNode current;

        DefaultValueDictionary<string, System.Xml.XmlNode> seen;

        System.Xml.XmlNodeList nodes = root.SelectNodes(xpath, namespaces);

        DefaultValueDictionary<string, System.Xml.XmlNode> names = new DefaultValueDictionary<string, System.Xml.XmlNode>();

        seen = names;

        foreach (System.Xml.XmlNode node in nodes)
        {
            current = node;

            System.Xml.XmlAttribute attribute = current.Attributes[StringDecoder2.GetString(1580718051)];

            if (attribute == null)
            {
                continue;
            }

            string originalName = attribute.InnerText;
            string uniqueName = originalName;

            int suffix = 0;

            // Raises the suffix until the candidate is not yet recorded, so a name that already
            // has a suffix form is not reused.
            while (seen[uniqueName] != null)
            {
                suffix++;
                uniqueName = originalName + StringDecoder2.GetString(1580711826) + suffix.ToString();
            }

            if (uniqueName != originalName)
            {
                attribute.InnerText = uniqueName;
            }

            originalName = uniqueName;
            seen[originalName] = current;
        }

    }

    /// <summary>
    /// Writes every text value under node into the target's XFA data by path. Counters give each
    /// element its index among same-named siblings in the target, and renames maps a source name
    /// plus its source index to a new name. Ordinary nested elements pass null for both, so
    /// renaming applies only at the top level and each element's children count from 0.
    /// </summary>
    void CopyDataValues(System.Xml.XmlNode node, string path, Dictionary<string, int> counters, DefaultValueDictionary<string, string> renames)
    {
        System.Xml.XmlNode current;

        Dictionary<string, int> localCounters = new Dictionary<string, int>();

        if (counters == null)
        {
            counters = new Dictionary<string, int>();
        }

        foreach (System.Xml.XmlNode child in node)
        {
            current = child;

            string name;
            int index;
            if (current.NodeType == System.Xml.XmlNodeType.Text)
            {
                // A text child sets the value at the current path.
                _document.Form.XFA[path] = current.InnerText;
            }
            else if (current.NodeType == System.Xml.XmlNodeType.Element)
            {
                name = current.Name;
                // Elements with this name are looked through: their children are handled at the
                // current level with the same counters and renames.
                if (name == StringDecoder2.GetString(1581113994))
                {
                    CopyDataValues(current, path, counters, renames);
                    continue;
                }

                // Source-side index, the position among same-named siblings in this source node,
                // used only for the rename key.
                index = 0;

                if (localCounters.ContainsKey(name))
                {
                    index = localCounters[name];
                }

                localCounters[name] = index + 1;

                // The key is built the same way as in CopyTemplate, so one renames map covers both
                // the template and the data.
                if (renames != null && renames[name + StringDecoder2.GetString(1580709942) + index.ToString() + StringDecoder2.GetString(1580709332)] != null)
                {
                    name = renames[name + StringDecoder2.GetString(1580709942) + index.ToString() + StringDecoder2.GetString(1580709332)];
                }

                // Target-side index continues from counters: with _nameCounts holding X:1, two
                // source X elements land at indices 1 and 2.
                index = 0;

                if (counters.ContainsKey(name))
                {
                    index = counters[name];
                }

                counters[name] = index + 1;

                string prefix = path;

                // An empty path means no prefix; otherwise a separator joins the path to the child
                // name.
                if (PdfUtility.IsEmptyString(prefix))
                {
                    prefix = string.Empty;
                }
                else
                {
                    prefix = path + StringDecoder2.GetString(1580704052);
                }

                CopyDataValues(current, prefix + name + StringDecoder2.GetString(1580709942) + index.ToString() + StringDecoder2.GetString(1580709332), null, null);
            }
        }
    }

    /// <summary>
    /// The top-level call uses _nameCounts, so counts from CreateRootContainer and from earlier
    /// merges carry over.
    /// </summary>
    void CopyDatasets(System.Xml.XmlNode datasets, DefaultValueDictionary<string, string> renames)
    {
        CopyDataValues(datasets, StringDecoder2.GetString(1580922566), _nameCounts, renames);
    }

    /// <summary>
    /// Clones each top-level container of the source template into the wrapper container, renaming
    /// it by name and occurrence index.
    /// </summary>
    void CopyTemplate(System.Xml.XmlNode template, DefaultValueDictionary<string, string> renames)
    {
        string name = default;

        System.Xml.XmlNode current = default;

        System.Xml.XmlNode copy;
        Dictionary<string, int> counters = new Dictionary<string, int>();
        string newName = default;

        foreach (System.Xml.XmlNode child in template.ChildNodes)
        {
            current = child;

            if (!IsContainer(current))
            {
                continue;
            }

            string originalName = GetAttribute(current, StringDecoder2.GetString(1580696750));

            name = originalName;
            string previousName = name;
            newName = previousName;

            // Occurrence index of this name among the source template's containers, 0 for the
            // first.
            int index = 0;
            if (counters.ContainsKey(name))
            {
                index = counters[name];
            }
            counters[name] = index + 1;

            string key = name + StringDecoder2.GetString(1580709942) + index.ToString() + StringDecoder2.GetString(1580709332);

            if (renames != null && renames[key] != null)
            {
                newName = renames[key];
            }

            name = newName;

            // Cloned into the target XDP under the target template's namespace, then given the
            // possibly new name.
            copy = CloneNode(current, _document.Form.XFA.XDP, _document.Form.XFA.Template.NamespaceURI);
            SetAttribute(copy, StringDecoder2.GetString(1580696750), name);

            // When the copy lacks the node selected here, a new element with two fixed attributes
            // is appended to it.
            if (copy.SelectSingleNode(StringDecoder2.GetString(1580922580), _document.Form.XFA.GetNamespaceManager()) == null)
            {
                System.Xml.XmlNode breakNode = _document.Form.XFA.XDP.CreateElement(StringDecoder2.GetString(1580918710), _document.Form.XFA.Template.NamespaceURI);
                SetAttribute(breakNode, StringDecoder2.GetString(1580674625), StringDecoder2.GetString(1580917295));
                SetAttribute(breakNode, StringDecoder2.GetString(1580918510), StringDecoder2.GetString(1580726572));
                copy.AppendChild(breakNode);
            }

            // The first call also builds the wrapper container and fills _nameCounts.
            GetRootContainer().AppendChild(copy);

            // Runs over the whole target template after each appended copy, so names already
            // present keep theirs and later duplicates get suffixes.
            MakeNamesUnique(_document.Form.XFA.Template, StringDecoder2.GetString(1580922617), _document.Form.XFA.GetNamespaceManager());
            MakeNamesUnique(_document.Form.XFA.Template, StringDecoder2.GetString(1581030572), _document.Form.XFA.GetNamespaceManager());
        }
    }

    /// <summary>
    /// Acts only when the target has XFA and a wrapper container exists. It replaces the form's
    /// field list with a new array holding one new parent object, whose entries hold a name and the
    /// old list. Every old field then gets an entry pointing at that parent.
    /// </summary>
    public void BindFormEvents()
    {
        if (_document.Form.XFA != null && this.HasGeneratedNode())
        {
            DocumentContext context = _document.rawDocument.GetContext();

            INamedValueMap form = _document.rawDocument.GetContext().GetDictionary()[StringDecoder2.GetString(1580230631)].GetDictionary();
            IMutableNodeList fields = form[StringDecoder2.GetString(1581156606)].GetSdl();

            // An empty field list is left unchanged.
            if (fields.GetCount() > 0)
            {
                form.RemoveChild(StringDecoder2.GetString(1581156606));

                DictionaryNode parentEntries;
                JsonArrayNode newFields = new JsonArrayNode(context);
                form.AddChild(StringDecoder2.GetString(1581156606), newFields);

                parentEntries = new DictionaryNode(context);

                IChannelState parentField;
                ITextCursor parentName = new EncodedText2(context, StringDecoder2.GetString(1580922566), ImageFormat2.Text);
                parentEntries.AddChild(StringDecoder2.GetString(1580565898), parentName);
                parentEntries.AddChild(StringDecoder2.GetString(1580231742), fields);

                // Registered under the registry's next object number with generation 0.
                parentField = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetRegistry().NextObjectNumber(), 0, parentEntries);

                newFields.Add(parentField);

                foreach (IStreamObject field in fields)
                {
                    field.GetDictionary().AddChild(StringDecoder2.GetString(1580231945), parentField);
                }
            }
        }
    }
}

/// <summary>
/// Helpers for items exposing AddReference and identifier getters; disposal happens only when
/// GetSecondId returns 0 and the item implements IDisposable.
/// </summary>
internal static class DisposableHelper<T> where T : class, IIdentifiers
{
    public static T Retain(T item)
    {
        item.AddReference();
        return item;
    }

    /// <summary>
    /// Releases current under that rule, adds a reference to a non-null replacement and returns the
    /// replacement; a null replacement returns null.
    /// </summary>
    public static T Replace(T current, T replacement)
    {
        if (current != null && current.GetSecondId() == 0)
        {
            (current as IDisposable)?.Dispose();
        }

        if (!(replacement is null))
        {
            replacement.AddReference();
        }

        return replacement;
    }

    /// <summary>
    /// True only when GetThirdId returns exactly 1.
    /// </summary>
    public static bool HasSingleRef(T item)
    {
        return item.GetThirdId() == 1;
    }

    public static int SafeHashCode(T item)
    {
        return item == null ? 0 : item.GetHashCode();
    }

    /// <summary>
    /// With release false or a null item, returns the item unchanged; otherwise disposes it under
    /// the same rule as Replace and returns null.
    /// </summary>
    public static T ReleaseIfOwned(T item, bool release)
    {
        if (release && item != null)
        {
            if (item.GetSecondId() == 0)
            {
                (item as IDisposable)?.Dispose();
            }

            return null;
        }

        return item;
    }
}
