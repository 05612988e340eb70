/*
 * Builds vector shapes and text on the current layer of an editing context, on top of a
 * turtle-style canvas. Drawing calls either append open segments to the inherited Annotations list
 * or add finished closed parts to pathParts. StrokePath groups pending Annotations into closed
 * parts, and FillPath merges all parts into one GraphicsPath2 that it appends to the layer's
 * payload list. ClosePath discards pending work and clears that payload. ClosePath, FillPath,
 * DrawGlyphs and the style methods re-read the layer from the context's current row, and
 * ApplyStyle and ApplyLabelFormat turn the layer's brushes, widths and rotation into path paint
 * and text settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class PathCanvas : TurtleCanvas, IGraphicsCanvas
{
    /// <summary>
    /// Holds the context's current row cast to ShapeLayer. Several methods reassign it before use,
    /// so between calls it can lag behind the current row.
    /// </summary>
    private ShapeLayer layer;
    /// <summary>
    /// GetSeries sets this to false and IsVisible3 reads it. Every drawing method checks it first
    /// and calls __nc3bb5ff30d0adac000802d9f(0) while it is false.
    /// </summary>
    private bool isVisible;
    /// <summary>
    /// This font cache is what GetSource hands out, and DrawGlyphs passes it the vertical text
    /// offset.
    /// </summary>
    internal FontCache Sink;

    /// <summary>
    /// The context must be a DocumentEditor2, because the constructor and later calls cast it, or
    /// GetZone(), to that type. Layout must be a GlyphLayout3, since DrawGlyphs casts it back to
    /// that type.
    /// </summary>
    public PathCanvas(IGraphicsContext3 context, FontCache fontCache) : base(context)
    {
        layer = (ShapeLayer)((DocumentEditor2)context).CurrentRow();
        Layout = new GlyphLayout3(this);
        LastPoint = new PointF(0, 0);
        Sink = fontCache;
    }

    /// <summary>
    /// Discards pending segments and parts and sets the layer payload to null, which drops every
    /// GraphicsPath2 that FillPath appended to that layer's list. Changed goes back to false and
    /// ClearRequested to true.
    /// </summary>
    public override void ClosePath()
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        layer = (ShapeLayer)((DocumentEditor2)GetZone()).CurrentRow();
        Annotations.Clear();
        ClearRequested = true;
        Changed = false;
        pathParts.Clear();
        layer.WritePayload(null);
    }

    /// <summary>
    /// Changed is set even when there is nothing to group. Consecutive non-closed annotations
    /// gather into one ClosedPath. Each existing ClosedPath first flushes the gathered group,
    /// marked closed, and is then added as it is. For [a, b, C, d] with C closed, the parts become
    /// {a,b} closed, then C, then {d}, which is added without SetClosed.
    /// </summary>
    public override void StrokePath()
    {
        Changed = true;
        if (Annotations.Count < 1)
        {
            return;
        }
        ClosedPath objGP = new ClosedPath();
        foreach (Node5 current in Annotations)
        {
            if (current is ClosedPath)
            {
                if (objGP.GetChildCount() > 0)
                {
                    objGP.SetClosed(true);
                    pathParts.Add(objGP);
                    objGP = new ClosedPath();
                }
                pathParts.Add((ClosedPath)current);
            }
            else
            {
                objGP.AddChild(current);
            }
        }
        if (objGP.GetChildCount() > 0)
        {
            pathParts.Add(objGP);
        }
        Annotations.Clear();
    }

    /// <summary>
    /// ClearRequested is cleared before StrokePath flushes pending annotations, and then every part
    /// goes into one GraphicsPath2. When there are no parts, nothing is appended. Otherwise the
    /// layer's payload list is created on first use and the path is added to it, so repeated fills
    /// accumulate until ClosePath nulls the list.
    /// </summary>
    public override void FillPath()
    {
        layer = (ShapeLayer)((DocumentEditor2)GetZone()).CurrentRow();
        ClearRequested = false;

        StrokePath();
        GraphicsPath2 currentPath = new GraphicsPath2();

        foreach (ClosedPath path in pathParts)
        {
            currentPath.AddChild(path);
        }

        pathParts.Clear();

        if (currentPath.GetChildCount() > 0)
        {
            if (layer.ReadPayload() == null)
            {
                layer.WritePayload(new List<GraphicsPath2>());
            }
            layer.ReadPayload().Add(currentPath);
        }
    }

    /// <summary>
    /// LabelFormat and the layer are refreshed first, then the text scale is taken from the layer
    /// anchor. With anchor (2, -1) and cbio 3 the scale is -6, because the X factor is negated
    /// whenever anchor Y is negative.
    /// </summary>
    public void DrawGlyphs(char[] glyphCodes, int[] aOffsets, int[] bOffsets, bool isHaveToClip)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        LabelFormat = GetZone().__n44b4df2cffe1ecc599896a70(true);
        layer = (ShapeLayer)((DocumentEditor2)GetZone()).CurrentRow();

        float pointX, pointY;
        int glyphIndex;
        TextRun2 madft;
        PointF moveMatrix = layer.GetAnchor();
        if (moveMatrix.Y < 0)
        {
            Layout.SetScale(-moveMatrix.X * layer.GetLayout().cbio());
        }
        else
        {
            Layout.SetScale(moveMatrix.X * layer.GetLayout().cbio());
        }

        float pvt = LabelFormat.GetFontSize();
        float relativeOffsetY = pvt * moveMatrix.Y * (layer.GetLayout().cbiq());
        // The vertical offset is font size times anchor Y times cbiq, so size 10, Y 0.5 and cbiq 2
        // give 10.
        Sink.SetScaleEnabled(relativeOffsetY, true);

        if (layer.GetTransform() == RenderMode.Vertical)
        {
            Layout.__nefa3e692b4840c7c61d7b685(3);
        }
        else
        {
            Layout.__nefa3e692b4840c7c61d7b685(0);
        }

        madft = LabelFormat.Clone();

        pointX = LastPoint.X;
        pointY = LastPoint.Y;
        // In this branch the offset array for the active direction is indexed by glyphIndex, so it
        // must have at least glyphCodes.Length entries.
        if ((layer.GetTransform() == RenderMode.Horizontal && aOffsets != null) ||
             (layer.GetTransform() == RenderMode.Vertical && bOffsets != null))
        {
            for (glyphIndex = 0; glyphIndex < glyphCodes.Length; glyphIndex++)
            {
                TextBlockBuilder2 _glyph;
                // A null result skips the glyph without moving the pen position.
                _glyph = ((GlyphLayout3)Layout).LayoutChar(glyphCodes[glyphIndex], pointX, pointY, madft);
                if (_glyph != null)
                {
                    _glyph.__na596d71ff866a4968b089572(-(Rotation + layer.GetScale()));
                    // Clipped glyphs go to the layer's item list instead of being added to Source.
                    if (isHaveToClip == true)
                    {
                        TextBlock2 clp = _glyph.Build(this, true);
                        layer.ReadItems().Add(clp);
                    }
                    else
                    {
                        ApplyLabelFormat(_glyph.Font());
                        var tlp = _glyph.Build(this, true);
                        Source.AddChild(tlp);
                    }

                    // The advance is computed with the layout angle set to -Rotation, and the old
                    // angle is restored afterwards. Vertical text passes Y before X and uses
                    // bOffsets scaled by ScaleY, while horizontal text uses aOffsets scaled by
                    // ScaleX. The resulting point becomes the next glyph's origin.
                    float tempWordSpacing = Layout.ReadAngle();
                    Layout.WriteAngle(-Rotation);
                    PointF amnt = PointF.Empty;
                    if (layer.GetTransform() == RenderMode.Vertical)
                    {
                        amnt = Layout.RotatePoint(pointY, pointX, bOffsets[glyphIndex] * ScaleY, 0f);
                    }
                    else
                    {
                        amnt = Layout.RotatePoint(pointX, pointY, (aOffsets[glyphIndex] * ScaleX), 0f);
                    }

                    pointX = amnt.X;
                    pointY = amnt.Y;
                    Layout.WriteAngle(tempWordSpacing);
                }
            }
            // The final pen position is kept so that the next call continues from it.
            LastPoint.X = pointX;
            LastPoint.Y = pointY;
            return;
        }
        // Without per-glyph offsets the whole run is laid out at once. Here the layout angle is
        // set to +Rotation rather than -Rotation, each glyph is turned by the layer's cbim value,
        // and SyncPosition is called instead of writing LastPoint directly.
        IList<TextBlockBuilder2> _glyphs = ((GlyphLayout3)Layout).LayoutText(glyphCodes, pointX, pointY, madft);
        float tempWordSpacing1 = Layout.ReadAngle();
        Layout.WriteAngle(Rotation);
        if (_glyphs.Count > 0)
        {
            if (isHaveToClip == true)
            {
                foreach (TextBlockBuilder2 __glyph in _glyphs)
                {
                    __glyph.__na596d71ff866a4968b089572(layer.GetLayout().cbim());

                    TextBlock2 _clp = __glyph.Build(this, true);
                    layer.ReadItems().Add(_clp);
                }
            }
            else
            {
                foreach (TextBlockBuilder2 __glyph in _glyphs)
                {
                    __glyph.__na596d71ff866a4968b089572(layer.GetLayout().cbim());
                    ApplyLabelFormat(__glyph.Font());
                    var tlp = __glyph.Build(this, true);
                    Source.AddChild(tlp);
                }
            }
        }
        Layout.WriteAngle(tempWordSpacing1);

        SyncPosition();
    }

    /// <summary>
    /// Adds the arc of the ellipse inscribed in c between the angles that
    /// PageGeometry.ComputeAngleOffset gives for sp and ep about the centre. The arc is stored as
    /// open Bezier segments on Annotations, to be grouped by a later StrokePath, and equal points
    /// give the whole ellipse. A point equal to the centre raises ArgumentException, and LastPoint
    /// ends at ep.
    /// </summary>
    public void DrawGradientRect(RectangleF c, PointF sp, PointF ep, bool clockwise)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        if (ClearRequested == false)
        {
            ClearRequested = true;
        }

        var rect = new RectangleF(c.X, c.Y, c.Width, c.Height);
        ArcPathBuilder arc = null;
        if (sp.Equals(ep))
        {
            arc = new ArcPathBuilder(rect);
            Changed = true;
        }
        else
        {
            var center = new PointF(c.X + c.Width / 2, c.Y + c.Height / 2);
            if (center.Equals(sp) || center.Equals(ep))
                throw new ArgumentException(StringDecoder2.GetString(1581192871));
            float start = PageGeometry.ComputeAngleOffset(center.X, center.Y, sp.X, sp.Y);
            float end = PageGeometry.ComputeAngleOffset(center.X, center.Y, ep.X, ep.Y);
            // Counter-clockwise input is turned half way around; the sweep is then the difference
            // from start to end, taken positive, e.g. start 30, end 120 gives a 90 degree sweep.
            if (!clockwise)
            {
                start += 180f;
                end += 180f;
            }
            // Only start is wrapped into range before the subtraction, and a negative difference
            // is then wrapped by adding 360. For example, start 300 and end 30 give 90.
            if (start < 0)
                start += 360f;
            end = end - start;
            if (end < 0)
                end += 360f;
            arc = new ArcPathBuilder(rect, (double)start, (double)end);
        }

        foreach (CubicBezier point in arc.ToBezierSegments())
        {
            PathShape3 p = new PathShape3(point);
            Annotations.Add(p);
        }
        LastPoint.X = ep.X;
        LastPoint.Y = ep.Y;
    }

    /// <summary>
    /// The base polygon code works on LastPoint in unscaled units, so LastPoint is divided by
    /// ScaleX and ScaleY before the call and multiplied back afterwards. With ScaleX 2, a last X of
    /// 10 is 5 during the call.
    /// </summary>
    public override void DrawPolygon(float[] points, bool close)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        if (ClearRequested == false)
        {
            ClearRequested = true;
        }

        LastPoint = new PointF(LastPoint.X / ScaleX, LastPoint.Y / ScaleY);

        base.DrawPolygon(points, close);

        LastPoint = new PointF(LastPoint.X * ScaleX, LastPoint.Y * ScaleY);
    }

    /// <summary>
    /// Does the same scaling round trip as DrawPolygon, but goes through ApplyTransform with
    /// Inverted set to close and restored afterwards. IsFilled is set to true and left that way.
    /// </summary>
    public void __ne3697d08532957d4faeff8f1(float[] points, bool close)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        if (ClearRequested == false)
        {
            ClearRequested = true;
        }

        bool oldClose = Inverted;
        Inverted = close;
        IsFilled = true;

        LastPoint = new PointF(LastPoint.X / ScaleX, LastPoint.Y / ScaleY);

        base.ApplyTransform(points);

        LastPoint = new PointF(LastPoint.X * ScaleX, LastPoint.Y * ScaleY);
        Inverted = oldClose;
    }

    /// <summary>
    /// Builds one closed shape: the full ellipse when sp equals ep, otherwise an arc closed by a
    /// straight chord from sp to ep. Both angles are wrapped into 0..360 and rearranged when start
    /// is less than end. Start 30 and end 120 reach ArcPathBuilder as 30 and -240, while start 200
    /// and end 90 reach it as 90 and 200.
    /// </summary>
    public void FillGradientRect(RectangleF c, PointF sp, PointF ep, bool clockwise)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        ClosedPath _gpath1 = new ClosedPath();
        _gpath1.SetClosed(true);

        RectangleF rect = new RectangleF(c.X, c.Y, c.Width, c.Height);
        if (sp.Equals(ep))
        {
            ArcPathBuilder _arc = new ArcPathBuilder(rect);
            foreach (CubicBezier point in _arc.ToBezierSegments())
            {
                PathShape3 _path = new PathShape3(point);
                _gpath1.AddChild(_path);
            }
        }
        else
        {
            PointF center = new PointF(c.X + c.Width / 2, c.Y + c.Height / 2);
            if (center.Equals(sp) || center.Equals(ep))
                throw new ArgumentException(StringDecoder2.GetString(1581192871));

            float start = PageGeometry.ComputeAngleOffset(center.X, center.Y, sp.X, sp.Y);
            float end = PageGeometry.ComputeAngleOffset(center.X, center.Y, ep.X, ep.Y);

            if (end < 0)
                end += 360f;
            if (start < 0)
                start += 360f;
            if (start < end)
            {
                var tmp = end;
                end = start;
                start = tmp - 360f;
            }
            ArcPathBuilder _arc1 = new ArcPathBuilder(rect, (double)end, (double)start);
            var _paths = _arc1.ToBezierSegments();
            foreach (CubicBezier point in _paths)
            {
                PathShape3 _path = new PathShape3(point);
                _gpath1.AddChild(_path);
            }
            PointPath chord = new PointPath(new float[] { sp.X, sp.Y, ep.X, ep.Y });
            _gpath1.AddChild(chord);
        }
        // A clockwise shape becomes a finished part and moves LastPoint to c's X and Y; any other
        // shape goes to chhv.
        if (clockwise)
        {
            if (ClearRequested == false)
            {
                ClearRequested = true;
            }
            AddPathPart(_gpath1);

            LastPoint.X = c.X;
            LastPoint.Y = c.Y;
        }
        else
        {
            chhv(_gpath1);
        }
    }

    /// <summary>
    /// Builds a closed ellipse inscribed in c and routes it by clockwise in the same way as
    /// FillGradientRect.
    /// </summary>
    public void __nf38029c700e1724aeda492ac(RectangleF c, bool clockwise)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        var _rect1 = new RectangleF(c.X, c.Y, c.Width, c.Height);
        ArcPathBuilder _arc = new ArcPathBuilder(_rect1);

        var _gpath1 = new ClosedPath();
        _gpath1.SetClosed(true);
        foreach (CubicBezier point in _arc.ToBezierSegments())
        {
            PathShape3 _path = new PathShape3(point);
            _gpath1.AddChild(_path);
        }
        if (clockwise)
        {
            AddPathPart(_gpath1);

            LastPoint.X = c.X;
            LastPoint.Y = c.Y;
        }
        else
        {
            chhv(_gpath1);
        }
    }

    /// <summary>
    /// Builds a closed rectangle from ClosedPath.FromRectangle and routes it by clockwise in the
    /// same way.
    /// </summary>
    public void __n7247cbc1e2dc3de9dafa6feb(RectangleF c, bool clockwise)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        var _rect1 = new RectangleF(c.X, c.Y, c.Width, c.Height);
        var _gpath1 = ClosedPath.FromRectangle(_rect1);
        _gpath1.SetClosed(true);
        if (clockwise)
        {
            AddPathPart(_gpath1);

            LastPoint.X = c.X;
            LastPoint.Y = c.Y;
        }
        else
        {
            chhv(_gpath1);
        }
    }

    /// <summary>
    /// Builds a closed rounded rectangle with horizontal corner radius tr and vertical corner
    /// radius tb. It runs along the top, right, bottom and left edges in that order, with a cubic
    /// corner after each edge. Each corner's control points sit tr or tb times 0.4477 from the
    /// corner, which is about 0.55 of the radius from the segment ends. For example, tr 10 puts the
    /// first control point 5.523 past the end of the top edge.
    /// </summary>
    public void DrawEllipse(RectangleF c, float tr, float tb, bool clockwise)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        var _gpath1 = new ClosedPath();
        _gpath1.SetClosed(true);
        var bezierCof = 0.4477f;

        PointPath _line = new PointPath(new float[] { c.X + tr, c.Y, c.X + c.Width - tr, c.Y });
        _gpath1.AddChild(_line);
        PathShape3 _bezierPath = new PathShape3(new PointF[] { new PointF(c.X + c.Width - tr, c.Y),
            new PointF(c.X + c.Width - tr * bezierCof, c.Y),
            new PointF(c.X + c.Width ,c.Y+ tb * bezierCof),
            new PointF(c.X + c.Width ,c.Y+ tb) });
        _gpath1.AddChild(_bezierPath);

        _line = new PointPath(new float[] { (c.X + c.Width), c.Y + tb, c.X + c.Width, c.Y + c.Height - tb });
        _gpath1.AddChild(_line);
        _bezierPath = new PathShape3(new PointF[] { new PointF(c.X + c.Width , c.Y + c.Height - tb),
            new PointF(c.X + c.Width , c.Y+ c.Height - tb * bezierCof),
            new PointF(c.X + c.Width - tr * bezierCof ,c.Y+ c.Height),
            new PointF(c.X + c.Width - tr ,c.Y+ c.Height) });
        _gpath1.AddChild(_bezierPath);

        _line = new PointPath(new float[] { (c.X + c.Width - tr), (c.Y + c.Height), c.X + tr, (c.Y + c.Height) });
        _gpath1.AddChild(_line);
        _bezierPath = new PathShape3(new PointF[] { new PointF(c.X + tr, c.Y + c.Height),
            new PointF(c.X + tr * bezierCof, c.Y+ c.Height),
            new PointF(c.X, c.Y+ c.Height - tb * bezierCof),
            new PointF(c.X, c.Y+ c.Height - tb) });
        _gpath1.AddChild(_bezierPath);

        _line = new PointPath(new float[] { c.X, c.Y + c.Height - tb, c.X, c.Y + tb });
        _gpath1.AddChild(_line);
        _bezierPath = new PathShape3(new PointF[] { new PointF(c.X, c.Y + tb),
            new PointF(c.X, c.Y + tb * bezierCof),
            new PointF(c.X + tr * bezierCof, c.Y),
            new PointF(c.X + tr, c.Y) });
        _gpath1.AddChild(_bezierPath);

        if (clockwise)
        {
            AddPathPart(_gpath1);
            LastPoint.X = c.X;
            LastPoint.Y = c.Y;
        }
        else
        {
            chhv(_gpath1);
        }
    }

    /// <summary>
    /// Builds a wedge: a line from sp to the centre of c, the arc between the two angles, then a
    /// line from the centre to ep, all in one ClosedPath that is not marked closed. The angles are
    /// wrapped and rearranged as in FillGradientRect. A point equal to the centre raises
    /// ArgumentException.
    /// </summary>
    public void DrawLine(RectangleF c, PointF sp, PointF ep, bool clockwise)
    {
        if (isVisible == false)
        {
            __nc3bb5ff30d0adac000802d9f(0);
        }
        PointF p_center = new PointF(c.X + c.Width / 2, c.Y + c.Height / 2);
        float start;
        float end;
        if (p_center.Equals(sp) || p_center.Equals(ep))
            throw new ArgumentException(StringDecoder2.GetString(1581192871));
        start = PageGeometry.ComputeAngleOffset(p_center.X, p_center.Y, sp.X, sp.Y);
        end = PageGeometry.ComputeAngleOffset(p_center.X, p_center.Y, ep.X, ep.Y);

        PointPath line_end_start = new PointPath(new float[] { p_center.X, p_center.Y, ep.X, ep.Y });
        PointPath line_sp_start = new PointPath(new float[] { sp.X, sp.Y, p_center.X, p_center.Y });

        if (end < 0)
            end += 360f;
        if (start < 0)
            start += 360f;
        if (start < end)
        {
            var tmp = end;
            end = start;
            start = tmp - 360f;
        }

        RectangleF _rect = new RectangleF(c.X, c.Y, c.Width, c.Height);
        ArcPathBuilder _arc = new ArcPathBuilder(_rect, (double)end, (double)start);
        var _paths = _arc.ToBezierSegments();

        var _gpath = new ClosedPath();
        _gpath.AddChild(line_sp_start);
        foreach (CubicBezier point in _paths)
        {
            PathShape3 path = new PathShape3(point);
            _gpath.AddChild(path);
        }
        _gpath.AddChild(line_end_start);
        if (clockwise)
        {
            AddPathPart(_gpath);

            LastPoint.X = c.X;
            LastPoint.Y = c.Y;
        }
        else
        {
            chhv(_gpath);
        }
    }

    /// <summary>
    /// Clears isVisible before returning the base series, so drawing calls made after this take the
    /// __nc3bb5ff30d0adac000802d9f(0) branch.
    /// </summary>
    public override IList<StyledElement3> GetSeries()
    {
        isVisible = false;
        IList<StyledElement3> _list = base.GetSeries();
        return _list;
    }

    /// <summary>
    /// edgePoints is ignored: empty shapes are removed, and then the same call that invisible
    /// drawing methods make follows.
    /// </summary>
    public override void SetMatrix(float[] edgePoints)
    {
        RemoveEmptyShape();
        __nc3bb5ff30d0adac000802d9f(0);
    }

    public void __nacafe9d38e7cfdec8e266913(TextRun2 _wcPen)
    {
        ApplyLabelFormat(_wcPen);
    }

    public bool IsVisible3()
    {
        return isVisible;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override IStyleSetter GetSource()
    {
        return Sink;
    }

    /// <summary>
    /// Reads the rotation from the layer's cbim value and applies a matrix built with
    /// ffsl(-Rotation) when it is non-zero. When a fill brush exists, a brush made from the fill
    /// and stroke brushes is scaled by scale times zoom and set through SetStrokePaint, with the
    /// fill rule taken from GetPen. When a stroke brush exists, a pen built from it is set through
    /// SetFillPaint.
    /// </summary>
    protected internal void ApplyStyle(GraphicsPath2 path)
    {
        layer = (ShapeLayer)((DocumentEditor2)GetZone()).CurrentRow();
        Rotation = layer.GetLayout().cbim();
        if (Rotation != 0)
        {
            TransformMatrix4 wp = new TransformMatrix4();
            wp.ffsl((float)(-Rotation));
            path.SetMatrix(wp);
        }

        if (layer.GetFillBrush() != null)
        {
            if (layer.GetStrokeBrush() != null && Renderer != null)
            {
                Renderer.__ndcc4fba83d3ed5b4b521b044(layer.GetStrokeBrush());
            }
            path.SetStrokePaint(BrushFactory2.
                CreateBrush(layer.GetFillBrush(), layer.GetStrokeBrush(),
                    GetScaleX() * GetZoomX(), GetScaleY() * GetZoomY()));
            path.SetFillRule(layer.GetPen());
        }
        if (layer.GetStrokeBrush() != null)
        {
            // The line width is the layer spacing divided by the absolute X zoom, so spacing 2
            // with ZoomX -4 gives 0.5.
            float scaleFactor = layer.GetSpacing() / System.Math.Abs(ZoomX);
            StrokeStyle5 pen = new StrokeStyle5(BrushFactory2.CreateBrush(layer.GetStrokeBrush(), null, ZoomX, ZoomY), scaleFactor);
            pen.StartCap((System.Drawing.Drawing2D.LineCap)CodeTables.GetDistance(layer.GetShadow()));
            // Both line ends use the start cap.
            pen.EndCap(pen.StartCap());
            pen.LineJoin((System.Drawing.Drawing2D.LineJoin)CharacterTables.GetFourthValue(layer.GetBorder()));
            pen.MiterLimit(layer.__n65d7c26e58ceef02e0a22528());

            // A dash pattern is set only when the layer supplies one.
            if (layer.__n2e55a4daba712b93f1caf001() != null)
            {
                float[] DashArray = layer.__n2e55a4daba712b93f1caf001().__n27f6629142817d4c246d1955(1f, 1f);
                ( pen ).DashPattern(DashArray);
            }
            path.SetFillPaint(pen);
        }
    }

    /// <summary>
    /// Copies the layer's fill and stroke brushes onto the text run and picks the matching kind:
    /// fill only, stroke only, both, or Invisible when neither brush is set.
    /// </summary>
    protected internal override void ApplyLabelFormat(TextRun2 _wcPen)
    {
        layer = (ShapeLayer)((DocumentEditor2)GetZone()).CurrentRow();
        _wcPen.SetAnchor(layer.GetFillBrush());
        _wcPen.SetOrigin(layer.GetStrokeBrush());
        if ((layer.GetFillBrush() != null) &&
                (layer.GetStrokeBrush() == null))
            _wcPen.__nfe40eefac0ff4f77f565084b(FillStrokeKind.Fill);
        else if (((layer.GetFillBrush() == null) &&
                    (layer.GetStrokeBrush() != null)))
            _wcPen.__nfe40eefac0ff4f77f565084b(FillStrokeKind.Stroke);
        else if (((layer.GetFillBrush() != null) &&
                    (layer.GetStrokeBrush() != null)))
            _wcPen.__nfe40eefac0ff4f77f565084b(FillStrokeKind.FillStroke);
        else
            _wcPen.__nfe40eefac0ff4f77f565084b(FillStrokeKind.Invisible);

        // The outline width is the layer spacing, or font size times tilt when tilt is non-zero,
        // divided by the absolute X zoom. For example, size 12, tilt 0.05 and ZoomX 2 give 0.3.
        float sl = layer.GetSpacing();
        if (layer.GetTilt() != 0)
            sl = _wcPen.GetFontSize() * layer.GetTilt();
        _wcPen.__ndbcbdc8adff8ac0146c12d6b(sl / System.Math.Abs(ZoomX));
    }

    /// <summary>
    /// Adding each finished part also marks the canvas as changed.
    /// </summary>
    private void AddPathPart(ClosedPath _gPath)
    {
        pathParts.Add(_gPath);
        Changed = true;
    }
}
