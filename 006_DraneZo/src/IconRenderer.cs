/// <summary>
/// Builds vector icons as GroupElement2 trees from a field's geometry: a filled, bordered square
/// with a three-point stroke when ajxc() is true; a box showing one text line with a small triangle
/// near its right edge; an outer circle with an inner circle; and a frame around an owner element.
/// Each Build method creates a fresh group and adds PathElements through the private helpers,
/// several of which start from the rectangle path made by CreateNewPath. The only instance state is
/// the LayoutState5 passed to the constructor. Its GetInnerState().dvtv() flag decides whether
/// backgrounds, borders and the outer circle are added, while the triangle, stroke and inner circle
/// are added regardless. Children are added in call order, so the order of calls in each Build
/// method sets the order of the group's children.
/// </summary>
internal sealed class IconRenderer
{
    private LayoutState5 _resultDocument;

    public IconRenderer(LayoutState5 resultDocument)
    {
        this._resultDocument = resultDocument;
    }

    /// <summary>
    /// Used as the background brush colour of BuildComboIcon.
    /// </summary>
    private static readonly ColorValue6 ARROW_UP_OUTLINE_COLOR = ColorValue6.gpdy;
    /// <summary>
    /// Used as the background brush colour of the check icon and as the brush of the outer radio
    /// circle.
    /// </summary>
    private static readonly ColorValue6 ARROW_UP_INERT_OUTLINE_COLOR = ColorValue6.gpdz;
    /// <summary>
    /// Despite the name, this colour is only used as a pen colour: for rectangle borders and for
    /// the outline of every circle drawn by AddArrowSample.
    /// </summary>
    private static readonly ColorValue6 ARROW_NORMAL_FILL_COLOR = ColorValue6.gozq;
    /// <summary>
    /// Used for the triangle's pen and brush, the check stroke's pen, the combo text and the inner
    /// radio circle's brush.
    /// </summary>
    private static readonly ColorValue6 ARROW_DOWN_OUTLINE_COLOR = ColorValue6.goyz;
    /// <summary>
    /// Pen width for AddDefaultBorder; BuildPanelIcon also grows its frame by half of this value on
    /// each side.
    /// </summary>
    private static readonly float DEFAULT_BORDER_WIDTH = 1;

    /// <summary>
    /// Returns a PathElement that holds only the rectangle, with ggqa(true) set on its builder and
    /// no pen or brush; callers add the styling they need.
    /// </summary>
    private PathElement CreateNewPath(System.Drawing.RectangleF bound)
    {
        PathElement path = new PathElement();
        PathBuilder7 arg = new PathBuilder7();
        arg.ggqh(bound);
        arg.ggqa(true);
        path.__n0e5adb02bc38ca699b6bf8d1(arg);
        return path;
    }

    /// <summary>
    /// Adds a rectangle stroked with ARROW_NORMAL_FILL_COLOR at width 1, but only when
    /// GetInnerState().dvtv() is true; otherwise the group is left unchanged.
    /// </summary>
    private void AddDefaultBorder(GroupElement2 body, System.Drawing.RectangleF bound)
    {
        if (this._resultDocument.GetInnerState().dvtv())
        {
            PathElement path = this.CreateNewPath(bound);
            path.__nce801cbca4026f92ad836163(new PenSettings(ARROW_NORMAL_FILL_COLOR, DEFAULT_BORDER_WIDTH));
            body.__n0e5adb02bc38ca699b6bf8d1(path);
        }
    }

    /// <summary>
    /// Same dvtv() gate as AddDefaultBorder, but the rectangle gets a ContextBinding brush in
    /// outlineColor and no pen.
    /// </summary>
    private void AddFillPolygon(GroupElement2 body, System.Drawing.RectangleF bound, ColorValue6 outlineColor)
    {
        if (this._resultDocument.GetInnerState().dvtv())
        {
            PathElement path = this.CreateNewPath(bound);
            path.__nd8bd08f7696c346549c81b1e(new ContextBinding(outlineColor));
            body.__n0e5adb02bc38ca699b6bf8d1(path);
        }
    }

    /// <summary>
    /// Draws a triangle with corners (0,0), (4,0) and (2,4), 4 units wide and 4 tall, stroked and
    /// filled in ARROW_DOWN_OUTLINE_COLOR. Subtracting 2 in the translation centres its bounding
    /// box on point; for example, point (50,10) puts the triangle over (48,8) to (52,12).
    /// </summary>
    private void AddDownIndicator(GroupElement2 body, System.Drawing.PointF point)
    {
        PathElement path = new PathElement(new PenSettings(ARROW_DOWN_OUTLINE_COLOR));
        path.__nd8bd08f7696c346549c81b1e(new ContextBinding(ARROW_DOWN_OUTLINE_COLOR));
        PathBuilder7 basic = new PathBuilder7();

        basic.ggqf(new System.Drawing.PointF[] {
                    new System.Drawing.PointF(0, 0),
                    new System.Drawing.PointF(4, 0),
                    new System.Drawing.PointF(2, 4)
                });

        basic.ggqa(true);
        path.__n0e5adb02bc38ca699b6bf8d1(basic);
        path.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1, 0, 0, 1, point.X - 2, point.Y - 2));
        body.__n0e5adb02bc38ca699b6bf8d1(path);
    }

    /// <summary>
    /// Draws a three-point stroke scaled by size, with no brush and no ggqa(true) call. For size 10
    /// the points are (2,5), (4,8) and (8,2), and the pen width is 2. The translation puts the
    /// shape's origin at point.
    /// </summary>
    private void AddUpIndicator(GroupElement2 body, System.Drawing.PointF point, float size)
    {
        PathElement path = new PathElement(new PenSettings(ARROW_DOWN_OUTLINE_COLOR, size * 0.2f));
        PathBuilder7 arg = new PathBuilder7();
        arg.ggqf(new System.Drawing.PointF[]
        {
                    new System.Drawing.PointF(size * 0.2f, size * 0.5f),
                    new System.Drawing.PointF(size * 0.4f, size * 0.8f),
                    new System.Drawing.PointF(size * 0.8f, size * 0.2f)
        });
        path.__n0e5adb02bc38ca699b6bf8d1(arg);

        path.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1, 0, 0, 1, point.X, point.Y));
        body.__n0e5adb02bc38ca699b6bf8d1(path);
    }

    /// <summary>
    /// Grows bound by 1 on every side; for example, a 20 by 20 box at (5,5) becomes 22 by 22 at
    /// (4,4). The unstyled rectangle goes to __n397101da7ccf4d45eba3955f, not to the add call the
    /// other helpers use. RectangleF is a struct, so the caller's copy is not changed.
    /// </summary>
    private void AddInertFillPolygon(GroupElement2 body, System.Drawing.RectangleF bound)
    {
        bound.Inflate(1, 1);
        body.__n397101da7ccf4d45eba3955f(this.CreateNewPath(bound));
    }

    /// <summary>
    /// Builds a circle of the given radius around the origin from four four-point QuadShape
    /// segments, each running between two axis points with control points pushed radius*KAPPA along
    /// the tangent. The transform then moves the centre to (xBaseBank, yBaseBank). The pen is
    /// ARROW_NORMAL_FILL_COLOR at width 0.7, and paintBrush sets the fill.
    /// </summary>
    private static void AddArrowSample(float xBaseBank, float yBaseBank, float radius, GroupElement2 resultGraphic, BrushBase3 paintBrush)
    {
        PathElement path4 = new PathElement(new PenSettings(ARROW_NORMAL_FILL_COLOR, 0.7f));
        path4.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1, 0, 0, 1, xBaseBank, yBaseBank));
        PathBuilder7 arg4 = new PathBuilder7();
        arg4.ggqa(true);
        path4.__n0e5adb02bc38ca699b6bf8d1(arg4);
        // magic constant for making bezier curve to very approximate a circle arc
        float KAPPA = 0.55228f;
        float xArrow0 = 0;
        float yArrow0 = radius;
        float xArrow0Fin = radius;
        float yArrow0Fin = 0;
        // For radius 5 the control points sit about 2.76 units from their end points: here
        // (2.76,5) leaves (0,5), and (5,2.76) arrives at (5,0).
        float xTmpArrow4 = xArrow0 + (radius * KAPPA);
        float yTmpArrow4 = yArrow0;
        float xTmpArrow5 = xArrow0Fin;
        float yTmpArrow5 = yArrow0Fin + (radius * KAPPA);
        QuadShape bezier = new QuadShape(
            new System.Drawing.PointF(xArrow0, yArrow0),
            new System.Drawing.PointF(xTmpArrow4, yTmpArrow4),
            new System.Drawing.PointF(xTmpArrow5, yTmpArrow5),
            new System.Drawing.PointF(xArrow0Fin, yArrow0Fin));
        arg4.__n0e5adb02bc38ca699b6bf8d1(bezier);
        // Each later quarter starts where the previous one ended, going (r,0) to (0,-r), then to
        // (-r,0), then back to (0,r), so the four segments join into one loop.
        xArrow0 = xArrow0Fin;
        yArrow0 = yArrow0Fin;
        xArrow0Fin = 0;
        yArrow0Fin = 0 - radius;
        xTmpArrow4 = xArrow0;
        yTmpArrow4 = yArrow0 - (radius * KAPPA);
        xTmpArrow5 = xArrow0Fin + (radius * KAPPA);
        yTmpArrow5 = yArrow0Fin;
        bezier = new QuadShape(
            new System.Drawing.PointF(xArrow0, yArrow0),
            new System.Drawing.PointF(xTmpArrow4, yTmpArrow4),
            new System.Drawing.PointF(xTmpArrow5, yTmpArrow5),
            new System.Drawing.PointF(xArrow0Fin, yArrow0Fin));
        arg4.__n0e5adb02bc38ca699b6bf8d1(bezier);
        xArrow0 = xArrow0Fin;
        yArrow0 = yArrow0Fin;
        xArrow0Fin = 0 - radius;
        yArrow0Fin = 0;
        xTmpArrow4 = xArrow0 - (radius * KAPPA);
        yTmpArrow4 = yArrow0;
        xTmpArrow5 = xArrow0Fin;
        yTmpArrow5 = yArrow0Fin - (radius * KAPPA);
        bezier = new QuadShape(
            new System.Drawing.PointF(xArrow0, yArrow0),
            new System.Drawing.PointF(xTmpArrow4, yTmpArrow4),
            new System.Drawing.PointF(xTmpArrow5, yTmpArrow5),
            new System.Drawing.PointF(xArrow0Fin, yArrow0Fin));
        arg4.__n0e5adb02bc38ca699b6bf8d1(bezier);
        xArrow0 = xArrow0Fin;
        yArrow0 = yArrow0Fin;
        xArrow0Fin = 0;
        yArrow0Fin = radius;
        xTmpArrow4 = xArrow0;
        yTmpArrow4 = yArrow0 + (radius * KAPPA);
        xTmpArrow5 = xArrow0Fin - (radius * KAPPA);
        yTmpArrow5 = yArrow0Fin;
        bezier = new QuadShape(
            new System.Drawing.PointF(xArrow0, yArrow0),
            new System.Drawing.PointF(xTmpArrow4, yTmpArrow4),
            new System.Drawing.PointF(xTmpArrow5, yTmpArrow5),
            new System.Drawing.PointF(xArrow0Fin, yArrow0Fin));
        arg4.__n0e5adb02bc38ca699b6bf8d1(bezier);

        path4.__nd8bd08f7696c346549c81b1e(paintBrush);
        resultGraphic.__n0e5adb02bc38ca699b6bf8d1(path4);
    }

    /// <summary>
    /// Builds a square of side ajxe() at GetLocation(); its background and border depend on dvtv(),
    /// and the stroke depends only on ajxc(). The stroke is placed at the origin of GetBounds() but
    /// is scaled by ajxe(), not by the size of those bounds.
    /// </summary>
    internal GroupElement2 BuildCheckIcon(CheckboxState field)
    {
        GroupElement2 resultGraphic = new GroupElement2();
        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(field.GetLocation(), new System.Drawing.SizeF(field.ajxe(), field.ajxe()));
        this.AddFillPolygon(resultGraphic, bounds, ARROW_UP_INERT_OUTLINE_COLOR);
        this.AddDefaultBorder(resultGraphic, bounds);
        if (field.ajxc())
        {
            System.Drawing.RectangleF checkBounds = field.GetBounds();
            this.AddUpIndicator(resultGraphic, new System.Drawing.PointF(checkBounds.X, checkBounds.Y), field.ajxe());
        }

        return resultGraphic;
    }

    internal GroupElement2 BuildComboIcon(LabelShape field)
    {
        GroupElement2 body = new GroupElement2();
        System.Drawing.RectangleF bounds = field.GetBounds();
        // The box grows 2 units above and 2 below; for example, Y 30 with height 16 becomes Y 28
        // with height 20. All later placement uses these grown bounds.
        bounds.Inflate(0, 2);
        this.AddFillPolygon(body, bounds, ARROW_UP_OUTLINE_COLOR);
        // Text is drawn only when GetTabStop() is a valid index into GetLines(). A negative or too
        // large value leaves the box without text instead of throwing.
        if (field.GetTabStop() >= 0 && field.GetTabStop() < field.GetLines().Count)
        {
            TextElement paintBrush = new TextElement(field.GetFont(), ARROW_DOWN_OUTLINE_COLOR, ARROW_DOWN_OUTLINE_COLOR, new System.Drawing.PointF(0, 0), field.GetLines()[field.GetTabStop()], bounds.Size, 0);
            // Moves the text origin to 1 unit right of the box's left edge, then down by half of
            // GetTextSize().Height plus the mean of the font's biiq() and biir().
            paintBrush.cifu(new TransformMatrix2(1, 0, 0, 1, bounds.Location.X + 1, bounds.Location.Y + field.GetTextSize().Height / 2f + (field.GetFont().biiq() + field.GetFont().biir()) / 2f));
            body.__n0e5adb02bc38ca699b6bf8d1(paintBrush);
        }

        this.AddDefaultBorder(body, bounds);
        // Centres the triangle 8 units left of the grown right edge and halfway down the box.
        this.AddDownIndicator(body, new System.Drawing.PointF(bounds.Right - 8, bounds.Y + bounds.Height / 2));
        this.AddInertFillPolygon(body, bounds);
        return body;
    }

    /// <summary>
    /// The radius is half of ajxe(), and both circles are centred at GetLocation() plus that
    /// radius. The inner circle's radius is radius*0.428; for example, ajxe() 14 gives an outer
    /// radius of 7 and an inner radius of about 3.
    /// </summary>
    internal GroupElement2 BuildRadioIcon(VisitableNode2 field)
    {
        GroupElement2 resultGraphic = new GroupElement2();
        float radius = field.ajxe() / 2f;
        if (this._resultDocument.GetInnerState().dvtv())
        {
            IconRenderer.AddArrowSample(field.GetLocation().X + radius, field.GetLocation().Y + radius, radius, resultGraphic, new ContextBinding(ARROW_UP_INERT_OUTLINE_COLOR));
        }

        if (field.ajxc())
        {
            float size = radius * 0.428f;
            IconRenderer.AddArrowSample(field.GetLocation().X + radius, field.GetLocation().Y + radius, size, resultGraphic, new ContextBinding(ARROW_DOWN_OUTLINE_COLOR));
        }

        return resultGraphic;
    }

    /// <summary>
    /// bound keeps the field's size but is moved to (0,0). When HasOwner() is true, the whole group
    /// is translated to the field's position and the owner is added first. Without an owner no
    /// translation is set, so the frame stays at the origin.
    /// </summary>
    internal GroupElement2 BuildPanelIcon(TextElement3 field)
    {
        GroupElement2 resultGraphic = new GroupElement2();
        System.Drawing.RectangleF bound = field.GetBounds();
        bound.X = 0;
        bound.Y = 0;
        if (field.HasOwner())
        {
            resultGraphic.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1, 0, 0, 1, field.GetBounds().X, field.GetBounds().Y));
            resultGraphic.__n0e5adb02bc38ca699b6bf8d1(field.GetOwner());
        }

        // Grows the frame by 0.5 per side; for example, 100 by 40 at (0,0) becomes 101 by 41 at
        // (-0.5,-0.5).
        float offset = DEFAULT_BORDER_WIDTH / 2;
        bound.Inflate(offset, offset);
        this.AddDefaultBorder(resultGraphic, bound);
        this.AddInertFillPolygon(resultGraphic, bound);
        return resultGraphic;
    }
}
