/*
 * Turns laid-out elements into drawing operations on an IPrintSession: backgrounds and box
 * shadows, borders, outlines, collapsed table grids, underlines, tiled background layers and page
 * setup. Many drawing methods have a Get…Regions twin that walks the same elements under the same
 * conditions but returns the rectangles the drawing would cover instead of emitting operators.
 * Drawing steps are wrapped in PushTemplate/RestoreTemplate and BeginPage/EndPage pairs closed in
 * finally blocks, so template state is put back even when drawing throws. Colors and images pass
 * through ScaleColor or ApplyOpacity, which apply the product of opacityStack. ShouldRender,
 * DrawOutlines and ProcessPending share skippedElements and the element flags, so an element
 * rejected once is passed over by all of them later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using GridEdge = System.Tuple<System.Tuple<int, float, int>, Border2, float, System.Drawing.Color, Direction3, System.Drawing.RectangleF>;

/// <summary>
/// Класс для составления последовательностей операторов в content stream страниц PDF
/// </summary>
internal sealed partial class PageRenderer4
{
    private static readonly Direction3[] sides;
    /// <summary>
    /// Target of every operator this class emits; the nested helper classes reach it through their
    /// renderer field.
    /// </summary>
    private readonly IPrintSession session;
    /// <summary>
    /// Factory passed to the constructor; the bitmaps, patterns and matrices created here all come
    /// from it through GetFactory, and ShadowRenderer receives it too.
    /// </summary>
    private IGraphicsContext factory;

    /// <summary>
    /// Хаш-таблица для хранения уже обработанных элементов
    /// </summary>
    private readonly HashSet<Element6> skippedElements = new HashSet<Element6>();

    /// <summary>
    /// Opacity factors; CurrentScale multiplies all entries, so an empty stack means full opacity
    /// (1).
    /// </summary>
    private Stack<float> opacityStack = new Stack<float>();

    /// <summary>
    /// Stores the factory and the session that every later call uses; nothing is drawn here.
    /// </summary>
    public PageRenderer4(IGraphicsContext graphics, IPrintSession printSession)
    {
        SetFactory(graphics);
        session = printSession;
    }

    /// <summary>
    /// Подогнать длины штриха и промежутка под длину стороны <paramref name="length"/>
    /// </summary>
    /// <param name="pattern">Длины штриха и промежутка</param>
    /// <param name="scale">Масштаб штриха</param>
    /// <param name="length">Длина стороны</param>
    private static float[] StretchDashPattern(float[] pattern, CssValue scale, CssValue length)
    {
        // Scales dash and gap by the side width and writes them back into the caller's array, so
        // the returned array is the same object as pattern. Example: pattern {2, 1}, scale 3,
        // length 36 gives dash 6 and gap 3; no early case applies, period 9 gives count 4 and gap
        // (36 − 5·6) / 4 = 1.5, so five dashes and four gaps fill exactly 36.
        var dash = (CssValue)pattern[0] * scale;
        var gap = (CssValue)pattern[1] * scale;
        pattern[0] = (float)dash;
        pattern[1] = (float)gap;
        // A side no longer than one scaled dash keeps the scaled pattern unchanged.
        if (dash >= length)
            //first dash is too long already
            return pattern;

        // When two dashes would already reach the length, the single dash is doubled instead of
        // leaving a gap. Example: dash 6 on a length of 10 becomes 12.
        if (dash * (CssValue)2 >= length)
        {
            pattern[0] *= 2;
            return pattern;
        }

        // Example for the next case: dash 6 and gap 3 on a length of 8 give period 9, so the dash
        // becomes 9 and no gap shows.
        var period = dash + gap;
        if (period >= length)
        {
            //1 dash fits in. Adjust only the first.
            pattern[0] = (float)period;
            return pattern;
        }

        //if even after this we have space - enlarge the rest
        int count = (length / period).GetIntValue();
        // count gaps separate count + 1 dashes of unchanged length, and the gap absorbs the
        // leftover so the pattern starts and ends on a dash.
        gap = (length - (CssValue)(count + 1) * dash) / (CssValue)count;
        pattern[1] = (float)gap;
        return pattern;
    }

    /// <summary>
    /// Добавить в путь контур прямоугольника <paramref name="box"/> (со скруглёнными углами, если они заданы).
    /// </summary>
    private bool AddShapePath(BoundingBox box)
    {
        // Rounded boxes are traced corner by corner through a PathCursor; plain boxes become one
        // rectangle. The return value tells whether anything was added, which FillOutline counts
        // to decide whether a clip rule is needed.
        if (box.HasDefinedHandles())
        {
            // The path starts at the lower end of the top-left arc and runs to the top-right,
            // bottom-right and bottom-left arcs; each arc is built by CubicBezier2.FromCorners
            // from its start point, the box corner and its end point.
            var path = PathCursor.Create(session);
            // The locals take their names from the path order below and are read from GetBottom,
            // the unnamed getter, GetTop and GetRight in that order; in each corner pair GetFirst
            // is applied along the left/right axis and GetSecond along the top/bottom axis.
            var left = box.GetBottom();
            var top = box.__nb2e6b665abde0b73fbe2659e();
            var right = box.GetTop();
            var bottom = box.GetRight();
            var topLeft = box.__n1b3d2eed2b3bbfe1e21c9dda();
            var topRight = box.__nc4842c970b7b68ea70afaf53();
            var bottomRight = box.__n41b88a97985ef0a9922beec9();
            var bottomLeft = box.GetBottomLeft();

            //moveto 1
            path.MoveTo(left, top + topLeft.GetSecond());

            //bezier from 1 to 2
            path.CurveTo(CubicBezier2.FromCorners(
                (float)left, (float)(top + topLeft.GetSecond()),
                (float)left, (float)top,
                (float)(left + topLeft.GetFirst()), (float)top));

            //lineto 2
            path.LineTo(right - topRight.GetFirst(), top);

            //bezier from 2 to 3
            path.CurveTo(CubicBezier2.FromCorners(
                (float)(right - topRight.GetFirst()), (float)top,
                (float)right, (float)top,
                (float)right, (float)(top + topRight.GetSecond())));

            //lineto 3
            path.LineTo(right, bottom - bottomRight.GetSecond());

            //bezier from 3 to 4
            path.CurveTo(CubicBezier2.FromCorners(
                (float)right, (float)(bottom - bottomRight.GetSecond()),
                (float)right, (float)bottom,
                (float)(right - bottomRight.GetFirst()), (float)bottom));

            //lineto 4
            path.LineTo(left + bottomLeft.GetFirst(), bottom);

            //bezier from 4 to 1
            path.CurveTo(CubicBezier2.FromCorners(
                (float)(left + bottomLeft.GetFirst()), (float)bottom,
                (float)left, (float)bottom,
                (float)left, (float)(bottom - bottomLeft.GetSecond())));

            //lineto 1
            path.LineTo(left, top + topLeft.GetSecond());

            // True whenever the box has handles, even if the radii are zero, since only
            // HasDefinedHandles selects this branch.
            return true;
        }
        else
            if (box.IsEmpty() == false)
            {
                // A rectangle with one side of exactly 0 is raised to 0.0001 by EnsureNonEmpty
                // rather than dropped.
                session.AddRectangle(EnsureNonEmpty((RectangleF)box));
                return true;
            }
        // An empty box without handles adds nothing and reports false.
        return false;
    }

    /// <summary>
    /// Создать последовательность операторов для обрисовки границ элемента <paramref name="element"/>
    /// </summary>
    private void DrawBorders(IPropertySet element, bool clipEnabled)
    {
        // The column-rule helper is prepared first because both exits run it: on its own when dxzs
        // is set, or after the four sides otherwise.
        var rules = new UnderlineRenderer();
        rules.element = element;
        rules.renderer = this;
        rules.clipEnabled = clipEnabled;
        Action drawRules = rules.DrawColumnRules;

        // When dxzs differs from its default no box border is drawn at all, only column rules.
        if (rules.element.Style().dxzs() != default)
        {
            drawRules();
            return;
        }

        // Widths, colors and styles are each built from four values and then indexed by the same
        // Direction3, so a side takes its entries from one position in all three.
        var widths = new RectangleQuad(
            element.Skew(),
            element.__ncca1738c094a2355be93320d(),
            element.Origin(),
            element.Size());

        // Only column rules are drawn when every width equals CssValue.Initial.
        if (((IEnumerable<CssValue>)widths).Any(width => !CssValue.Initial.Equals(width)))
        {
            var colors = new Quadruple2<Color>(
                element.Style().dyao(),
                element.Style().dyam(),
                element.Style().dyaq(),
                element.Style().dyak());

            var styles = new Quadruple2<Border2>(
                element.Style().dybe(),
                element.Style().dybc(),
                element.Style().dybg(),
                element.Style().dyba());

            // lcq.djvc receives the box before the side loop, and every side then reads that same
            // box.
            var box = element.Transform();

            lcq.djvc(box);
            foreach (Direction3 side in ResourceTables.bhra)
            {
                // A side is skipped when its width is Initial, its style is None, or (next check)
                // its color is Color.Empty.
                if (!(CssValue.Initial == widths[side]) && styles[side] != Border2.None)
                {
                    var color = colors[side];
                    if (!color.IsEmpty)
                    {
                        // Each side gets its own Graphics template and BeginPage/EndPage pair
                        // closed in finally, so the clip from ClipEdge and the stroke for one side
                        // are emitted together and the template is restored even on an exception.
                        var template = PushTemplate(BindingTemplate.Graphics);
                        try
                        {
                            session.BeginPage();
                            ClipEdge(clipEnabled, styles[side], (float)widths[side], side, box, widths);
                            // Boxes with HasDefinedHandles take the rounded path, which traces the
                            // whole rounded outline for every side after ClipEdge has set up this
                            // side's area; other boxes stroke one straight edge with the gap taken
                            // from element.Velocity().
                            if (box.HasDefinedHandles())
                                DrawRoundedEdge(element, box, styles[side], GetEdgeColors(styles[side], colors[side], side), (float)widths[side], side);
                            else
                                DrawEdge(box, widths, styles[side], GetEdgeColors(styles[side], colors[side], side), side, element.Velocity());
                        }
                        finally
                        {
                            session.EndPage();
                            RestoreTemplate(template);
                        }
                    }
                }
            }
        }
        // Column rules are drawn last, so they are painted over the element's borders.
        drawRules();
    }

    /// <summary>
    /// Получить области границ элемента <paramref name="element"/>
    /// </summary>
    private static IEnumerable<RectangleF> GetBorderRegions(IPropertySet element)
    {
        // Mirrors DrawBorders without drawing: the same dxzs exit, width test and per-side filter,
        // but each side yields its GetEdgeRectangle band and the column-rule bands follow.
        var shape = new ShapeRegions();
        shape.element = element;
        IEnumerable<RectangleF> regions = new RectangleF[0];
        Func<IEnumerable<RectangleF>> ruleRegions = shape.GetColumnRuleRegions;
        if (shape.element.Style().dxzs() != default)
        {
            return ruleRegions();
        }
        shape.widths = new RectangleQuad(
            element.Skew(),
            element.__ncca1738c094a2355be93320d(),
            element.Origin(),
            element.Size());
        // The LINQ chain is deferred and its closures keep column and shape, so the rectangles are
        // computed only when the caller enumerates the result.
        if (((IEnumerable<CssValue>)shape.widths).Any(RegionPredicates.Instance.IsNotInitial))
        {
            var column = new ColumnRegion();
            column.owner = shape;
            column.colors = new Quadruple2<Color>(
                element.Style().dyao(),
                element.Style().dyam(),
                element.Style().dyaq(),
                element.Style().dyak());

            column.styles = new Quadruple2<Border2>(
                element.Style().dybe(),
                element.Style().dybc(),
                element.Style().dybg(),
                element.Style().dyba());

            column.box = element.Transform();
            lcq.djvc(column.box);

            regions = ((IEnumerable<Direction3>)ResourceTables.bhra).Where(column.HasEdge).Select(column.GetEdgeRegion);
        }
        return regions.Concat(ruleRegions());
    }

    /// <summary>
    /// The default ratio 0.5 places half the width outside the box edge and half inside.
    /// </summary>
    internal static RectangleF GetEdgeRectangle(Direction3 side, BoundingBox box, RectangleQuad widths)
    {
        return GetEdgeRectangle(side, box, widths, 0.5f);
    }

    /// <summary>
    /// Получить прямоугольник стороны <paramref name="side"/> рамки <paramref name="box"/>
    /// </summary>
    /// <param name="side">Сторона</param>
    /// <param name="box">Геометрия</param>
    /// <param name="widths">Ширины сторон</param>
    /// <param name="ratio">Доля ширины, выступающая наружу</param>
    internal static RectangleF GetEdgeRectangle(Direction3 side, BoundingBox box, RectangleQuad widths, float ratio)
    {
        // Top band: y moves out by width × ratio and the height is the full width. Example: edge
        // at 10, width 4, ratio 0.5 gives y 8 and height 4, covering 8 to 12; ratio 0 covers 10 to
        // 14.
        if (side == Direction3.Top)
        {
            return new RectangleF(
                (float)box.GetBottom(),
                (float)box.__nb2e6b665abde0b73fbe2659e() - (float)widths.__nb2e6b665abde0b73fbe2659e() * ratio,
                (float)box.GetWidth(),
                (float)widths.__nb2e6b665abde0b73fbe2659e());
        }
        // Right band: x = box.GetTop() + width × (ratio − 1), so ratio 0 puts the whole width
        // before that coordinate and ratio 1 puts it after. Example: coordinate 100, width 4,
        // ratio 0.5 gives 98 to 102.
        if (side == Direction3.Right)
        {
            return new RectangleF(
                (float)(box.GetTop() + widths.Right() * (CssValue)(ratio - 1f)),
                (float)box.__nb2e6b665abde0b73fbe2659e(),
                (float)widths.Right(),
                (float)box.GetHeight());
        }
        // The Bottom band follows the Right rule on the coordinate from box.GetRight(), using the
        // bottom width.
        if (side == Direction3.Bottom)
        {
            return new RectangleF(
                (float)box.GetBottom(),
                (float)(box.GetRight() + widths.Bottom() * (CssValue)(ratio - 1f)),
                (float)box.GetWidth(),
                (float)widths.Bottom());
        }
        // Any other side is treated as Left: x = box.GetBottom() − width × ratio, the mirror of
        // the Right case.
        return new RectangleF(
            (float)(box.GetBottom() - widths.Left() * (CssValue)ratio),
            (float)box.__nb2e6b665abde0b73fbe2659e(),
            (float)widths.Left(),
            (float)box.GetHeight());
    }

    /// <summary>
    /// Запускает рисование стороны рамки
    /// </summary>
    /// <param name="box">Геометрия</param>
    /// <param name="widths">Ширины сторон</param>
    /// <param name="style">Тип линии</param>
    /// <param name="colors">Цвета линии</param>
    /// <param name="side">Сторона</param>
    /// <param name="gap">Промежуток в верхней линии</param>
    private void DrawEdge(BoundingBox box, RectangleQuad widths, Border2 style, Color[] colors, Direction3 side, Tuple<float, float> gap)
    {
        // The PortPlacement carries side, widths and gap for the Shift, Center and Stroke
        // delegates; each style branch below adjusts the box and strokes the selected side once or
        // twice, taking the side's width from widths.
        var placement = new PortPlacement();
        placement.side = side;
        placement.widths = widths;
        placement.renderer = this;
        placement.gap = gap;
        Func<BoundingBox, RectangleQuad, float, BoundingBox> shift = placement.Shift;
        Func<BoundingBox, BoundingBox> center = placement.Center;
        Action<BoundingBox, RectangleQuad, Color, Alignment5, BorderStyle4, float, float[]> stroke = placement.Stroke;

        if (style == Border2.Dotted)
        {
            // Dots: the {1, 1} pattern is stretched with the side width as scale over the side
            // length, then the dash shrinks and the gap grows by that width. Example: width 2
            // stretched to dash 2 and gap 2 becomes 0 and 4; the Alignment5.Round cap adds half
            // the width at each end of every zero-length dash, giving dots 2 across spaced 2
            // apart.
            var centered = center(box);
            var sideWidth = placement.widths[placement.side];
            var dashes = StretchDashPattern(new float[] { 1f, 1f }, sideWidth,
                placement.side == Direction3.Top || placement.side == Direction3.Bottom ? box.GetWidth() : box.GetHeight());
            dashes[0] -= (float)sideWidth;
            dashes[1] += (float)sideWidth;
            stroke(centered, placement.widths, colors[0], Alignment5.Round, BorderStyle4.Miter, 10f, dashes);
            return;
        }
        // Dashes start from {2, 1} scaled by the side width, so width 3 gives dash 6 and gap 3
        // before StretchDashPattern fits them to the side; the box is shifted by −0.5 of the width
        // first.
        if (style == Border2.Dashed)
        {
            var shifted = shift(box, placement.widths, -0.5f);
            stroke(shifted, placement.widths, colors[0], Alignment5.Flat, BorderStyle4.Miter, 10f,
                StretchDashPattern(new float[] { 2f, 1f }, placement.widths[placement.side],
                    placement.side == Direction3.Top || placement.side == Direction3.Bottom ? box.GetWidth() : box.GetHeight()));
            return;
        }

        // Two half-width strokes: from the box shifted by −1 × width, one band is shifted a
        // further 0.5 × width and the other a full width, each then moved back by half of its own
        // width. Ridge puts colors[0] in the first band and colors[1] in the second.
        if (style == Border2.Ridge)
        {
            var outer = colors[0];
            var inner = colors[1];

            var outside = shift(box, placement.widths, -1f);
            var halves = new RectangleQuad(((IEnumerable<CssValue>)placement.widths).Select(RegionPredicates.Instance.Half).ToArray());
            stroke(shift(shift(outside, placement.widths, 0.5f), halves, -0.5f), halves, outer, Alignment5.Square, BorderStyle4.Miter, 10f, null);
            stroke(shift(shift(outside, placement.widths, 1f), halves, -0.5f), halves, inner, Alignment5.Square, BorderStyle4.Miter, 10f, null);
            return;
        }

        // Same bands as Ridge, but on Left and Top the colors swap; since GetEdgeColors returns
        // {Lighten, Darken} for every Groove side, Top and Left get the darker color in the first
        // band and Right and Bottom the lighter one.
        if (style == Border2.Groove)
        {
            var outer = placement.side == Direction3.Left || placement.side == Direction3.Top ? colors[1] : colors[0];
            var inner = placement.side == Direction3.Left || placement.side == Direction3.Top ? colors[0] : colors[1];

            var outside = shift(box, placement.widths, -1f);
            var halves = new RectangleQuad(((IEnumerable<CssValue>)placement.widths).Select(RegionPredicates.Instance.HalfWidth).ToArray());
            stroke(shift(shift(outside, placement.widths, 0.5f), halves, -0.5f), halves, outer, Alignment5.Square, BorderStyle4.Miter, 10f, null);
            stroke(shift(shift(outside, placement.widths, 1f), halves, -0.5f), halves, inner, Alignment5.Square, BorderStyle4.Miter, 10f, null);
            return;
        }

        // Two strokes each a third of the width, shifted a third and a full width from the outside
        // position, so their bands sit two thirds of the width apart. Example: width 9 gives two
        // 3-wide strokes 6 apart.
        if (style == Border2.Double)
        {
            var outside = shift(box, placement.widths, -1f);
            var thirds = new RectangleQuad(((IEnumerable<CssValue>)placement.widths).Select(width => width * (CssValue)1 / (CssValue)3f).ToArray());
            stroke(shift(shift(outside, placement.widths, 0.33333334f), thirds, -0.5f), thirds, colors[0], Alignment5.Square, BorderStyle4.Miter, 10f, null);
            stroke(shift(shift(outside, placement.widths, 1f), thirds, -0.5f), thirds, colors[0], Alignment5.Square, BorderStyle4.Miter, 10f, null);
            return;
        }

        // Solid and any style without a branch above, Inset and Outset included, get one
        // full-width stroke from the box shifted by half the width.
        stroke(shift(box, placement.widths, -0.5f), placement.widths, colors[0], Alignment5.Flat, BorderStyle4.Miter, 10f, null);
    }

    /// <summary>
    /// Рисование стороны рамки со скруглёнными углами
    /// </summary>
    private void DrawRoundedEdge(IPropertySet element, BoundingBox box, Border2 style, Color[] colors, float width, Direction3 side)
    {
        // Rounded sides are stroked along the whole traced shape through StrokePath; StrokeActions
        // supplies the trace that builds the outline inset for each stroke.
        var actions = new StrokeActions();
        actions.renderer = this;
        actions.box = box;
        actions.width = width;
        actions.element = element;
        if (style == Border2.Dotted)
        {
            // Dots: a zero dash with a gap of 2 × width and the Round cap. Example: width 3 gives
            // {0, 6}; the caps make each dot 3 across with 3 between dots.
            StrokePath(colors[0], actions.width, Alignment5.Round, BorderStyle4.Miter, 10f, new float[] { 0f, 2f * actions.width }, actions.TraceDotted);
            return;
        }
        if (style == Border2.Dashed)
        {
            // Dashes 3 × width long with gaps of 2 × width; width 2 gives {6, 4}.
            StrokePath(colors[0], actions.width, Alignment5.Flat, BorderStyle4.Miter, 10f, new float[] { 3f * actions.width, 2f * actions.width }, actions.TraceDashed);
            return;
        }
        // Ridge and Groove stroke two half-width paths: TraceInnerHalf and TraceInnerGroove start
        // from element.Transform(0.5f), the others from box, each inset by a quarter of the width.
        if (style == Border2.Ridge)
        {
            var outer = colors[0];
            var inner = colors[1];
            StrokePath(outer, actions.width / 2f, Alignment5.Flat, BorderStyle4.Miter, 10f, null, actions.TraceInnerHalf);
            StrokePath(inner, actions.width / 2f, Alignment5.Flat, BorderStyle4.Miter, 10f, null, actions.TraceOuterHalf);
            return;
        }
        if (style == Border2.Groove)
        {
            // Groove swaps the two colors on Left and Top, as DrawEdge does.
            var outer = side == Direction3.Left || side == Direction3.Top ? colors[1] : colors[0];
            var inner = side == Direction3.Left || side == Direction3.Top ? colors[0] : colors[1];
            StrokePath(outer, actions.width / 2f, Alignment5.Flat, BorderStyle4.Miter, 10f, null, actions.TraceInnerGroove);
            StrokePath(inner, actions.width / 2f, Alignment5.Flat, BorderStyle4.Miter, 10f, null, actions.TraceOuterGroove);
            return;
        }
        // Double: two third-width strokes, one from box and one from
        // element.Transform(0.6666667f), each inset by a sixth of the width.
        if (style == Border2.Double)
        {
            StrokePath(colors[0], actions.width / 3f, Alignment5.Flat, BorderStyle4.Miter, 10f, null, actions.TraceOuterThird);
            StrokePath(colors[0], actions.width / 3f, Alignment5.Flat, BorderStyle4.Miter, 10f, null, actions.TraceInnerThird);
            return;
        }
        // Every other style is one full-width stroke, skipped when the first color has alpha 0.
        if (colors[0].A != 0)
        {
            StrokePath(colors[0], actions.width, Alignment5.Flat, BorderStyle4.Miter, 10f, null, actions.TraceSolid);
        }
    }

    /// <summary>
    /// Overload without insets: all four sides of the polygon use the single width.
    /// </summary>
    private void ClipEdge(bool clipEnabled, Border2 style, float width, Direction3 side, BoundingBox box)
    {
        ClipEdge(clipEnabled, style, width, side, box, null);
    }

    /// <summary>
    /// Ограничить область рисования стороной <paramref name="side"/> рамки
    /// </summary>
    /// <param name="clipEnabled">Включать или выключать контур</param>
    /// <param name="style">Тип линии</param>
    /// <param name="width">Ширина линии</param>
    /// <param name="side">Сторона</param>
    /// <param name="box">Геометрия</param>
    /// <param name="insets">Ширины сторон</param>
    private void ClipEdge(bool clipEnabled, Border2 style, float width, Direction3 side, BoundingBox box, RectangleQuad? insets)
    {
        // Builds a four-point polygon covering one side of the border and then calls
        // session.SetStroke with FillRule3.NonZero. The inner corners come from pickCorner, and
        // offset is the outer line of the side.
        float x = (float)box.GetX();
        float y = (float)box.GetY();
        float boxWidth = (float)box.GetWidth();
        float boxHeight = (float)box.GetHeight();
        float topLeftRy = (float)box.__n1b3d2eed2b3bbfe1e21c9dda().GetSecond();
        float topLeftRx = (float)box.__n1b3d2eed2b3bbfe1e21c9dda().GetFirst();
        float topRightRy = (float)box.__nc4842c970b7b68ea70afaf53().GetSecond();
        float topRightRx = (float)box.__nc4842c970b7b68ea70afaf53().GetFirst();
        float bottomRightRy = (float)box.__n41b88a97985ef0a9922beec9().GetSecond();
        float bottomRightRx = (float)box.__n41b88a97985ef0a9922beec9().GetFirst();
        float bottomLeftRy = (float)box.GetBottomLeft().GetSecond();
        float bottomLeftRx = (float)box.GetBottomLeft().GetFirst();
        // With insets each side uses its own width; without them all four take width. Example: box
        // at x 0, y 0, width 100, no radii, left 4, top 2, right 6 on the Top side gives start (4,
        // 2) and end (−6, 2), so the points are (100, 0), (0, 0), (4, 2), (94, 2).
        float topWidth = insets.HasValue ? (float)insets.Value.__nb2e6b665abde0b73fbe2659e() : width;
        float rightWidth = insets.HasValue ? (float)insets.Value.Right() : width;
        float bottomWidth = insets.HasValue ? (float)insets.Value.Bottom() : width;
        float leftWidth = insets.HasValue ? (float)insets.Value.Left() : width;

        // Returns the radius pair only when both radii exceed the matching insets in magnitude;
        // otherwise the insets are used for both coordinates. Example: radii (10, 1) with insets
        // (4, 2) fail the second test and give (4, 2).
        Func<float, float, float, float, Tuple<PointF, bool>> pickCorner = (radiusX, radiusY, insetX, insetY) =>
        {
            if (Math.Abs(radiusX) > Math.Abs(insetX))
                if (Math.Abs(radiusY) > Math.Abs(insetY))
                    return Tuple.Create(new PointF(radiusX, radiusY), true);

            return Tuple.Create(new PointF(insetX, insetY), false);
        };

        float startX = 0f, startY = 0f;
        float endX = 0f, endY = 0f;
        float offset = 0f;

        // For each side, start and end are the inner-corner offsets at its two ends, and offset is
        // its outer line: y for Top, x + width for Right, y + height for Bottom, x for Left.
        if (side == Direction3.Top)
        {
            var start = pickCorner(topLeftRy, topLeftRx, leftWidth, topWidth);
            startX = start.Item1.X;
            startY = start.Item1.Y;
            var end = pickCorner(-topRightRy, topRightRx, -rightWidth, topWidth);
            endX = end.Item1.X;
            endY = end.Item1.Y;
            offset = y;
        }
        else if (side == Direction3.Right)
        {
            var start = pickCorner(-topRightRy, topRightRx, -rightWidth, topWidth);
            startX = start.Item1.X;
            startY = start.Item1.Y;
            var end = pickCorner(-bottomRightRy, -bottomRightRx, -rightWidth, -bottomWidth);
            endX = end.Item1.X;
            endY = end.Item1.Y;
            offset = x + boxWidth;
        }
        else if (side == Direction3.Bottom)
        {
            var start = pickCorner(bottomLeftRy, -bottomLeftRx, leftWidth, -bottomWidth);
            startX = start.Item1.X;
            startY = start.Item1.Y;
            var end = pickCorner(-bottomRightRy, -bottomRightRx, -rightWidth, -bottomWidth);
            endX = end.Item1.X;
            endY = end.Item1.Y;
            offset = y + boxHeight;
        }
        else if (side == Direction3.Left)
        {
            var start = pickCorner(topLeftRy, topLeftRx, leftWidth, topWidth);
            startX = start.Item1.X;
            startY = start.Item1.Y;
            var end = pickCorner(bottomLeftRy, -bottomLeftRx, leftWidth, -bottomWidth);
            endX = end.Item1.X;
            endY = end.Item1.Y;
            offset = x;
        }

        // Horizontal sides: the path runs from the far end of the outer line to its near end, then
        // in to the start corner and across to the end corner; each step first undoes the previous
        // offset and then adds the next one.
        if (side == Direction3.Top || side == Direction3.Bottom)
        {
            float px = x + boxWidth;
            float py = offset;
            session.MoveTo(new PointF(px, py));
            px -= boxWidth;
            session.LineTo(new PointF(px, py));
            px += startX;
            py += startY;
            session.LineTo(new PointF(px, py));
            px += -startX + boxWidth + endX;
            py += -startY + endY;
            session.LineTo(new PointF(px, py));
            session.__n503909506a0734acbabc1e86();
        }
        else if (side == Direction3.Left || side == Direction3.Right)
        {
            // Vertical sides follow the same walk, running down the outer line instead of across
            // it.
            float px = offset;
            float py = y + boxHeight;
            session.MoveTo(new PointF(px, py));
            py -= boxHeight;
            session.LineTo(new PointF(px, py));
            px += startX;
            py += startY;
            session.LineTo(new PointF(px, py));
            px += -startX + endX;
            py += -startY + boxHeight + endY;
            session.LineTo(new PointF(px, py));
            session.__n503909506a0734acbabc1e86();
        }

        // Called once after either branch, so the rule applies to the polygon just built.
        session.SetStroke(FillRule3.NonZero);
    }

    /// <summary>
    /// Рисование контура
    /// </summary>
    /// <param name="color">Цвет контура</param>
    /// <param name="width">Ширина линии</param>
    /// <param name="cap">Окончание линии</param>
    /// <param name="join">Соединение линий</param>
    /// <param name="miterLimit">Предел острия соединения</param>
    /// <param name="dashes">Длины штрихов и промежутков</param>
    /// <param name="trace">Построение пути</param>
    private void StrokePath(Color color, float width, Alignment5 cap, BorderStyle4 join, float miterLimit, float[] dashes, Action trace)
    {
        //контур
        session.GetGraphics().EndPoint(GetFactory().__na1d592ceb34838066fa0aa43(ScaleColor(color)));

        // The color set just above passes through ScaleColor, so the stroke carries the current
        // opacity product; width, miterLimit, join, cap and the dash array are all set before the
        // path exists.
        session.GetGraphics().Width(width);

        session.GetGraphics().Height(miterLimit);

        session.GetGraphics().Border(join);

        // A null dash array becomes empty, which the solid-stroke callers rely on.
        if (dashes == null)
            dashes = new float[] { };
        session.GetGraphics().__n7f5feca6ff25b5cda0a6a277(cap);
        session.GetGraphics().Weights(dashes);

        // The trace delegate adds the path only after every stroke setting is in place;
        // session.ClosePath follows it.
        trace();

        session.ClosePath();
    }

    internal float CurrentScale()
    {
        // Example: entries 0.5 and 0.8 give 1 × 0.5 × 0.8 = 0.4. The Count check only skips
        // Aggregate for the empty case, which would also yield 1.
        return opacityStack.Count > 0 ? opacityStack.Aggregate(1f, RegionPredicates.Instance.Multiply) : 1f;
    }

    internal IGraphicsContext GetFactory() => factory;
    private void SetFactory(IGraphicsContext graphics) {
        factory = graphics;
    }

    private static void ToHsv(Color color, out double hue, out double saturation, out double value)
    {
        // Value is the largest channel over 255 and saturation is 1 − min / max, or 0 for black;
        // hue is Color.GetHue in degrees. Example: (200, 100, 50) gives hue 20, saturation 0.75
        // and value about 0.784.
        int max = Math.Max(color.R, Math.Max(color.G, color.B));
        int min = Math.Min(color.R, Math.Min(color.G, color.B));

        hue = color.GetHue();
        saturation = (max == 0) ? 0.0 : 1d - (1d * min / max);
        value = max / 255d;
    }

    private static Color FromHsv(int alpha, double hue, double saturation, double value)
    {
        int v, p, q, t;

        // Hue / 60 picks one of six sectors and fraction is the position inside it; v, p, q and t
        // are the channel levels, rounded by Convert.ToInt32 with ties to even. The % 6 keeps a
        // hue of exactly 360 in sector 0.
        int sector = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
        double fraction = hue / 60 - Math.Floor(hue / 60);

        value = value * 255;
        v = Convert.ToInt32(value);
        p = Convert.ToInt32(value * (1 - saturation));
        q = Convert.ToInt32(value * (1 - fraction * saturation));
        t = Convert.ToInt32(value * (1 - (1 - fraction) * saturation));

        // Example: hue 20, saturation 0.6, value 0.5229 gives sector 0, fraction 1/3, v 133, p 53
        // and t 80, so the result is (133, 80, 53).
        if (sector == 0)
            return Color.FromArgb(alpha, v, t, p);
        else if (sector == 1)
            return Color.FromArgb(alpha, q, v, p);
        else if (sector == 2)
            return Color.FromArgb(alpha, p, v, t);
        else if (sector == 3)
            return Color.FromArgb(alpha, p, q, v);
        else if (sector == 4)
            return Color.FromArgb(alpha, t, p, v);
        else
            return Color.FromArgb(alpha, v, p, q);
    }

    /// <summary>
    /// Divides value by 1.5 and saturation by 1.25, keeping hue and alpha. Example: (200, 100, 50)
    /// goes to value 0.5229 and saturation 0.6, which FromHsv turns into (133, 80, 53).
    /// </summary>
    private static Color Darken(Color color)
    {
        double hue, saturation, value;
        ToHsv(color, out hue, out saturation, out value);
        value = value / 1.5;
        saturation = saturation / 1.25;
        return FromHsv(color.A, hue, saturation, value);
    }

    /// <summary>
    /// Shrinks the distance of value to 1 by a factor of 1.5 and, for colored input, the distance
    /// of saturation to 1 by 1.25; a grey keeps saturation 0 and stays grey. Example: value 0.784
    /// becomes about 0.856 and saturation 0.75 becomes 0.8.
    /// </summary>
    private static Color Lighten(Color color)
    {
        double hue, saturation, value;
        ToHsv(color, out hue, out saturation, out value);
        value = 1 - (1 - value) / 1.5;
        if (saturation != 0)
            saturation = 1 - (1 - saturation) / 1.25;
        return FromHsv(color.A, hue, saturation, value);
    }

    /// <summary>
    /// Определение цветов стороны рамки
    /// </summary>
    /// <param name="style">Тип линии</param>
    /// <param name="color">Цвет линии</param>
    /// <param name="side">Сторона</param>
    private static Color[] GetEdgeColors(Border2 style, Color color, Direction3 side)
    {
        // Top and Left count as leading sides. Inset darkens leading sides and lightens trailing
        // ones, Outset the reverse; Groove always returns {Lighten, Darken}, Ridge that order on
        // leading sides and the reverse on trailing ones, and the edge drawers pick outer and
        // inner colors from the pair. Every other style returns the color unchanged in a
        // one-element array.
        bool leading = side == Direction3.Top || side == Direction3.Left;

        if (style == Border2.Inset)
            return new Color[] { leading ? Darken(color) : Lighten(color) };

        if (style == Border2.Outset)
            return new Color[] { leading ? Lighten(color) : Darken(color) };

        if (style == Border2.Groove || style == Border2.Ridge)
        {
            if (leading || style == Border2.Groove)
                return new Color[] { Lighten(color), Darken(color) };
            return new Color[] { Darken(color), Lighten(color) };
        }

        return new Color[] { color };
    }

    /// <summary>
    /// Применение параметров текста <paramref name="metrics"/> к состоянию графики
    /// </summary>
    protected void ApplyStyle(ITextMetrics metrics)
    {
        // Hands three values from metrics to the session's graphics state; ShouldRender calls this
        // with the element's style metrics before asking session.Contains.
        session.GetGraphics().Alignment(new GraphicsStateProxy(metrics.GetFontFamily()));
        session.GetGraphics().Rotation(metrics.GetDescent());
        session.GetGraphics().__nfdecab553bb369c1a78bb996(metrics.GetLineSpacing());
    }

    /// <summary>
    /// Изменение прозрачности цвета
    /// </summary>
    /// <param name="color">Цвет, с необходимостью изменения прозрачности</param>
    /// <returns>Цвет с уже изменённой прозрачностью</returns>
    public Color ScaleColor(Color color)
    {
        // Only alpha is scaled, and the int cast truncates. Example: alpha 255 at scale 0.3 gives
        // 76; red, green and blue stay as they are.
        var scale = CurrentScale();
        if (scale != 1f)
            return Color.FromArgb((int)(color.A * scale), (int)color.R, (int)color.G, (int)color.B);
        return color;
    }

    /// <summary>
    /// Builds a bitmap from the bytes through the factory, gives it the opacity and writes it to a
    /// MemoryStream with ImageFormat3.Png and 100; the bitmap is disposed before the bytes are
    /// read, and the result is always tagged Png whatever the input format was.
    /// </summary>
    private Tuple<byte[], ImageFormat3> ApplyOpacity(byte[] image, float opacity)
    {
        using (var stream = new MemoryStream())
        {
            using (var bitmap = GetFactory().__nbb1d54927981b628e888187c(image))
            {
                bitmap.__n589cce89214508b9067420fc(opacity);
                bitmap.__n101fb28ee1131e2b06ae97b7(stream, ImageFormat3.Png, 100);
            }
            // ToArray returns only the bytes of the written PNG, without unused buffer
            // capacity.
            return Tuple.Create(stream.ToArray(), ImageFormat3.Png);
        }
    }

    /// <summary>
    /// Создать необходимые операторы для отрисовки изображения с учётом текущей прозрачности
    /// </summary>
    /// <param name="image">Изображение в виде последовательности байт</param>
    /// <param name="format">Формат изображения</param>
    /// <param name="bounds">Геометрия изображения</param>
    public void DrawImage(byte[] image, ImageFormat3 format, RectangleF bounds)
    {
        // Opacity other than 1 is written into the pixels, which also changes the format to Png.
        // Example: at scale 0.5 the bytes are re-encoded and format becomes Png.
        var scale = CurrentScale();
        if (scale != 1f)
        {
            var faded = ApplyOpacity(image, scale);
            image = faded.Item1;
            format = faded.Item2;
        }
        // The Image template is set only when no template is active; inside DrawShadow the
        // Graphics template it pushed stays in force.
        var template = PushTemplateIfDefault(BindingTemplate.Image);
        try
        {
            session.DrawBitmap(image, format, bounds);
        }
        finally
        {
            RestoreTemplate(template);
        }
    }

    /// <summary>
    /// Converts through CssValue.FromPercent and ToInt32; DrawLayoutItem applies the same
    /// conversion to its cell size, and FromPixels maps results back to floats when placing shadow
    /// bitmaps.
    /// </summary>
    public static int ToPixels(CssValue value)
    {
        return CssValue.FromPercent((float)value).ToInt32();
    }

    public static float FromPixels(int pixels)
    {
        return (float)CssValue.FromRoundedPercent(pixels);
    }

    /// <summary>
    /// Создать последовательность операторов для отрисовки фона и теней элемента <paramref name="element"/>
    /// </summary>
    private void DrawBackground(IPropertySet element)
    {
        // Paint order: shadows whose GetClosed() is false, then the fill of element.Sheet(), then
        // shadows whose GetClosed() is true. Both lists are reversed, so the first listed shadow
        // in each group is painted last and ends up on top.
        var geometry = new NodeGeometry();
        var shadows = element.Style().dxyf();
        if (shadows.Any() == false)
        {
            FillOutline(element.Sheet());
            return;
        }

        // Pixel rectangle of the element from Pivot, Margin, Stretch and Offset; every shadow
        // bitmap is placed relative to it.
        var bounds = new Rectangle(
            ToPixels(element.Pivot()),
            ToPixels(element.Margin()),
            ToPixels(element.Stretch()),
            ToPixels(element.Offset()));

        // The box is taken with all four values at Initial; offsetBox moves its edges by a spread
        // and converts it to pixels through NodeGeometry.
        geometry.box = element.Transform(CssValue.Initial, CssValue.Initial, CssValue.Initial, CssValue.Initial);
        Func<CssValue, BoundingBox> offsetBox = geometry.ExpandToPixels;

        foreach (var shadow in shadows.Where(RegionPredicates.Instance.IsOuterShadow).Reverse())
            DrawShadow(shadow, bounds, offsetBox);//тень позади

        FillOutline(element.Sheet());

        foreach (var shadow in shadows.Where(entry => entry.GetClosed()).Reverse())
            DrawShadow(shadow, bounds, offsetBox);//тень сверху
    }

    private void DrawShadow(PointStyleSet.StyleEntry shadow, Rectangle bounds, Func<CssValue, BoundingBox> offsetBox)
    {
        // Blur, spread and offsets are converted to pixels once and used both to build the bitmap
        // and to place it.
        int blur = ToPixels(shadow.GetPointC());
        int spread = ToPixels(shadow.GetPointD());
        int offsetX = ToPixels(shadow.GetPointA());
        int offsetY = ToPixels(shadow.GetPointB());

        // For shadows whose GetClosed() is true the box edges move by −spread instead of Initial;
        // a null bitmap from ShadowRenderer means this shadow draws nothing.
        var bitmap = ShadowRenderer.CreateShadowBitmap(bounds,
            offsetBox(shadow.GetClosed() ? (CssValue)(-1) * shadow.GetPointD() : CssValue.Initial),
            blur, spread, shadow.GetColor(), offsetX, offsetY, shadow.GetClosed(), GetFactory());

        if (bitmap == null)
            return;

        using (bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.__n101fb28ee1131e2b06ae97b7(stream, ImageFormat3.Png, 100);

                // The bitmap starts blur + spread before the element and is then shifted by the
                // offset. Example: X 100, blur 5, spread 3, offset 4 gives x 96.
                var x = bounds.X - blur - spread + offsetX;
                var y = bounds.Y - blur - spread + offsetY;

                var area = new RectangleF(FromPixels(x),
                    FromPixels(y),
                    FromPixels(bitmap.GetWidth()),
                    FromPixels(bitmap.GetHeight()));

                // With the Graphics template pushed here, DrawImage keeps it, since
                // PushTemplateIfDefault only acts when no template is set.
                var template = PushTemplate(BindingTemplate.Graphics);
                try
                {
                    DrawImage(stream.ToArray(), ImageFormat3.Png, area);
                }
                finally
                {
                    RestoreTemplate(template);
                }
            }
        }
    }

    /// <summary>
    /// The default fill clips to the outline's children; RenderPage passes false instead.
    /// </summary>
    private void FillOutline(IOutlineNode outline)
    {
        FillOutline(outline, true);
    }

    /// <summary>
    /// Создать последовательность операторов для закрашивания области
    /// </summary>
    /// <param name="outline">Область, что рисовать</param>
    /// <param name="clip">Ограничивать ли рисование дочерними областями</param>
    private void FillOutline(IOutlineNode outline, bool clip)
    {
        // A null outline or empty bounds draws nothing and pushes no template.
        if (outline == null)
            return;
        var bounds = outline.GetBounds();
        if (bounds.IsEmpty)
        {
            return;
        }
        var template = PushTemplate(BindingTemplate.Graphics);
        try
        {
            session.BeginPage();

            // Every non-empty child adds its shape; Sum forces the whole Select to run, so all
            // shapes are in the path before SetStroke, which is called only when at least one
            // child added something.
            if (clip)
                if (outline.GetChildren().Where(RegionPredicates.Instance.IsNotEmpty).Select(TryAddShapePath).Select(RegionPredicates.Instance.ToCount).Sum() > 0)
                {
                    session.SetStroke(FillRule3.NonZero);
                }

            // The fill color is painted over the full bounds inside its own BeginPage/EndPage
            // pair, skipped when alpha is 0, with ScaleColor applying the current opacity.
            Color color = outline.GetColor();
            if (color.A > 0)
            {
                session.BeginPage();
                session.GetGraphics().StartPoint(GetFactory().__na1d592ceb34838066fa0aa43(ScaleColor(color)));
                session.AddRectangle(bounds);
                session.SetFill(FillRule3.NonZero);
                session.EndPage();
            }

            // Layout items are drawn in reverse order, so the first item from GetItems is painted
            // last; each receives the owner's options and the fill bounds.
            foreach (var item in Enumerable.Reverse((IEnumerable<ElementLayout>)outline.GetItems()))
                DrawLayoutItem(item, outline.GetOwner(), bounds);
            session.EndPage();
        }
        finally
        {
            RestoreTemplate(template);
        }
    }

    private IEnumerable<RectangleF> GetOutlineRegions(IOutlineNode outline) => GetOutlineRegions(outline, true);

    /// <summary>
    /// Region twin of FillOutline: the bounds when the color is visible, plus each layout item's
    /// region.
    /// </summary>
    private IEnumerable<RectangleF> GetOutlineRegions(IOutlineNode outline, bool clip)
    {
        var source = new RegionSource();
        source.renderer = this;
        source.outline = outline;
        if (source.outline == null)
            return new RectangleF[0];
        IEnumerable<RectangleF> regions = new RectangleF[0];
        if (source.outline.GetColor().A > 0)
        {
            regions = new[] { source.outline.GetBounds() };
        }
        regions = regions.Concat(((IEnumerable<ElementLayout>)source.outline.GetItems()).SelectMany(source.GetItemRegions));
        // With clip, the regions are intersected with each non-empty child box and empty results
        // are dropped, one copy per box; with no such boxes the result is empty.
        if (clip)
        {
            var clipSource = new ClipRegionSource();
            clipSource.source = source;
            var boxes = clipSource.source.outline.GetChildren().Where(RegionPredicates.Instance.IsNotEmptyBox);
            // ToArray fixes the regions once, so clipping against several boxes does not rerun the
            // item queries.
            clipSource.regions = regions.ToArray();
            regions = boxes.SelectMany(clipSource.ClipToBox);
        }

        return regions;
    }

    /// <summary>
    /// Example: a 50 × 0 rectangle comes back as 50 × 0.0001.
    /// </summary>
    private static RectangleF EnsureNonEmpty(RectangleF rectangle)
    {
        // width or height of 0 causes some renderers to not draw the element.
        if (rectangle.Width == 0)
            rectangle.Width = 0.0001f;
        if (rectangle.Height == 0)
            rectangle.Height = 0.0001f;
        return rectangle;
    }

    /// <summary>
    /// Отрисовка фонового изображения области (однократно или мозаикой)
    /// </summary>
    private void DrawLayoutItem(ElementLayout item, RenderOptions9 options, RectangleF area)
    {
        // Paints one background layer, either as a single translated render or as a tiled pattern
        // filling area; the Graphics template is restored in finally on both paths.
        var template = PushTemplate(BindingTemplate.Graphics);
        try
        {
            float areaWidth = area.Width;
            float areaHeight = area.Height;
            float areaX = area.X;
            float areaY = area.Y;
            var bounds = item.GetBounds();
            float boundsX = bounds.X;
            float boundsY = bounds.Y;
            float boundsWidth = bounds.Width;
            float boundsHeight = bounds.Height;

            var origin = item.GetOrigin();
            var originX = origin.X;
            var originY = origin.Y;
            var horizontal = item.GetPrimaryPart();
            var vertical = item.GetSecondaryPart();

            var size = item.GetSize();
            var tileWidth = size.Width;
            var tileHeight = size.Height;
            // No repeat on either axis: translate to bounds + origin and render the item straight
            // into the session at its own size.
            if (horizontal == LayoutInfo.NoRepeat && vertical == LayoutInfo.NoRepeat)
            {
                session.BeginPage();
                session.GetGraphics().__nabce061c864cc142180ba4b9(((IGraphicsFactory)GetFactory()).SetMatrix(1f, 0f, 0f, 1f, boundsX + originX, boundsY + originY));
                item.Render(this, session, tileWidth, tileHeight, options);
                session.EndPage();
                return;
            }

            float cellWidth;
            float cellHeight;

            // Per axis: NoRepeat keeps one tile and narrows the fill area to that tile; Repeat and
            // Round keep the tile size as the cell; any other value spaces the tiles across
            // bounds.
            if (horizontal == LayoutInfo.NoRepeat)
            {
                cellWidth = tileWidth;
                areaX = boundsX + originX;
                areaWidth = tileWidth;
            }
            else if (horizontal == LayoutInfo.Repeat || horizontal == LayoutInfo.Round)
            {
                cellWidth = tileWidth;
            }
            else
            {
                // Spacing: with at least two whole tiles the cell is stretched so the last tile
                // ends at the far edge, and origin is reset to 0. Example: bounds 100 and tile 30
                // give count 3 and cell (100 − 30) / 2 = 35, so tiles start at 0, 35 and 70. Fewer
                // than two tiles fall back to the tile size.
                int count = (int)Math.Floor((double)(boundsWidth / tileWidth));
                if (count >= 2)
                {
                    cellWidth = (boundsWidth - tileWidth) / (count - 1);
                    originX = 0f;
                }
                else
                    cellWidth = tileWidth;
            }

            // The vertical axis follows the same three cases with heights.
            if (vertical == LayoutInfo.NoRepeat)
            {
                cellHeight = tileHeight;
                areaY = boundsY + originY;
                areaHeight = tileHeight;
            }
            else if (vertical == LayoutInfo.Repeat || vertical == LayoutInfo.Round)
            {
                cellHeight = tileHeight;
            }
            else
            {
                int count = (int)Math.Floor((double)(boundsHeight / tileHeight));
                if (count >= 2)
                {
                    cellHeight = (boundsHeight - tileHeight) / (count - 1);
                    originY = 0f;
                }
                else
                    cellHeight = tileHeight;
            }

            // The cell, not the tile, sets the bitmap size; when spacing stretches the cell the
            // bitmap is larger than the tile, and the difference becomes the space between
            // repeats.
            var pixelWidth = CssValue.FromPercent(cellWidth).ToInt32();
            var pixelHeight = CssValue.FromPercent(cellHeight).ToInt32();

            byte[] tile;
            using (var bitmap = GetFactory().__n44b0d9878f7db06937c46a4e(pixelWidth, pixelHeight))
            {
                item.Render(this, bitmap, tileWidth, tileHeight, options);

                using (var stream = new MemoryStream())
                {
                    bitmap.__n101fb28ee1131e2b06ae97b7(stream, ImageFormat3.Png, 100);
                    tile = stream.ToArray();
                }
            }

            // The tile bytes get the current opacity here because they never pass through
            // DrawImage.
            session.BeginPage();

            if (CurrentScale() != 1f)
                tile = ApplyOpacity(tile, CurrentScale()).Item1;

            // The pattern is built from the tile bytes with TileMode.Tile and the factory's
            // current matrix and receives bounds + origin; the fill itself is the area rectangle,
            // which NoRepeat axes narrowed to one tile.
            var pattern = ((IGraphicsFactory)GetFactory()).__nb77562259354efed61063d8c(tile);
            pattern.__n3759e26a94a68c97a89947da(TileMode.Tile);
            pattern.__ndc60340add2c37714860698c(float.MinValue);
            pattern.__nb0ba91c9bc743712cb46f03d(((IGraphicsFactory)GetFactory()).GetMatrix());
            pattern.__na0ef88c7ca4db1dd46be65a3().CurveTo(boundsX + originX, boundsY + originY);
            pattern.__na0ef88c7ca4db1dd46be65a3().LineTo(0.75f, 0.75f);

            session.GetGraphics().StartPoint(pattern);

            session.AddRectangle(new RectangleF(areaX, areaY, areaWidth, areaHeight));
            session.SetFill(FillRule3.NonZero);
            session.EndPage();
        }
        finally
        {
            RestoreTemplate(template);
        }
    }

    /// <summary>
    /// Region twin of DrawLayoutItem: a single tile rectangle when neither axis repeats, otherwise
    /// the whole area, even where one axis is NoRepeat.
    /// </summary>
    private IEnumerable<RectangleF> GetLayoutItemRegions(ElementLayout item, RectangleF area)
    {
        var boundsX = item.GetBounds().X;
        var boundsY = item.GetBounds().Y;

        var origin = item.GetOrigin();
        var originX = origin.X;
        var originY = origin.Y;

        var horizontal = item.GetPrimaryPart();
        var vertical = item.GetSecondaryPart();

        var size = item.GetSize();
        var tileWidth = size.Width;
        var tileHeight = size.Height;

        if (horizontal == LayoutInfo.NoRepeat && vertical == LayoutInfo.NoRepeat)
        {
            return new[] { new RectangleF(boundsX + originX, boundsY + originY, tileWidth, tileHeight) };
        }

        return new[] { new RectangleF(area.X, area.Y, area.Width, area.Height) };
    }

    /// <summary>
    /// Отрисовка фона строк и ячеек таблицы
    /// </summary>
    /// <param name="table">Таблица</param>
    /// <param name="clip">Ограничивать ли рисование</param>
    private void DrawTableBackgrounds(FlowContainer2 table, bool clip)
    {
        // Header groups from GetChildren4 and their parts are painted first, then each section,
        // row, row rectangles and cells, so later items are painted over earlier ones.
        foreach (IPropertySet header in table.GetChildren4())
        {
            DrawBackground(header);
            foreach (IPropertySet part in header.Parts())
                DrawBackground(part);
        }
        foreach (IPropertySet section in table.Parts())
        {
            DrawBackground(section);
            foreach (IPropertySet row in section.Parts())
            {
                DrawBackground(row);
                DrawRowRectangles(table, row);
                foreach (IExtendedWriter cell in row.Parts())
                {
                    // A cell gets its own background when the table uses ColorInfo.Collapse, its
                    // dxzk value is default, or IsEnabled4 is false.
                    if (table.Style().dyag() == ColorInfo.Collapse || cell.Style().dxzk() == default || !cell.IsEnabled4())
                        DrawBackground(cell);
                }
            }
        }
    }

    /// <summary>
    /// Закрашивание прямоугольников таблицы, лежащих на верхней границе строки
    /// </summary>
    /// <param name="table">Таблица</param>
    /// <param name="row">Строка таблицы</param>
    private void DrawRowRectangles(FlowContainer2 table, IPropertySet row)
    {
        // Transparent entries are skipped and only rectangles whose top matches this row's top are
        // passed to bipa with their color, so each rectangle is handled with the row it starts on.
        if (table.GetRectangles() == null || table.GetRectangles().Count == 0)
            return;
        foreach (var entry in table.GetRectangles())
        {
            var color = entry.Value;
            if (color.A == 0) continue;
            if (IsOnRowTop(entry.Key, row))
                bipa(entry.Key, entry.Value);
        }
    }

    private static bool IsOnRowTop(RectangleF rectangle, IPropertySet row)
    {
        // Tolerance 0.01: a top of 10.004 matches a row at 10, while 10.02 does not.
        return Math.Abs(rectangle.Top - (float)row.__nd5cdef89743329e16fdd38af()) < 0.01f;
    }

    /// <summary>
    /// Получить области заголовков и строк таблицы
    /// </summary>
    private IEnumerable<RectangleF> GetTableCellRegions(FlowContainer2 table)
    {
        // Collects the Sheet regions of headers, their parts, sections, rows and the cells that
        // pass the DrawTableBackgrounds test; row rectangles are not included.
        var collector = new RegionCollector();
        collector.renderer = this;
        collector.table = table;
        return ((IEnumerable<IPropertySet>)collector.table.GetChildren4()).SelectMany(collector.GetHeaderRegions)
            .Concat(((IEnumerable<IPropertySet>)collector.table.Parts()).SelectMany(collector.GetRowRegions));
    }

    /// <summary>
    /// Создаёт последовательность операторов для отрисовки элемента
    /// </summary>
    private void RenderElement(IPropertySet element, bool clip, TextLayoutEngine3 engine)
    {
        // Layout wrappers go whole to bipn and skip the ShouldRender test.
        if (element is LayoutBuilder.LayoutWrapper wrapper)
        {
            var node = wrapper.GetNode();
            bipn(node, clip, engine);
            return;
        }

        // When ShouldRender says no, nothing is drawn, not even the background.
        if (ShouldRender(element) == false)
            return;

        // Background before borders, so borders are painted on top.
        DrawBackground(element);
        DrawBorders(element, clip);

        // Comment and range elements are containers: style-setting parts go to bipe and anything
        // else recurses here.
        if (element is CommentWrapper || element is IRangeSettings)
        {
            foreach (var part in element.Parts())
                if (part is IStyleSettings settings)
                    bipe(settings, clip, engine);
                else
                    RenderElement(part, clip, engine);
        }
        else
        {
            // Printable elements get ApplyFloodValues before bipr; anything else must implement
            // IStyleSettings, or the cast throws InvalidCastException.
            if (element is IPrintable printable)
            {
                FilterLengthExtensions.ApplyFloodValues(element);
                bipr(printable, clip, engine);
                return;
            }
            bipe((IStyleSettings)element, clip, engine);
        }
    }

    /// <summary>
    /// Определить области текста элемента <paramref name="element"/>
    /// </summary>
    private IEnumerable<RectangleF> GetTextRegions(IPropertySet element, TextLayoutEngine3 engine)
    {
        // Region twin of RenderElement, without the ShouldRender test and without background or
        // borders; IPageSource elements are also walked as containers here.
        var context = new RenderContext();
        context.engine = engine;
        context.renderer = this;
        if (element is LayoutBuilder.LayoutWrapper wrapper)
        {
            var node = wrapper.GetNode();
            return bipo(node, context.engine);
        }

        if (element is CommentWrapper || element is IRangeSettings || element is IPageSource)
        {
            var adapter = new RegionAdapter();
            adapter.context = context;
            // heightOf supplies the height for style-setting parts, taken from the context's bisx.
            adapter.heightOf = adapter.context.bisx;
            return ((IEnumerable<IPropertySet>)element.Parts()).SelectMany(adapter.GetRegions);
        }

        if (element is IPrintable printable)
        {
            FilterLengthExtensions.ApplyFloodValues(element);
            return GetBoxRegions(printable, context.engine);
        }

        // Elements matching no case contribute no regions.
        return new RectangleF[0];
    }

    /// <summary>
    /// Подчёркивание текста одной линией
    /// </summary>
    private void DrawUnderline(IStyleSettings text, float offset, float width, bool clip, Color color)
    {
        // Strokes one horizontal line starting at Horizontal() and running Front() units, at the
        // element top plus offset, with the given color and width.
        var template = PushTemplate(BindingTemplate.Graphics);
        try
        {
            session.BeginPage();
            session.GetGraphics().EndPoint(GetFactory().__na1d592ceb34838066fa0aa43(ScaleColor(color)));
            session.GetGraphics().Width(width);
            session.GetGraphics().Height(10f);
            float x = (float)text.Horizontal();
            float y = (float)text.__nd5cdef89743329e16fdd38af() + offset;
            session.MoveTo(new PointF(x, y));
            x += (float)text.Front();
            session.LineTo(new PointF(x, y));
            session.ClosePath();
            session.EndPage();
        }
        finally
        {
            RestoreTemplate(template);
        }
    }

    /// <summary>
    /// Подчёркивание текста с просветами в местах выносных элементов глифов
    /// </summary>
    /// <param name="text">Текст</param>
    /// <param name="offset">Смещение линии от верха текста</param>
    /// <param name="width">Толщина линии</param>
    /// <param name="clip">Ограничивать ли рисование</param>
    /// <param name="color">Цвет линии</param>
    private void DrawUnderlineWithGaps(IStyleSettings text, float offset, float width, bool clip, Color color)
    {
        // Finds where glyph outlines cross the underline band, turns each crossing into a gap, and
        // strokes the underline only between gaps; with no crossings it falls back to
        // DrawUnderline.
        float x = (float)text.Horizontal();
        float baseline = (float)text.__nd5cdef89743329e16fdd38af() + (float)text.__n01add2a0381bbdf4813258ed().Value;
        float lineY = (float)text.__nd5cdef89743329e16fdd38af() + offset;
        // lineArea is the band the underline occupies: Front() long and as tall as the line width.
        var lineArea = new RectangleF(x, lineY, (float)text.Front(), width);

        var gaps = new List<FloatPoint>();

        var defaultMetrics = text.Style().dykg();

        foreach (var segment in text.GetTabStops())
        {
            // Segments without their own style use the element's metrics.
            var metrics = segment.GetStyle() ?? defaultMetrics;
            var descent = metrics.GetDescent();
            // Each gap is widened by 4% of the GetDescent value on both sides, but never by less
            // than 1. Example: 50 gives 2 and 10 gives 1.
            var margin = Math.Max(1f, descent * 0.04f);

            // scale is the GetDescent value divided by a family value and is passed along with the
            // glyph outline.
            var scale = descent / metrics.GetFontFamily().__n17fa4039157d324f62ed258a();

            // Only glyphs that CharClass.hakw rejects, that are not '_' and whose family flag is
            // false are tested; the rest never create a gap.
            if (CharClass.hakw(segment.GetCode()) == false && segment.GetCode() != '_'
                && metrics.GetFontFamily().__n13e414e981d791314852d3e3() == false)
            {
                var intersections = new PathBuilder9(lineArea, x, baseline);

                metrics.GetFontFamily().__n949537682f97fb16e03cc252(segment.GetKind()).__n5bb7347a6377ebe902f20914((IPathSink)intersections, scale);

                if (intersections.GetSegments().Count > 0)
                {
                    // A gap runs from the smallest X to the largest Y of the crossing segments,
                    // widened by margin on each side.
                    var start = intersections.GetSegments().Min(RegionPredicates.Instance.GetPointX);
                    var end = intersections.GetSegments().Max(point => point.GetY());
                    gaps.Add(new FloatPoint(start - margin, end + margin));
                }
            }
            // The pen advances by GetScaleX() + GetScaleY() of every segment, tested or not.
            x += segment.GetScaleX() + segment.GetScaleY();
        }

        if (gaps.Count == 0) {
            DrawUnderline(text, offset, width, clip, color);
            return;
        }

        //Отчеркивание текста
        var template = PushTemplate(BindingTemplate.Graphics);
        try
        {
            session.BeginPage();
            session.GetGraphics().EndPoint(GetFactory().__na1d592ceb34838066fa0aa43(ScaleColor(color)));
            session.GetGraphics().Width(width);
            session.GetGraphics().Height(10f);

            var cursor = lineArea.Left;
            var lineEnd = lineArea.Right;
            session.MoveTo(new PointF(cursor, lineY));
            foreach (var gap in gaps) {
                if (cursor <= gap.GetX()) {
                    //отрезок до просвета
                    session.MoveTo(new PointF(cursor, lineY));
                    session.LineTo(new PointF(gap.GetX(), lineY));
                    session.ClosePath();
                }
                cursor = gap.GetY();
            }

            if (cursor < lineEnd) {
                //отрезок после последнего просвета
                session.MoveTo(new PointF(cursor, lineY));
                session.LineTo(new PointF(lineEnd, lineY));
                session.ClosePath();
            }

            session.EndPage();
        }
        finally
        {
            RestoreTemplate(template);
        }
    }

    /// <summary>
    /// Создаёт последовательность операторов для отрисовки границ элемента
    /// </summary>
    private void DrawElementBorders(IPropertySet element, bool clip)
    {
        // Paints the element background first, then borders; tables add cell backgrounds, and
        // their border model decides the rest.
        DrawBackground(element);

        if (element is FlowContainer2 table)
        {
            DrawTableBackgrounds(table, clip);

            // Separate model: the table's own border, then every cell that passes the dxzk /
            // IsEnabled4 test draws its own borders.
            if (element.Style().dyag() == ColorInfo.Separate)
            {
                DrawBorders(element, clip);

                foreach (IPropertySet section in element.Parts())
                {
                    foreach (IPropertySet row in section.Parts())
                    {
                        foreach (IExtendedWriter cell in row.Parts())
                        {
                            if (cell.Style().dxzk() == default || !cell.IsEnabled4())
                                DrawBorders(cell, clip);
                        }
                    }
                }
            }
            else
            {
                // Collapsed model: the shared grid edges replace the table and cell borders, and
                // the method returns.
                DrawGridEdges(table, clip);
                return;
            }
        }
        else
            DrawBorders(element, clip);
    }

    /// <summary>
    /// Определить области границ элемента <paramref name="element"/>
    /// </summary>
    private IEnumerable<RectangleF> GetElementBorderRegions(IPropertySet element)
    {
        // Region twin of DrawElementBorders: sheet regions, table cell regions, then either own
        // and cell border regions or grid edge regions.
        var regions = GetOutlineRegions(element.Sheet());

        if (element is FlowContainer2 table)
        {
            regions = regions.Concat(GetTableCellRegions(table));

            if (element.Style().dyag() == ColorInfo.Separate)
            {
                var withOwn = regions.Concat(GetBorderRegions(element));

                regions = withOwn.Concat(
                    ((IEnumerable<IPropertySet>)element.Parts())
                    .SelectMany(RegionPredicates.Instance.GetParts)
                    .SelectMany(RegionPredicates.Instance.GetRowParts)
                    .Select(RegionPredicates.Instance.CastToWriter)
                    .Where(RegionPredicates.Instance.IsVisibleCell)
                    .SelectMany(RegionPredicates.Instance.GetCellBorderRegions));
            }
            else
                regions = regions.Concat(GetGridEdgeRegions(table));
        }
        else
        {
            regions = regions.Concat(GetBorderRegions(element));
        }

        return regions;
    }

    /// <summary>
    /// Построение списка рёбер сетки таблицы
    /// </summary>
    private List<GridEdge> BuildGridEdges(FlowContainer2 table, IEnumerable<float> heights, IEnumerable<float> widths)
    {
        // Collects the visible lines of a collapsed table as GridEdge tuples: GridLayout maps
        // display rows onto rows of the table's two edge arrays, drops zero-width or transparent
        // entries, and lengthens each line by half the widest line crossing it so the joints are
        // covered.
        var grid = new GridLayout();
        // rowY holds the top of every row across all parts; one more entry after the last closes
        // the grid, so rowY and columnX end with rowCount + 1 and columnCount + 1 lines.
        grid.rowY = ((IEnumerable<IPropertySet>)table.Parts()).SelectMany(RegionPredicates.Instance.GetPartTops).ToList();
        grid.columnX = new List<float>(table.GetShifts());
        grid.rowCount = SequenceHelpers.Count(heights);
        grid.columnCount = SequenceHelpers.Count(widths);
        // Example: shifts {0, 50, 120} and a last width of 30 add 150 as the closing column line.
        grid.columnX.Add(grid.columnX.Last() + widths.Last());
        grid.rowY.Add(grid.rowY.Last() + (CssValue)heights.Last());

        // Item1 of GetLightTable feeds vertical edges and Item2 horizontal edges, both indexed
        // [mapped row][column].
        var lightTable = table.GetLightTable();
        grid.verticalEdges = lightTable.Item1;
        grid.horizontalEdges = lightTable.Item2;

        var parts = table.Parts();
        // The first part's rows count as header rows when it reports IsWriting, and the last
        // part's rows as footer rows when it reports IsReading.
        if (((IStreamWrapper)parts[0]).IsWriting())
            grid.headerRows = parts[0].Parts().Count;
        else
            grid.headerRows = 0;
        int footerRows;
        if (((IStreamWrapper)parts[parts.Count - 1]).IsReading())
            footerRows = parts[parts.Count - 1].Parts().Count;
        else
            footerRows = 0;
        int primaryIndex = table.GetPrimaryIndex();
        grid.rowOffset = table.__nd0efce7d819a704dfe1c4df9();
        // bodyOffset shifts body rows in the edge arrays: primaryIndex minus the header rows, or 0
        // when primaryIndex is 0.
        if (primaryIndex != 0)
            grid.bodyOffset = primaryIndex - grid.headerRows;
        else
            grid.bodyOffset = 0;
        // Sentinels: no header becomes −1 and no footer becomes rowCount + 1, values that MapRow's
        // header and footer tests never reach for rows in range.
        if (grid.headerRows == 0)
            grid.headerRows = -1;
        if (footerRows != 0)
            grid.footerStart = grid.rowCount - footerRows;
        else
            grid.footerStart = grid.rowCount + 1;
        // Example: 10 edge-array rows and rowCount 4 give extraRows 6, so footer row 3 maps to 9,
        // the last entry.
        grid.extraRows = grid.verticalEdges.GetLength(0) - grid.rowCount;
        grid.mapRow = grid.MapRow;
        grid.edges = new List<GridEdge>();
        grid.maxHalfWidth = grid.GetMaxHalfWidth;
        Action<int, int> addVertical = grid.AddVerticalEdge;
        Action<int, int> addHorizontal = grid.AddHorizontalEdge;

        // repeated can suppress horizontal lines: the top line is skipped when Item2 is neither
        // default nor Direction4.End and Item1 equals the mapped row 0; a lower line is skipped
        // when Item2 is neither default nor Start and Item1 equals its mapped row.
        var repeated = table.__nfc81fa5ddec36f41aeb8a74c();
        if (repeated == null || repeated.Item2 == default || repeated.Item2 == Direction4.End || repeated.Item1 != grid.mapRow(0, true))
        {
            foreach (int column in SequenceHelpers.Range(grid.columnCount))
            {
                addHorizontal(column, 0);
            }
        }

        // For each row: the left boundary, then per column the line to its right and the line
        // below it; every candidate still passes the width and alpha filter.
        foreach (int row in SequenceHelpers.Range(grid.rowCount))
        {
            addVertical(0, row);
            foreach (int column in SequenceHelpers.Range(grid.columnCount))
            {
                addVertical(column + 1, row);
                if (repeated == null || repeated.Item2 == default || repeated.Item2 == Direction4.Start || repeated.Item1 != grid.mapRow(row, true))
                    addHorizontal(column, row + 1);
            }
        }

        // Edges are ordered by the first number of their id; List.Sort is not stable, so edges
        // with equal keys come out in no particular order.
        grid.edges.Sort((first, second) => first.Item1.Item1.CompareTo(second.Item1.Item1));

        return grid.edges;
    }

    /// <summary>
    /// Отрисовка рёбер сетки таблицы <paramref name="table"/>
    /// </summary>
    /// <param name="table">Таблица</param>
    /// <param name="clip">Ограничивать ли рисование</param>
    private void DrawGridEdges(FlowContainer2 table, bool clip)
    {
        // Row heights come from every row of every part; with no rows or no column widths nothing
        // is drawn.
        var heights = ((IEnumerable<IPropertySet>)table.Parts()).SelectMany(row => ((IEnumerable<IPropertySet>)row.Parts()).Select(RegionPredicates.Instance.GetHeight));
        var widths = table.GetXOffsets();

        if (!heights.Any() || !ArrayHelper.HasElements(widths))
            return;

        foreach (var edge in BuildGridEdges(table, heights, widths))
        {
            var style = edge.Item2;
            var width = edge.Item3;
            var color = edge.Item4;
            var side = edge.Item5;
            var area = edge.Item6;
            // A Top edge uses its width as the top inset and any other as the left inset, so
            // ClipEdge and DrawEdge see a one-sided border on the edge's zero-height or zero-width
            // rectangle.
            var insets = side == Direction3.Top
                ? new RectangleQuad((CssValue)width, (CssValue)0, (CssValue)0, (CssValue)0)
                : new RectangleQuad((CssValue)0, (CssValue)0, (CssValue)0, (CssValue)width);

            var template = PushTemplate(BindingTemplate.Graphics);
            try
            {
                session.BeginPage();
                ClipEdge(clip, style, width, side, new BoundingBox(area), insets);
                // Grid edges pass no gap, so EdgeDrawer.TraceTop draws the full line.
                DrawEdge(new BoundingBox(area), insets, style, GetEdgeColors(style, color, side), side, null);

                session.EndPage();
            }
            finally
            {
                RestoreTemplate(template);
            }
        }
    }

    /// <summary>
    /// Определить области рёбер сетки таблицы <paramref name="table"/>
    /// </summary>
    private IEnumerable<RectangleF> GetGridEdgeRegions(FlowContainer2 table)
    {
        // Same rows, widths and edge list as DrawGridEdges; each edge becomes its GetEdgeRectangle
        // band through RegionPredicates.GetEdgeRegion, with the default ratio 0.5.
        var heights = ((IEnumerable<IPropertySet>)table.Parts()).SelectMany(RegionPredicates.Instance.GetPartHeights);
        var widths = table.GetXOffsets();

        if (!heights.Any() || !ArrayHelper.HasElements(widths))
        {
            return new RectangleF[0];
        }
        return BuildGridEdges(table, heights, widths).Select(RegionPredicates.Instance.GetEdgeRegion);
    }

    /// <summary>
    /// Отрисовка страницы
    /// </summary>
    public void RenderPage(IPageList page, LayoutBuilder.LayoutSection section, bool clip, TextLayoutEngine3 engine)
    {
        // Section and page sheets are filled without child clipping and the page borders drawn,
        // all before the BeginPage below.
        FillOutline(section.GetElement().Sheet(), false);
        FillOutline(page.__n9d411d0eabcd808ac43d2ca6(), false);
        DrawBorders(page, clip);

        session.BeginPage();

        // Translation by the section's GetWidth/GetHeight applies only when either is non-zero,
        // and a uniform scale only when GetDepth is strictly between 0 and 1.
        if (section.GetWidth() != 0 || section.GetHeight() != 0)
            session.GetGraphics().__nabce061c864cc142180ba4b9(((IGraphicsFactory)GetFactory()).SetMatrix(1, 0, 0, 1, section.GetWidth(), section.GetHeight()));
        if (section.GetDepth() > 0 && section.GetDepth() < 1)
            session.GetGraphics().__nabce061c864cc142180ba4b9(((IGraphicsFactory)GetFactory()).SetMatrix(section.GetDepth(), 0, 0, section.GetDepth(), 0, 0));

        // area starts at Acceleration() on x and 0 on y, with width Stretch() + Friction() and
        // height Velocity2().
        var area = new RectangleF((float)page.Acceleration(),
            0, (float)(page.Stretch() + page.Friction()), (float)page.Velocity2());

        // When the graphics state holds a content path meeting these checks, a clone of it is
        // processed and area is passed through the factory's MultiplyMatrix(...).TransformBounds.
        if (session.GetGraphics().Content() != null && session.GetGraphics().Content().IsOpen() == false && session.GetGraphics().Content().__n0ad23795204addbea8548be0() == true)
        {
            var path = session.GetGraphics().Content().Clone();
            path.__n8877dcad0827f89095e07beb();
            area = ((IGraphicsFactory)GetFactory()).MultiplyMatrix(path).TransformBounds(area);
        }

        var template = PushTemplate(BindingTemplate.Graphics);
        try
        {
            // The page area goes in with EnsureNonEmpty and the NonZero rule under a Graphics
            // template, before the section child is drawn inside the same BeginPage/EndPage pair.
            session.AddRectangle(EnsureNonEmpty(area));
            session.SetStroke(FillRule3.NonZero);
        }
        finally
        {
            RestoreTemplate(template);
        }
        bipn(section.GetChild(), clip, engine);
        session.EndPage();

        // The section itself is handed to bipn only after EndPage.
        bipn(section, clip, engine);
    }

    /// <summary>
    /// Формирует последовательность операторов для контура элемента <paramref name="element"/> и его потомков
    /// </summary>
    private void DrawOutlines(IPropertySet element, bool clip)
    {
        // Elements in skippedElements draw no outline, their children are not visited, and
        // ProcessPending is not called for them.
        if (skippedElements.Contains(element.Style().dxxk()))
            return;

        CssValue width = element.Style().dyfe();
        Color color = element.Style().dyey();
        Border2 style = element.Style().dyfc();

        // The box is enlarged by the outline width: the bottom and left setters lower their values
        // by width and the top and right setters raise theirs.
        var box = element.Transform();
        box.SetBottom(box.GetBottom() - width);
        box.SetLeft(box.__nb2e6b665abde0b73fbe2659e() - width);
        box.SetTop(box.GetTop() + width);
        box.SetRight(box.GetRight() + width);

        // Outlines are drawn only when dxzs is default, the width is not Initial and the color's
        // alpha is above 0; each side gets its own template and BeginPage/EndPage pair as in
        // DrawBorders, with the gap from element.Velocity().
        if (element.Style().dxzs() == default)
        {
            if (width != CssValue.Initial && color.A != 0)
            {
                foreach (Direction3 side in ResourceTables.bhra)
                {
                    var template = PushTemplate(BindingTemplate.Graphics);
                    try
                    {
                        session.BeginPage();
                        ClipEdge(clip, style, (float)width, side, box);
                        DrawEdge(box, new RectangleQuad(width), style, GetEdgeColors(style, color, side), side, element.Velocity());
                        session.EndPage();
                    }
                    finally
                    {
                        RestoreTemplate(template);
                    }
                }
            }
        }

        // Only IContentWriter elements pass the walk to their children, and layout wrappers among
        // them are left out.
        if (element is IContentWriter)
        {
            foreach (var child in element.Parts())
            {
                if (!(child is LayoutBuilder.LayoutWrapper))
                    DrawOutlines(child, clip);
            }
        }
        // After the subtree, ProcessPending marks this element and may complete its ancestors.
        ProcessPending(element);
    }

    /// <summary>
    /// Определяет области контуров элемента <paramref name="element"/> и его потомков
    /// </summary>
    private IEnumerable<RectangleF> GetOutlineBorderRegions(IPropertySet element)
    {
        // Region twin of DrawOutlines: the same skip check, box enlargement and visibility test,
        // each side as a GetEdgeRectangle band; children other than layout wrappers are walked for
        // every element, not only IContentWriter ones.
        var region = new CellRegion();
        region.renderer = this;
        if (skippedElements.Contains(element.Style().dxxk()))
            return new RectangleF[0];

        region.width = element.Style().dyfe();
        var color = element.Style().dyey();

        region.box = element.Transform();
        region.box.SetBottom(region.box.GetBottom() - region.width);
        region.box.SetLeft(region.box.__nb2e6b665abde0b73fbe2659e() - region.width);
        region.box.SetTop(region.box.GetTop() + region.width);
        region.box.SetRight(region.box.GetRight() + region.width);

        IEnumerable<RectangleF> regions = new RectangleF[0];

        if (element.Style().dxzs() == default)
        {
            if (region.width != CssValue.Initial && color.A != 0)
                regions = ((IEnumerable<Direction3>)ResourceTables.bhra).Select(region.GetEdgeRegion);
        }

        var childRegions = ((IEnumerable<IPropertySet>)element.Parts())
            .Where(child => !(child is LayoutBuilder.LayoutWrapper))
            .SelectMany(region.GetChildRegions);

        return regions.Concat(childRegions);
    }

    internal IEnumerable<RectangleF> ClipRegions(IEnumerable<RectangleF> regions, RectangleF bounds)
    {
        // RectangleF.Intersect gives RectangleF.Empty for regions outside bounds, and the IsEmpty
        // filter drops those along with zero-area overlaps.
        var clip = new RectClip();
        clip.bounds = bounds;
        return regions.Select(clip.Intersect).Where(RegionPredicates.Instance.IsNotEmptyRect);
    }

    /// <summary>
    /// Определить области блока <paramref name="layout"/>
    /// </summary>
    private IEnumerable<RectangleF> GetBoxRegions(ILayoutState layout, TextLayoutEngine3 engine)
    {
        // The cast requires layout to also be an IPropertySet.
        var element = (IPropertySet)layout;

        // No regions when dxzs is set or either Front() or Host() is Initial.
        if (element.Style().dxzs() != default || (element.Front() == CssValue.Initial || element.Host() == CssValue.Initial))
            return new RectangleF[0];

        IEnumerable<RectangleF> regions = new RectangleF[0];
        // A first rectangle is added only when layout.GetMatrix() is a LayoutBase; the Delta, Gap,
        // Front, Host rectangle is always added.
        if (layout.GetMatrix() is LayoutBase)
            regions = new[] { new RectangleF((float)element.Horizontal(), (float)element.__nd5cdef89743329e16fdd38af(), (float)element.__n4704115f1cada01a4cd6a830(), (float)element.Floor()) };
        regions = regions.Concat(
            new[] { new RectangleF((float)element.Delta(),
                (float)element.Gap(),
                (float)element.Front(),
                (float)element.Host()) });

        var clip = element.__ne6689d2895cfad0e25ea5105();
        // When the clip box has handles or is non-empty, the rectangles are cut to its bounds
        // through ClipRegions.
        if (clip.HasDefinedHandles() || clip.IsEmpty() == false)
            regions = ClipRegions(regions, new RectangleF((float)clip.GetX(), (float)clip.GetY(), (float)clip.GetWidth(), (float)clip.GetHeight()));

        return regions;
    }

    /// <summary>
    /// Определяет, нужно ли отрисовывать элемент <paramref name="element"/>
    /// </summary>
    public bool ShouldRender(IPropertySet element)
    {
        // The anchor is set before any check and again after session.Contains, since ApplyStyle
        // and AttachOwner run in between.
        ElementState.ElementStateExtensions.SetAnchorElement(session.GetGraphics(), element.Style().dxxk());

        if (skippedElements.Contains(element.Style().dxxk()))
            return false;

        // Quick shortcut. Just trust if the node has been marked as rendered.
        if (element.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffjv) == true)
        {
            return true;
        }

        bool rendered;
        // An element renders only if its Target chain renders; the recursion climbs until it
        // reaches an element that is cached, skipped or has no Target.
        if (element.Target() == null || ShouldRender(element.Target()))
        {
            rendered = true;
            // Only elements without ffjz, with a non-null key whose upper-case tag name lacks the
            // string from StringDecoder2, and that are not ResourceContext4 are tested by
            // session.Contains; the rest count as rendered.
            if (element.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffjz) == false
                && (element.Style().dxxk() != null
                && (element.Style().dxxk().TagName.ToUpper().Contains(StringDecoder2.GetString(1580289953)) == false) && (element is ResourceContext4) == false))
            {
                ApplyStyle(element.Style().dykg());
                ElementState.ElementStateExtensions.AttachOwner(session.GetGraphics(), new ElementStyleAdapter(element));
                // area is the element box from Pivot, Margin, Stretch and Offset; session.Contains
                // decides against it with the graphics state prepared above.
                var area = new RectangleF(
                    element.Pivot().GetFloatValue(),
                    element.Margin().GetFloatValue(),
                    element.Stretch().GetFloatValue(),
                    element.Offset().GetFloatValue());
                rendered = session.Contains(element.Style().dxxk(), area);
                ElementState.ElementStateExtensions.SetAnchorElement(session.GetGraphics(), element.Style().dxxk());
            }
        }
        else
            rendered = false;

        // The result is cached in the element's flags: ffjv for rendered, or ffjw plus an entry in
        // skippedElements for not rendered.
        if (rendered)
        {
            element.Vector2Value().SetFlag(ElementNode5.StyleKeys.ffjv);
            return true;
        }

        skippedElements.Add(element.Style().dxxk());
        element.Vector2Value().SetFlag(ElementNode5.StyleKeys.ffjw);
        return false;
    }

    public void ProcessPending(IPropertySet element) {

        // ffjx is set on the starting element only; the loop moves on to a Target only if that
        // Target already carries ffjx as well.
        element.Vector2Value().SetFlag(ElementNode5.StyleKeys.ffjx);

        //find first renderable parent that has rendered on this page.
        while (element.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffjx)) {
            // An element with an empty Extent counts as complete, since All is true for no items.
            var children = element.Extent();
            // if all children are done, so is the parent
            if (((IEnumerable<IPropertySet>)children).All(RegionPredicates.Instance.IsDone))
            {
                element.Vector2Value().SetFlag(ElementNode5.StyleKeys.ffjw);

                // Completed elements that pass the same tag and type test as ShouldRender are
                // handed to session.DrawElement.
                if (element.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffjz) == false
                && element.Style().dxxk() != null
                && element.Style().dxxk().TagName.ToUpper().Contains(StringDecoder2.GetString(1580289953)) == false
                && (element is ResourceContext4) == false)
                {
                    session.DrawElement(element.Style().dxxk());
                }

                if (element.Target() != null) {
                    element = element.Target();
                    continue;
                }

            }
            // The walk stops at the first element with unfinished children, at an element without
            // Target, or at a Target lacking ffjx.
            break;
        }
    }

    /// <summary>
    /// Построение окружности из 4 кривых Безье
    /// </summary>
    /// <param name="radius">Радиус окружности</param>
    public void DrawCircle(float radius)
    {
        float control = radius * 0.55228f; // the length from the vertex to the control point for drawing the 'corner-bezier' is R*0.55228 where R is the circle radius.

        // Centred on the origin: four quarter arcs from (0, r) through (r, 0), (0, −r) and (−r, 0)
        // back to the start. Example: radius 10 places control points 5.5228 from each end point.
        session.MoveTo(new PointF(0, radius));
        session.CurveTo(new PointF(control, radius), new PointF(radius, control), new PointF(radius, 0));
        session.CurveTo(new PointF(radius, -control), new PointF(control, -radius), new PointF(0, -radius));
        session.CurveTo(new PointF(-control, -radius), new PointF(-radius, -control), new PointF(-radius, 0));
        session.CurveTo(new PointF(-radius, control), new PointF(-control, radius), new PointF(0, radius));
        session.__n503909506a0734acbabc1e86();
    }

    public void DrawArrow(float size)
    {
        // An open two-segment polyline inside a size × size square: size 10 gives (2, 5), (4, 8),
        // (8, 2); no closing or painting call is made here.
        session.MoveTo(new PointF(size * 0.2f, size * 0.5f));
        session.LineTo(new PointF(size * 0.4f, size * 0.8f));
        session.LineTo(new PointF(size * 0.8f, size * 0.2f));
    }

    public void RenderSetup(IPaint paint, float width)
    {
        // Resets stroke settings to the given width, Miter join, Height 10, Flat cap, Opacity 0
        // and no dashes; paint is applied only when given, so null keeps the previous paint.
        session.GetGraphics().Width(width);
        session.GetGraphics().Border(BorderStyle4.Miter);
        session.GetGraphics().Height(10f);
        session.GetGraphics().__n7f5feca6ff25b5cda0a6a277(Alignment5.Flat);
        session.GetGraphics().Opacity(0f);
        session.GetGraphics().Weights(new float[] { });
        if (paint != null)
            session.GetGraphics().EndPoint(paint);
    }

    private BindingTemplate PushTemplate(BindingTemplate template)
    {
        // Returns the template that was active, so the caller can pass it to RestoreTemplate in
        // finally and nested pushes unwind in reverse order.
        var previous = ElementState.ElementStateExtensions.GetTemplate(session.GetGraphics());
        ElementState.ElementStateExtensions.SetTemplate(session.GetGraphics(), template);
        return previous;
    }

    private BindingTemplate PushTemplateIfDefault(BindingTemplate template)
    {
        // Unlike PushTemplate, an active template is kept and only BindingTemplate.None is
        // replaced; the returned value lets RestoreTemplate undo either case.
        var previous = ElementState.ElementStateExtensions.GetTemplate(session.GetGraphics());
        if (previous == BindingTemplate.None)
            ElementState.ElementStateExtensions.SetTemplate(session.GetGraphics(), template);
        return previous;
    }

    private void RestoreTemplate(BindingTemplate template)
    {
        ElementState.ElementStateExtensions.SetTemplate(session.GetGraphics(), template);
    }

    /// <summary>
    /// Wrapper passed as a method group to FillOutline's Select; it returns AddShapePath's result
    /// unchanged.
    /// </summary>
    private bool TryAddShapePath(BoundingBox box)
    {
        bool added = AddShapePath(box);
        return added;
    }
}
