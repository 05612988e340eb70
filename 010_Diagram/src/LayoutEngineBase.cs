/*
 * Lays out the shapes joined by connectors on one page, then reroutes those connectors.
 * ApplyToPage drives a fixed sequence: gather each connector with its two end shapes from
 * page.Connects, build a ShapeGraph, let a subclass arrange it, centre the result on the page,
 * optionally grow the page, route every connector and write a route style. currentPage,
 * connectorSet and graph are set early in that sequence and read by each later step, so the
 * helpers depend on that order. Subclasses supply the arrangement and the route style, and can use
 * ArrangeInRows to pack groups into rows.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;
using Aspose.Diagram.AutoLayout;
using Aspose.Diagram.Manipulation;

internal abstract class LayoutEngineBase : IPageProcessor
{
    protected Page currentPage;

    protected LayoutOptions layoutOptions;

    /// <summary>
    /// Holds the sets built by CollectConnectors. Each set holds the from shape, the connector and
    /// the to shape, in that order.
    /// </summary>
    protected ShapeList connectorSet = null;

    protected ShapeGraph graph = null;

    public LayoutEngineBase(LayoutOptions options): base()
    {
        this.layoutOptions = options;
    }

    public float GetShapeSpacing() { return this.layoutOptions.SpaceShapes; }

    public LayoutDirection GetDirection() { return this.layoutOptions.Direction; }

    /// <summary>
    /// Reads currentPage, which is null until ApplyToPage sets it, so this and GetPageHeight only
    /// work during or after a layout pass.
    /// </summary>
    public double GetPageWidth() { return this.currentPage.PageSheet.PageProps.PageWidth.Value; }

    public double GetPageHeight() { return this.currentPage.PageSheet.PageProps.PageHeight.Value; }

    [ConditionalWrite(true)]
    public virtual void ApplyToPage(Page page)
    {
        // None of these early returns changes the page. They cover three cases: no connects, no
        // connector with both ends resolved, or a graph with no nodes.
        if (page == null || page.Connects == null || page.Connects.Count == 0)
            return;
        this.currentPage = page;
        this.CollectConnectors();
        if (this.connectorSet.Count == 0)
            return;
        this.graph = ShapeGraph.Build(this.connectorSet);
        if (this.graph.Nodes().Count == 0)
            return;
        this.ArrangeShapes();
        this.PositionGraph();
        if (this.layoutOptions.EnlargePage)
            PageLayoutHelper.FitPageToShapes(this.currentPage, true);
        this.RouteConnectors();
        this.ApplyRouteStyle();
    }

    protected void CollectConnectors()
    {
        this.connectorSet = new ShapeList();
        List<long> sheetOrder = new List<long>();
        Dictionary<long, bool> seenSheets = new Dictionary<long, bool>();
        Dictionary<long, Connect> firstEndConnects = new Dictionary<long, Connect>();
        Dictionary<long, Connect> secondEndConnects = new Dictionary<long, Connect>();
        int index = 0;
        while (index < this.currentPage.Connects.Count)
        {
            Connect connect = this.currentPage.Connects[index];
            index++;
            if (connect == null || connect.FromCell == null)
                continue;
            long fromSheet = connect.FromSheet;
            // The FromCell prefix decides which end of the connector this row belongs to. Rows
            // with a null FromCell or any other prefix are ignored.
            bool isFirstEnd = connect.FromCell.StartsWith(StringTable.GetString2(-231421130));
            if (!isFirstEnd && !connect.FromCell.StartsWith(StringTable.GetString2(-231421174)))
                continue;
            Dictionary<long, Connect> target = isFirstEnd ? firstEndConnects : secondEndConnects;
            // Only the first row for each connector and end is kept, so a later duplicate for the
            // same end is dropped.
            if (target.ContainsKey(fromSheet))
                continue;
            target[fromSheet] = connect;
            if (!seenSheets.ContainsKey(fromSheet))
            {
                seenSheets[fromSheet] = true;
                // sheetOrder records the order in which connectors first appear, so connectorSet
                // follows page.Connects rather than dictionary order.
                sheetOrder.Add(fromSheet);
            }
        }
        int position = 0;
        while (position < sheetOrder.Count)
        {
            long sheetId = sheetOrder[position];
            position++;
            Connect firstConnect;
            Connect secondConnect;
            // A connector needs rows for both ends. For example, rows A-first to S1, A-second to
            // S2 and B-first to S3 give one set for A, and B is skipped.
            if (!firstEndConnects.TryGetValue(sheetId, out firstConnect) || !secondEndConnects.TryGetValue(sheetId, out secondConnect))
                continue;
            Shape connector = this.currentPage.Shapes.GetShape(sheetId);
            Shape fromShape = this.currentPage.Shapes.GetShape(firstConnect.ToSheet);
            Shape toShape = this.currentPage.Shapes.GetShape(secondConnect.ToSheet);
            if (connector == null || fromShape == null || toShape == null)
                continue;
            ShapeSet shapeSet = new ShapeSet(fromShape, connector, toShape);
            shapeSet.SetFirstLabel(firstConnect.ToCell);
            shapeSet.SetSecondLabel(firstConnect.ToCell);
            shapeSet.SetThirdLabel(secondConnect.ToCell);
            shapeSet.SetFourthLabel(secondConnect.ToCell);
            if (!this.IsConnectorValid(shapeSet))
                continue;
            this.connectorSet.AddShape(shapeSet);
        }
    }

    protected bool IsConnectorValid(ShapeSet shapeSet)
    {
        // A set is kept only if none of its three shapes has Del set to True and CharClass.frm
        // accepts each shape. The Del checks run first and short-circuit the frm calls.
        return shapeSet.SecondShape().Del != BOOL.True && shapeSet.FirstShape().Del != BOOL.True && shapeSet.ThirdShape().Del != BOOL.True && CharClass.frm(shapeSet.SecondShape(), this.currentPage, false) && CharClass.frm(shapeSet.FirstShape(), this.currentPage, false) && CharClass.frm(shapeSet.ThirdShape(), this.currentPage, false);
    }

    protected void PositionGraph()
    {
        LayoutGroup group = new LayoutGroup();
        group.jpp.AddRange(this.graph.Nodes());
        group.jpw();
        // The second jpw call gets half the page size minus the average of jpq and jps, and
        // likewise of jpr and jpt. For example, page width 10 with jpq 1 and jps 5 gives an x
        // argument of 5 - 3 = 2.
        group.jpw(this.GetPageWidth() / 2d - (group.jpq + group.jps) / 2d, this.GetPageHeight() / 2d - (group.jpr + group.jpt) / 2d);
        int index = 0;
        while (index < this.graph.Nodes().Count)
        {
            LayoutNode3 node = this.graph.Nodes()[index];
            index++;
            PlaceShapeCenter(node.vdy, node.vec, node.ved);
        }
    }

    protected static void PlaceShapeCenter(Shape shape, double centerX, double centerY)
    {
        if (shape == null || shape.XForm == null)
            return;
        double width = shape.XForm.Width.Value;
        double height = shape.XForm.Height.Value;
        // A default local pin counts as the shape's middle. For example, width 4 and centerX 10
        // give PinX = 10 - 2 + 2 = 10; with LocPinX 0 instead, PinX becomes 8.
        double locPinX = shape.XForm.LocPinX.IsDefault ? width / 2d : shape.XForm.LocPinX.Value;
        double locPinY = shape.XForm.LocPinY.IsDefault ? height / 2d : shape.XForm.LocPinY.Value;
        shape.XForm.PinX.Ufe.F = string.Empty;
        shape.XForm.PinY.Ufe.F = string.Empty;
        shape.XForm.PinX.Value = centerX - width / 2d + locPinX;
        shape.XForm.PinY.Value = centerY - height / 2d + locPinY;
    }

    protected void ArrangeInRows(List<LayoutGroup> groups)
    {
        if (groups.Count <= 1)
            return;
        // Spacing is twice SpaceShapes, clamped at zero. Groups are then ordered tallest first, so
        // the first group in each row sets that row's height.
        double spacing = Math.Max(this.GetShapeSpacing() * 2f, 0d);
        SortByHeightDescending(groups);
        double totalArea = 0d;
        double widest = 0d;
        int index = 0;
        while (index < groups.Count)
        {
            totalArea += (groups[index].jpu() + spacing) * (groups[index].jpv() + spacing);
            widest = Math.Max(widest, groups[index].jpu());
            index++;
        }
        // aspect falls back to 1 when the page height is not positive or the ratio is zero,
        // negative, NaN or infinite.
        double aspect = this.GetPageHeight() > 0d ? this.GetPageWidth() / this.GetPageHeight() : 1d;
        if (aspect <= 0d || Double.IsNaN(aspect) || Double.IsInfinity(aspect))
            aspect = 1d;
        // The target row width is the square root of totalArea times aspect, but never less than
        // the widest group, so that group can always fit in a row.
        double rowWidth = Math.Max(widest, Math.Sqrt(totalArea * aspect));
        double x = 0d;
        double y = 0d;
        double rowHeight = 0d;
        index = 0;
        while (index < groups.Count)
        {
            LayoutGroup group = groups[index];
            index++;
            // A new row starts only when x > 0, so the first group in a row is always placed even
            // if it is wider than rowWidth. Rows stack downward. For example, two groups with jpu
            // 2 and jpv 2, spacing 0 and aspect 1 give rowWidth of about 2.83. The first gets
            // jpu(0, -2); the second would reach 4, so y drops to -2 and it gets jpu(0, -4).
            if (x > 0d && x + group.jpu() > rowWidth)
            {
                y -= rowHeight + spacing;
                x = 0d;
                rowHeight = 0d;
            }
            group.jpu(x, y - group.jpv());
            x += group.jpu() + spacing;
            rowHeight = Math.Max(rowHeight, group.jpv());
        }
    }

    private static void SortByHeightDescending(List<LayoutGroup> groups)
    {
        int index = 1;
        while (index < groups.Count)
        {
            LayoutGroup current = groups[index];
            double height = current.jpv();
            int position = index - 1;
            // Insertion sort in place. The strict < keeps groups of equal jpv() in their original
            // order.
            while (position >= 0 && groups[position].jpv() < height)
            {
                groups[position + 1] = groups[position];
                position--;
            }
            groups[position + 1] = current;
            index++;
        }
    }

    protected void RouteConnectors()
    {
        foreach (ShapeSet shapeSet in this.connectorSet)
        {
            Shape connector = shapeSet.SecondShape();
            Shape fromShape = shapeSet.FirstShape();
            Shape toShape = shapeSet.ThirdShape();
            if (connector.Geoms != null)
            {
                foreach (Geom geom in connector.Geoms)
                {
                    geom.CoordinateCol.Clear();
                }
            }
            // Each end is resolved with the opposite shape as its reference. The engine passes
            // itself to the router as the last argument.
            ConnectionPointPlace fromPlace = this.ResolveConnectionPlace(fromShape, toShape, connector);
            ConnectionPointPlace toPlace = this.ResolveConnectionPlace(toShape, fromShape, connector);
            ConnectorRouter.ConnectShapesAtPlacesStyled(fromShape, fromPlace, toShape, toPlace, connector, this.currentPage, this);
        }
    }

    private ConnectionPointPlace ResolveConnectionPlace(Shape shape, Shape otherShape, Shape connector)
    {
        if (shape == null)
            return ConnectionPointPlace.Center;
        // An existing Connection between the shape and the connector keeps its place. Otherwise a
        // place is computed from layoutOptions against otherShape, or against the connector when
        // otherShape is null.
        Connection connection = ConnectorRouter.FindConnectionBetween(shape, connector, this.currentPage);
        return connection != null ? ConnectorRouter.GetConnectionPlace(shape, connection) : PageLayoutHelper.GetConnectionPlaceWithLayout(shape, otherShape != null ? otherShape : connector, this.layoutOptions);
    }

    private void ApplyRouteStyle()
    {
        // One style from GetRouteStyle goes to the page layout, when it exists, and to each
        // connector's Layout. The cast to ShapeRouteStyleValue carries over the enum's numeric
        // value.
        RouteStyleValue routeStyle = this.GetRouteStyle();
        if (this.currentPage.PageSheet != null && this.currentPage.PageSheet.PageLayout != null)
            this.currentPage.PageSheet.PageLayout.RouteStyle.Value = routeStyle;
        foreach (ShapeSet shapeSet in this.connectorSet)
        {
            if (shapeSet.SecondShape() == null || shapeSet.SecondShape().Layout == null)
                continue;
            shapeSet.SecondShape().Layout.ShapeRouteStyle.Value = (ShapeRouteStyleValue)routeStyle;
        }
    }

    /// <summary>
    /// Runs with graph already built and before PositionGraph centres the nodes.
    /// </summary>
    protected abstract void ArrangeShapes();

    /// <summary>
    /// Queried once per ApplyToPage, by ApplyRouteStyle at the end.
    /// </summary>
    protected abstract RouteStyleValue GetRouteStyle();
}
