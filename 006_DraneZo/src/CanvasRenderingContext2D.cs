/*
 * Exposes a canvas-style 2D drawing context on top of a VectorRenderer. Every property except
 * Canvas reads and writes the object returned by renderer.PeekState(). String-valued properties
 * are translated between StringTable keys and the enums ShadeMode, LineCap, LineJoin, mqv and piy.
 * Path, fill, stroke and hit-test calls are forwarded to the renderer, converting coordinates to
 * float where the renderer takes PointF or float arguments. Image sources are wrapped in a
 * PngImage and passed on as PNG bytes. FillText and StrokeText share PrepareText, which measures
 * the text, may push a horizontal scale, and computes the draw origin from the current alignment
 * and baseline.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// The class keeps no drawing state in its own fields. The renderer's state object holds the style,
/// transform and text settings, so replacing that object changes what every getter below reports.
/// </summary>
[Export]
[DomName("CanvasRenderingContext2D")]
internal sealed class CanvasRenderingContext2D : ContextBase, ICanvasContext2D, IContextState, ICanvasPath
{
    /// <summary>
    /// Every drawing call and every style getter or setter goes through this renderer, so it must
    /// be assigned before any member other than Canvas is used.
    /// </summary>
    private VectorRenderer renderer;
    /// <summary>
    /// Canvas is passed to ilg, erf.bdqs, mwx and ElementUtil.blyp, so colour parsing, gradients
    /// and text style lookup all depend on this element.
    /// </summary>
    private CanvasElement canvas;
    private System.IO.MemoryStream stream;
    public CanvasElement Canvas { get { var result = canvas; return result; } }
    /// <summary>
    /// Assigns each default through the public setters, so the strings are parsed exactly as user
    /// input would be. FillStyle and StrokeStyle receive the same key, and GlobalCompositeOperation
    /// receives the key that maps to ShadeMode.SourceOver.
    /// </summary>
    private void ResetDefaults()
    {
        Font = StringTable.bjbg(391277916); TextAlign = StringTable.bjbg(391543943);
        TextBaseline = StringTable.bjbg(391277926); ShadowColor = StringTable.bjbg(391544379);
        StrokeStyle = StringTable.bjbg(391544663); FillStyle = StringTable.bjbg(391544663);
        GlobalAlpha = 1.0; GlobalCompositeOperation = StringTable.bjbg(391277943);
        LineWidth = 1.0; LineCap = StringTable.bjbg(391277957); LineJoin = StringTable.bjbg(391277968);
        MiterLimit = 10.0; ImageSmoothingEnabled = true;
    }
    /// <summary>
    /// Stored as float, so a double such as 0.1 reads back with float precision rather than exactly
    /// 0.1.
    /// </summary>
    public double GlobalAlpha
    {
        get
        {
            var result = renderer.PeekState().byiv();
            return result;
        }
        set
        {
            renderer.PeekState().byiw((float)value);
        }
    }
    public string GlobalCompositeOperation
    {
        get
        {
            // Maps each ShadeMode back to the same StringTable key the setter accepts. Any enum
            // value not listed falls through to the SourceOver key below.
            switch (renderer.PeekState().byiz())
            {
                case ShadeMode.Copy: return StringTable.bjbg(391277996);
                case ShadeMode.DestinationAtop: return StringTable.bjbg(391278011);
                case ShadeMode.DestinationIn: return StringTable.bjbg(391278018);
                case ShadeMode.DestinationOut: return StringTable.bjbg(391278039);
                case ShadeMode.DestinationOver: return StringTable.bjbg(391278073);
                case ShadeMode.Lighter: return StringTable.bjbg(391277568);
                case ShadeMode.SourceAtop: return StringTable.bjbg(391277586);
                case ShadeMode.SourceIn: return StringTable.bjbg(391277600);
                case ShadeMode.SourceOut: return StringTable.bjbg(391277616);
                case ShadeMode.SourceOver: return StringTable.bjbg(391277943);
                case ShadeMode.Xor: return StringTable.bjbg(391277633);
            }
            return StringTable.bjbg(391277943);
        }
        set
        {
            // Input is trimmed and lower-cased first, so a padded or upper-case value matches the
            // same key as its lower-case form. Each key is checked in turn until one matches.
            var mode = value.Trim().ToLower();
            if (mode == StringTable.bjbg(391277996)) { renderer.PeekState().byja(ShadeMode.Copy); return; }
            if (mode == StringTable.bjbg(391278011)) { renderer.PeekState().byja(ShadeMode.DestinationAtop); return; }
            if (mode == StringTable.bjbg(391278018)) { renderer.PeekState().byja(ShadeMode.DestinationIn); return; }
            if (mode == StringTable.bjbg(391278039)) { renderer.PeekState().byja(ShadeMode.DestinationOut); return; }
            if (mode == StringTable.bjbg(391278073)) { renderer.PeekState().byja(ShadeMode.DestinationOver); return; }
            if (mode == StringTable.bjbg(391277568)) { renderer.PeekState().byja(ShadeMode.Lighter); return; }
            if (mode == StringTable.bjbg(391277586)) { renderer.PeekState().byja(ShadeMode.SourceAtop); return; }
            if (mode == StringTable.bjbg(391277600)) { renderer.PeekState().byja(ShadeMode.SourceIn); return; }
            if (mode == StringTable.bjbg(391277616)) { renderer.PeekState().byja(ShadeMode.SourceOut); return; }
            if (mode == StringTable.bjbg(391277943)) { renderer.PeekState().byja(ShadeMode.SourceOver); return; }
            if (mode == StringTable.bjbg(391277633)) { renderer.PeekState().byja(ShadeMode.Xor); return; }
            // Unlike LineCap, LineJoin, TextAlign and TextBaseline, an unrecognised mode is not
            // ignored here. It resets the state to ShadeMode.SourceOver.
            renderer.PeekState().byja(ShadeMode.SourceOver);
        }
    }
    public object StrokeStyle
    {
        get
        {
            // A stored ilg is returned through its cczu() result rather than as the object itself.
            // Gradients and IContext2D patterns are returned as stored, and any other stored value
            // reads as null.
            if (renderer.PeekState().__nd62b5c7cfd1f767b71f4d3b9() is ilg)
            {
                var result = ((ilg)renderer.PeekState().__nd62b5c7cfd1f767b71f4d3b9()).cczu();
                return result;
            }
            if (renderer.PeekState().__nd62b5c7cfd1f767b71f4d3b9() is IGradient || renderer.PeekState().__nd62b5c7cfd1f767b71f4d3b9() is IContext2D)
                return renderer.PeekState().__nd62b5c7cfd1f767b71f4d3b9();
            return null;
        }
        set
        {
            // A string is wrapped in an ilg built against Canvas. If that constructor throws
            // ArgumentException, the exception is swallowed and the previous stroke style stays in
            // effect.
            if (value is string)
            {
                try
                {
                    // Values that are neither a string, an IGradient nor an IContext2D fall
                    // through both branches and are silently ignored.
                    renderer.PeekState().__nea15ddc385d9d4dcd2ee474a(new ilg(Canvas, (string)value));
                }
                catch (ArgumentException) { }
            }
            else if (value is IGradient || value is IContext2D)
                renderer.PeekState().__nea15ddc385d9d4dcd2ee474a((BrushPaint)value);
        }
    }
    /// <summary>
    /// Mirrors StrokeStyle but works on the fill members of the state object. The getter and setter
    /// follow the same rules for ilg, gradients, patterns and unsupported values.
    /// </summary>
    public object FillStyle
    {
        get
        {
            if (renderer.PeekState().__na03c44ad120260b6c51244a1() is ilg)
            {
                var result = ((ilg)renderer.PeekState().__na03c44ad120260b6c51244a1()).cczu();
                return result;
            }
            if (renderer.PeekState().__na03c44ad120260b6c51244a1() is IGradient || renderer.PeekState().__na03c44ad120260b6c51244a1() is IContext2D)
                return renderer.PeekState().__na03c44ad120260b6c51244a1();
            return null;
        }
        set
        {
            if (value is string)
            {
                //Colours can have set in the form "#a0fafad"
                try
                {
                    renderer.PeekState().__nda786e0605b146fd2092262e(new ilg(Canvas, (string)value));
                }
                catch (ArgumentException) { }
                return;
            }
            else if (value is IGradient || value is IContext2D)
            {
                // Gradients and patterns are cast to BrushPaint, so the object passed in must
                // derive from it or the cast throws InvalidCastException.
                renderer.PeekState().__nda786e0605b146fd2092262e((BrushPaint)value);
                return;
            }
        }
    }
    /// <summary>
    /// Both shadow offsets and the blur are stored as float and read back widened to double.
    /// </summary>
    public double ShadowOffsetX
    {
        get
        {
            var result = renderer.PeekState().byih();
            return result;
        }
        set
        {
            renderer.PeekState().byii((float)value);
        }
    }
    public double ShadowOffsetY
    {
        get
        {
            var result = renderer.PeekState().byij();
            return result;
        }
        set
        {
            renderer.PeekState().byik((float)value);
        }
    }
    public double ShadowBlur
    {
        get
        {
            var result = renderer.PeekState().byil();
            return result;
        }
        set
        {
            renderer.PeekState().byim((float)value);
        }
    }
    public string ShadowColor
    {
        get
        {
            var result = renderer.PeekState().byip();
            return result;
        }
        set
        {
            // The raw string is stored before parsing. If erf.bdqs throws, the exception is
            // swallowed, so the getter still returns the new text even though the parsed colour
            // set through byio is unchanged.
            renderer.PeekState().byiq(value);
            try
            { renderer.PeekState().byio(erf.bdqs(value, Canvas)); }
            catch { }
        }
    }
    public double LineWidth
    {
        get
        {
            // Line width, miter limit and dash offset are kept as float in the state. No range
            // check is made here, so zero or negative values are passed through unchanged.
            var result = renderer.PeekState().__nfb36b6df14f0b7d375490528();
            return result;
        }
        set
        {
            renderer.PeekState().__n72a2b304296e5a9065d7a84a((float)value);
        }
    }
    public string LineCap
    {
        get
        {
            // Only Flat, Round and Square have keys. Any other LineCap in the state reads back as
            // the Flat key.
            switch (renderer.PeekState().__nacbac3b8e5cdc2a11f47a6e6())
            {
                case System.Drawing.Drawing2D.LineCap.Flat: return StringTable.bjbg(391277957);
                case System.Drawing.Drawing2D.LineCap.Round: return StringTable.bjbg(391277663);
                case System.Drawing.Drawing2D.LineCap.Square: return StringTable.bjbg(391277675);
            }
            return StringTable.bjbg(391277957);
        }
        set
        {
            // An unrecognised cap string matches none of the three keys and leaves the current cap
            // untouched.
            var cap = value.Trim().ToLower();
            if (cap == StringTable.bjbg(391277957)) { renderer.PeekState().__n232862ea83c7da538979db9b(System.Drawing.Drawing2D.LineCap.Flat); return; }
            if (cap == StringTable.bjbg(391277663)) { renderer.PeekState().__n232862ea83c7da538979db9b(System.Drawing.Drawing2D.LineCap.Round); return; }
            if (cap == StringTable.bjbg(391277675)) { renderer.PeekState().__n232862ea83c7da538979db9b(System.Drawing.Drawing2D.LineCap.Square); return; }
        }
    }
    public string LineJoin
    {
        get
        {
            switch (renderer.PeekState().__n1c6f63b79652ec235b52bd98())
            {
                case System.Drawing.Drawing2D.LineJoin.Bevel: return StringTable.bjbg(391277668);
                case System.Drawing.Drawing2D.LineJoin.Round: return StringTable.bjbg(391277663);
                // The miter key maps to LineJoin.MiterClipped rather than LineJoin.Miter. The
                // setter writes MiterClipped for that key, and the getter's fallback returns the
                // miter key.
                case System.Drawing.Drawing2D.LineJoin.MiterClipped: return StringTable.bjbg(391277968);
            }
            return StringTable.bjbg(391277968);
        }
        set
        {
            var join = value.Trim().ToLower();
            // As with LineCap, a string matching none of the three keys leaves the join unchanged.
            if (join == StringTable.bjbg(391277968)) { renderer.PeekState().__nb0cfa170f5337ee41cfea298(System.Drawing.Drawing2D.LineJoin.MiterClipped); return; }
            if (join == StringTable.bjbg(391277663)) { renderer.PeekState().__nb0cfa170f5337ee41cfea298(System.Drawing.Drawing2D.LineJoin.Round); return; }
            if (join == StringTable.bjbg(391277668)) { renderer.PeekState().__nb0cfa170f5337ee41cfea298(System.Drawing.Drawing2D.LineJoin.Bevel); return; }
        }
    }
    public double MiterLimit
    {
        get
        {
            var result = renderer.PeekState().__na0fbfa1e782e54c5d20b60fb();
            return result;
        }
        set
        {
            renderer.PeekState().__n5ccb98c5b6cb4ed615c0824d((float)value);
        }
    }
    public double LineDashOffset
    {
        get
        {
            var result = renderer.PeekState().__n5b575ad000eeb4604a31dcb8();
            return result;
        }
        set
        {
            renderer.PeekState().__n130a12168c621e2351e66445((float)value);
        }
    }
    public string Font
    {
        get
        {
            var result = renderer.PeekState().byje();
            return result;
        }
        set
        {
            // The font string is stored as given; no trimming or lower-casing is applied, unlike
            // the enum-backed properties.
            renderer.PeekState().byjf(value);
        }
    }
    public string TextAlign
    {
        get
        {
            // mqv has separate Left/Right and Start/End members. PrepareText resolves Start and
            // End against the CSS direction when positioning text.
            switch (renderer.PeekState().byir())
            {
                case mqv.Left: return StringTable.bjbg(391532605);
                case mqv.Start: return StringTable.bjbg(391543943);
                case mqv.End: return StringTable.bjbg(391557343);
                case mqv.Right: return StringTable.bjbg(391543161);
                case mqv.Center: return StringTable.bjbg(391544554);
            }
            return StringTable.bjbg(391543943);
        }
        set
        {
            // Trimmed and lower-cased like the other keyword setters. An unknown value keeps the
            // current alignment.
            var align = value.Trim().ToLower();
            if (align == StringTable.bjbg(391532605)) { renderer.PeekState().byis(mqv.Left); return; }
            if (align == StringTable.bjbg(391543943)) { renderer.PeekState().byis(mqv.Start); return; }
            if (align == StringTable.bjbg(391557343)) { renderer.PeekState().byis(mqv.End); return; }
            if (align == StringTable.bjbg(391543161)) { renderer.PeekState().byis(mqv.Right); return; }
            if (align == StringTable.bjbg(391544554)) { renderer.PeekState().byis(mqv.Center); return; }
        }
    }
    public string TextBaseline
    {
        get
        {
            switch (renderer.PeekState().byit())
            {
                case piy.Alphabetic: return StringTable.bjbg(391277926);
                case piy.Bottom: return StringTable.bjbg(391543148);
                case piy.Hanging: return StringTable.bjbg(391544464);
                case piy.Ideographic: return StringTable.bjbg(391277699);
                case piy.Middle: return StringTable.bjbg(391566948);
                case piy.Top: return StringTable.bjbg(391524234);
            }
            return StringTable.bjbg(391277926);
        }
        set
        {
            // An unknown baseline keeps the current value, and the getter falls back to the
            // Alphabetic key for any piy value it does not list.
            var baseline = value.Trim().ToLower();
            if (baseline == StringTable.bjbg(391277926)) { renderer.PeekState().byiu(piy.Alphabetic); return; }
            if (baseline == StringTable.bjbg(391543148)) { renderer.PeekState().byiu(piy.Bottom); return; }
            if (baseline == StringTable.bjbg(391544464)) { renderer.PeekState().byiu(piy.Hanging); return; }
            if (baseline == StringTable.bjbg(391277699)) { renderer.PeekState().byiu(piy.Ideographic); return; }
            if (baseline == StringTable.bjbg(391566948)) { renderer.PeekState().byiu(piy.Middle); return; }
            if (baseline == StringTable.bjbg(391524234)) { renderer.PeekState().byiu(piy.Top); return; }
        }
    }
    public bool ImageSmoothingEnabled
    {
        get
        {
            var result = renderer.PeekState().byix();
            return result;
        }
        set
        {
            renderer.PeekState().byiy(value);
        }
    }
    /// <summary>
    /// Always passes false for the direction flag; ArcCounterClockwise lets the caller choose it.
    /// Coordinates stay double for AddSweep, unlike Ellipse, which casts to float.
    /// </summary>
    public void Arc(double x, double y, double radius, double startAngle, double endAngle)
    {
        renderer.AddSweep(x, y, radius, startAngle, endAngle, false);
    }
    public void ArcCounterClockwise(double x, double y, double radius, double startAngle, double endAngle, bool counterClockwise)
    {
        renderer.AddSweep(x, y, radius, startAngle, endAngle, counterClockwise);
    }
    /// <summary>
    /// Only the two tangent points and the radius are passed; the renderer supplies the current
    /// point as the corner's start.
    /// </summary>
    public void ArcTo(double x1, double y1, double x2, double y2, double radius)
    {
        renderer.AddArcSegment((float)x1, (float)y1, (float)x2, (float)y2, (float)radius);
    }
    public void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle)
    {
        // Rotation and angles are cast to float before AddCurve, and Ellipse always passes false
        // for the direction flag.
        renderer.AddCurve((float)x, (float)y, (float)radiusX, (float)radiusY, (float)rotation, (float)startAngle, (float)endAngle, false);
    }
    public void EllipseCounterClockwise(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool counterClockwise)
    {
        renderer.AddCurve((float)x, (float)y, (float)radiusX, (float)radiusY, (float)rotation, (float)startAngle, (float)endAngle, counterClockwise);
    }
    public void __ncebc82c985d7fe439ddef6f9()
    {
        renderer.ClosePath2();
    }
    public void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y)
    {
        renderer.CurveTo(new PointF((float)cp1x, (float)cp1y), new PointF((float)cp2x, (float)cp2y), new PointF((float)x, (float)y));
    }
    public void ClearHitRegions()
    { }
    /// <summary>
    /// Coordinates are passed as doubles to ClipAndClear; no clamping to the canvas bounds is done
    /// here.
    /// </summary>
    public void ClearRect(double x, double y, double width, double height)
    {
        renderer.ClipAndClear(x, y, width, height);
    }
    public void __n19dc64de43adea898a25042e()
    {
        renderer.__n19dc64de43adea898a25042e();
    }
    public ImageData CreateImageData(double width, double height)
    {
        // The checked conversions throw OverflowException for negative, NaN or too-large sizes.
        // Fractional sizes are truncated, so 2.9 becomes 2.
        var w = checked((ulong)width);
        var h = checked((ulong)height);
        // Four bytes per pixel, zero-filled. For example, 2 by 3 gives a 24-byte buffer. The
        // multiplication is checked, so an overflowing product throws instead of wrapping.
        return new RasterImage(w, h, new byte[checked(w * h * 4)]);
    }
    public ImageData CreateImageData(ImageData imageData)
    {
        // Only the dimensions and buffer length are copied; the new buffer is all zeros, not a
        // copy of the source pixels. A Data.Buffer that is not a byte[] makes the cast throw.
        var result = new RasterImage(imageData.Width, imageData.Height, new byte[((byte[])imageData.Data.Buffer).Length]);
        return result;
    }
    public IGradient CreateLinearGradient(double x0, double y0, double x1, double y1)
    {
        // Canvas is cast to LinkElement, which throws InvalidCastException if the canvas element
        // does not derive from it. The radial overload below does the same.
        var gradient = new mwx(x0, y0, x1, y1, (LinkElement)Canvas);
        return gradient;
    }
    public IContext2D CreatePattern(ImageElement3 image, string repetition)
    {
        // The source is encoded to PNG bytes with a null argument, whereas DrawImage passes a crop
        // rectangle. The pattern receives only the bytes, so disposing the PngImage afterwards
        // leaves the pattern usable.
        using (var png = new PngImage(image))
        {
            var pattern = new tjk(renderer, png.ToPngBytes(null), repetition);
            return pattern;
        }
    }
    public IContext2D CreatePattern(CanvasElement image, string repetition)
    {
        using (var png = new PngImage(image))
        {
            var pattern = new tjk(renderer, png.ToPngBytes(null), repetition);
            return pattern;
        }
    }
    public IGradient CreateRadialGradient(double x0, double y0, double r0, double x1, double y1, double r1)
    {
        var gradient = new mwx(x0, y0, r0, x1, y1, r1, (LinkElement)Canvas);
        return gradient;
    }
    public void DrawImage(ImageElement3 image, double dx, double dy)
    {
        // The three-argument overloads draw the whole source at its natural size, using the
        // PngImage's own width and height for both the source and destination rectangles.
        using (var png = new PngImage(image))
            DrawImage(png, 0, 0, png.GetWidth(), png.GetHeight(), dx, dy, png.GetWidth(), png.GetHeight());
    }
    public void DrawImage(CanvasElement image, double dx, double dy)
    {
        using (var png = new PngImage(image))
            DrawImage(png, 0, 0, png.GetWidth(), png.GetHeight(), dx, dy, png.GetWidth(), png.GetHeight());
    }
    public void DrawImage(System.Drawing.Image image, double dx, double dy)
    {
        using (var png = new PngImage(image))
            DrawImage(png, 0, 0, png.GetWidth(), png.GetHeight(), dx, dy, png.GetWidth(), png.GetHeight());
    }
    public void DrawImage(ImageElement3 image, double dx, double dy, double dWidth, double dHeight)
    {
        // The five-argument overloads use the full source image but scale it into the given
        // destination width and height.
        using (var png = new PngImage(image))
            DrawImage(png, 0, 0, png.GetWidth(), png.GetHeight(), dx, dy, dWidth, dHeight);
    }
    public void DrawImage(CanvasElement image, double dx, double dy, double dWidth, double dHeight)
    {
        using (var png = new PngImage(image))
            DrawImage(png, 0, 0, png.GetWidth(), png.GetHeight(), dx, dy, dWidth, dHeight);
    }
    public void DrawImage(System.Drawing.Image image, double dx, double dy, double dWidth, double dHeight)
    {
        using (var png = new PngImage(image))
            DrawImage(png, 0, 0, png.GetWidth(), png.GetHeight(), dx, dy, dWidth, dHeight);
    }
    public void DrawImage(ImageElement3 image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight)
    {
        using (var png = new PngImage(image))
            DrawImage(png, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);
    }
    public void DrawImage(CanvasElement image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight)
    {
        using (var png = new PngImage(image))
            DrawImage(png, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);
    }
    public void DrawImage(System.Drawing.Image image, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight)
    {
        using (var png = new PngImage(image))
            DrawImage(png, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);
    }
    /// <summary>
    /// Clips the source rectangle to the image bounds and shrinks the destination by the same
    /// proportion, so the parts of the source outside the image are dropped rather than stretched.
    /// RectangleF.IsEmpty is true when width or height is zero or negative, so a negative source or
    /// destination size draws nothing.
    /// </summary>
    private void DrawImage(PngImage png, double sx, double sy, double sWidth, double sHeight, double dx, double dy, double dWidth, double dHeight)
    {
        var source = new RectangleF((float)sx, (float)sy, (float)sWidth, (float)sHeight);
        if (source.IsEmpty)
            return;
        var visible = RectangleF.Intersect(source, new System.Drawing.RectangleF(0, 0, png.GetWidth(), png.GetHeight()));
        if (visible.IsEmpty)
            return;
        // For example, a source (-10,0,20,10) on a 100x100 image is clipped to (0,0,10,10). With
        // destination (0,0,40,20), x becomes 0+10*40/20=20, y stays 0, the width is 40*10/20=20,
        // and the height is 20*10/10=20.
        var target = new System.Drawing.RectangleF((float)dx + (visible.X - source.X) * (float)dWidth / source.Width, (float)dy + (visible.Y - source.Y) * (float)dHeight / source.Height, (float)dWidth * visible.Width / source.Width, (float)dHeight * visible.Height / source.Height);
        if (target.IsEmpty)
            return;
        // Only the visible part of the source is encoded, because ToPngBytes receives the clipped
        // rectangle, so the target rectangle must describe just that part.
        renderer.DrawImageData(png.ToPngBytes(visible), ImageFormat2.Png, target);
    }
    public void __nbc20dea1655382b7ecbce669(double x, double y, double width, double height)
    {
        renderer.bpdp((float)x, (float)y, (float)width, (float)height);
    }
    public void FillText(string text, double x, double y)
    {
        FillText(text, x, y, null);
    }
    public void FillText(string text, double x, double y, double maxWidth)
    {
        // The explicit cast to double? makes this call resolve to the nullable overload rather
        // than calling itself again.
        FillText(text, x, y, (System.Nullable<double>)maxWidth);
    }
    public void FillText(string text, double x, double y, System.Nullable<double> maxWidth)
    {
        double width, left, top;
        // PrepareText returns false for null or empty text and for a non-positive maxWidth, in
        // which case nothing is drawn and no scale was pushed.
        if (!PrepareText(text, x, y, maxWidth, out width, out left, out top))
            return;
        renderer.DrawText(text, new System.Drawing.PointF((float)left, (float)top));
        // PrepareText called Save and applied a horizontal scale under exactly this condition. Its
        // width out-value was then set to maxWidth, which is still greater than maxWidth only if
        // it exceeded it before, so this Restore pairs with that Save.
        if (maxWidth.HasValue && width > maxWidth.Value)
            Restore();
    }
    /// <summary>
    /// Computes the measured width and the origin passed to DrawText or DrawTextOutline. When
    /// maxWidth is exceeded, it leaves a Save and a horizontal-scale transform in effect that the
    /// caller must undo with Restore.
    /// </summary>
    private bool PrepareText(string text, double x, double y, System.Nullable<double> maxWidth, out double width, out double left, out double top)
    {
        width = 0;
        left = 0;
        top = 0;
        if (string.IsNullOrEmpty(text))
            return false;
        if (maxWidth.HasValue && maxWidth.Value <= 0d)
            return false;
        // Looks up the canvas element's style through ElementUtil.blyp to read the direction and
        // letter-spacing values. Text placement therefore depends on the canvas element's style,
        // not just on the context state.
        var style = ((IResourceScope)(IStyleSession)ElementUtil.blyp(Canvas)).__n4a2757a533c8455cfd63c224();
        var direction = style.GetPropertyCSSValue(StringTable.bjbg(391532973));
        // The spacing value is read from the primitive by calling __nfb167260dd3a09dcface8021 with
        // argument 9, and is stored in the state via byjc before the text is measured.
        var spacing = ((IPrimitiveValue)style.GetPropertyCSSValue(StringTable.bjbg(391534131))).__nfb167260dd3a09dcface8021(9);
        renderer.PeekState().byjc(spacing);
        //The following code emulates text width restriction by proportional font(set) width scaling 
        var size = renderer.bpdr(text);
        // The spacing is added between characters only, hence Length - 1. For example, a
        // 5-character string measuring 90 with spacing 2 gives 90+2*4=98.
        width = size.Width + spacing * (text.Length - 1);
        double scale = 1;
        // Text wider than maxWidth is squeezed horizontally rather than cut. With width 98 and
        // maxWidth 49, the scale is 0.5, the x axis is scaled by half, and the width used for
        // alignment becomes 49.
        if (maxWidth.HasValue && width > maxWidth.Value)
        {
            Save();
            scale = maxWidth.Value / width;
            Transform(scale, 0, 0, 1, 0, 0);
            width = maxWidth.Value;
        }
        left = x;
        // Start is treated like Left when direction equals gnah and like Right when it equals
        // gnai; End is the reverse. Because left already starts at x, this branch changes nothing,
        // but it lists the left-aligned cases explicitly.
        if (renderer.PeekState().byir() == mqv.Left || (renderer.PeekState().byir() == mqv.Start && direction.Equals(FieldCatalog.FieldKinds.gnah)) ||
            (renderer.PeekState().byir() == mqv.End && direction.Equals(FieldCatalog.FieldKinds.gnai)))
            left = x;
        if (renderer.PeekState().byir() == mqv.Right || (renderer.PeekState().byir() == mqv.End && direction.Equals(FieldCatalog.FieldKinds.gnah)) || (renderer.PeekState().byir() == mqv.Start && direction.Equals(FieldCatalog.FieldKinds.gnai)))
            left = x - width;
        if (renderer.PeekState().byir() == mqv.Center)
            left = x - width / 2;
        // The origin is divided by the scale because the pushed transform multiplies x by it.
        // Centred at x=100 with width 49 and scale 0.5 gives 75.5, then 151, which the transform
        // maps back to 75.5.
        left /= scale;
        top = y;
        // Ascent and descent come from the current font at the current size, and are used to shift
        // y so the requested baseline lands at y.
        var font = renderer.PeekState().__n6951532d2de68b085957757d();
        var fontSize = renderer.PeekState().__n85145662c308ed21f1ad182c();
        var ascent = font.__n83df1db21eca0bb562a85ea8(fontSize);
        var descent = font.__n8d3b65f644d72b1c8fbf1ae4(fontSize);

        if (renderer.PeekState().byit() == piy.Top)
            top = y + ascent + descent;
        if (renderer.PeekState().byit() == piy.Hanging)
            top = y + System.Math.Round((double)((ascent + descent) * 0.8f));
        if (renderer.PeekState().byit() == piy.Middle)
            top = y + (ascent + descent) / 2f;
        if (renderer.PeekState().byit() == piy.Alphabetic)
            top = y + descent;
        if (renderer.PeekState().byit() == piy.Ideographic)
            top = y + descent;
        if (renderer.PeekState().byit() == piy.Bottom)
            top = y;
        // The descent is subtracted after every branch. With ascent 16 and descent 4, the results
        // are Top y+16, Hanging y+12, Middle y+6, Alphabetic and Ideographic y, and Bottom y-4.
        top = top - descent;
        return true;
    }
    public ImageData GetImageData(double sx, double sy, double sw, double sh)
    {
        var result = renderer.CropImage(sx, sy, sw, sh);
        return result;
    }
    public double[] GetLineDash()
    {
        // The dash array is widened from the float values stored in the state, so the returned
        // numbers carry float precision.
        float[] fla = renderer.PeekState().__n95f6a59c6907431581d44fe7();
        double[] dba = Array.ConvertAll<float, double>(fla, z => (double)z);
        return dba;
    }
    public void LineTo(double x, double y)
    {
        renderer.LineTo(new PointF((float)x, (float)y));
    }
    public TextMetrics MeasureText(string text)
    {
        // Only the width from renderer.bpdr is used. The letter spacing that PrepareText adds is
        // not included here, so this width can differ from the width used to place FillText
        // output.
        var metrics = new rxr(renderer.bpdr(text).Width);
        return metrics;
    }
    public void MoveTo(double x, double y)
    {
        renderer.MoveTo(new System.Drawing.PointF((float)x, (float)y));
    }
    public void __n5fe83789b1dead9ffedbe40d(ImageData imageData, double dx, double dy)
    {
        // The destination is truncated to whole pixels with (int), and the call passes a new
        // PixelCursor, an opacity of 1 and false as fixed arguments.
        renderer.CompositeImage(imageData, new Point((int)dx, (int)dy), new PixelCursor(), (float)1, false);
    }
    /// <summary>
    /// Copies the dirty rectangle of imageData into a new buffer and composites that buffer at
    /// dx+dirtyX, dy+dirtyY through the three-argument overload.
    /// </summary>
    public void __n5fe83789b1dead9ffedbe40d(ImageData imageData, double dx, double dy, double dirtyX, double dirtyY, double dirtyWidth, double dirtyHeight)
    {
        // A negative width or height is turned into a positive one anchored at the other edge. For
        // example, dirtyX=10 with dirtyWidth=-4 becomes dirtyX=6, dirtyWidth=4.
        if (dirtyWidth < 0)
        {
            dirtyX += dirtyWidth;
            dirtyWidth = Math.Abs(dirtyWidth);
        }
        if (dirtyHeight < 0)
        {
            dirtyY += dirtyHeight;
            dirtyHeight = Math.Abs(dirtyHeight);
        }

        // The rectangle is clipped on the left and top. For example, dirtyX=-3 with width 10
        // becomes dirtyX=0, width 7.
        if (dirtyX < 0)
        {
            dirtyWidth += dirtyX;
            dirtyX = 0;
        }
        if (dirtyY < 0)
        {
            dirtyHeight += dirtyY;
            dirtyY = 0;
        }

        // Clipped on the right and bottom against the source size, so the copy loop never reads
        // past imageData's rows or columns.
        if (dirtyX + dirtyWidth > imageData.Width) dirtyWidth = imageData.Width - dirtyX;
        if (dirtyY + dirtyHeight > imageData.Height) dirtyHeight = imageData.Height - dirtyY;

        // An empty or fully clipped region ends the call without compositing anything.
        if (dirtyWidth <= 0 || dirtyHeight <= 0) return;
        int Bpp = 4;
        var imageData2 = new RasterImage((ulong)dirtyWidth, (ulong)dirtyHeight, new byte[(int)(dirtyWidth * Bpp * dirtyHeight)]);
        int i, ii, k /*pitch*/, k2/*pitch2*/;
        double i_lt = dirtyX + dirtyWidth;
        double j_lt = dirtyY + dirtyHeight;
        // k and k2 are the row pitches in bytes of the source and the copy, so byte offset = x*4 +
        // y*pitch in each buffer.
        k = (int)imageData.Width * Bpp;
        k2 = (int)imageData2.Width * Bpp;
        i = (int)dirtyX;
        var i_idx = 0;
        while (i < i_lt)
        {
            ii = (int)dirtyY;
            var j_idx = 0;
            while (ii < j_lt)
            {
                // The outer loop walks columns and the inner loop walks rows. Each pixel's four
                // bytes are copied in their existing order.
                imageData2.Data[i_idx * Bpp + j_idx * k2] = imageData.Data[i * Bpp + ii * k];
                imageData2.Data[i_idx * Bpp + j_idx * k2 + 1] = imageData.Data[i * Bpp + ii * k + 1];
                imageData2.Data[i_idx * Bpp + j_idx * k2 + 2] = imageData.Data[i * Bpp + ii * k + 2];
                imageData2.Data[i_idx * Bpp + j_idx * k2 + 3] = imageData.Data[i * Bpp + ii * k + 3];
                ii++;
                j_idx++;
            }
            i++;
            i_idx++;
        }

        // Adding dirtyX and dirtyY keeps the copied pixels at the same canvas position they would
        // have had if the whole image were drawn at dx, dy.
        __n5fe83789b1dead9ffedbe40d(imageData2, dx + dirtyX, dy + dirtyY);
    }
    public void QuadraticCurveTo(double cpx, double cpy, double x, double y)
    {
        var controlPoint = new System.Drawing.PointF((float)cpx, (float)cpy);
        var endPoint = new System.Drawing.PointF((float)x, (float)y);
        // zxa.gocx is given the renderer's current point, the control point and the end point, and
        // returns two points used as the cubic control points for CurveTo.
        var controlPoints = zxa.gocx(renderer.GetCurrentPoint(), controlPoint, endPoint);
        renderer.CurveTo(controlPoints[0], controlPoints[1], endPoint);
    }
    public void Rect(double x, double y, double width, double height)
    {
        renderer.AddRectangle(new System.Drawing.RectangleF((float)x, (float)y, (float)width, (float)height));
    }
    public void RemoveHitRegion(string id)
    {
    }
    /// <summary>
    /// Restore forwards to renderer.ClosePath and Save to renderer.BeginPath. PrepareText and
    /// FillText/StrokeText call them as a pair around scaled text.
    /// </summary>
    public void Restore()
    {
        renderer.ClosePath();
    }
    public void Rotate(double angle)
    {
        try
        {
            var matrix = new System.Drawing.Drawing2D.Matrix();
            // The angle is converted from radians to degrees because System.Drawing's
            // Matrix.Rotate takes degrees. ArgumentException from the state update is swallowed,
            // leaving the transform unchanged.
            matrix.Rotate((float)(angle * 180 / System.Math.PI));
            renderer.PeekState().__nc119d824d8d7a7056184d191(matrix);
        }
        catch (ArgumentException) { }
    }
    public void Save()
    {
        renderer.BeginPath();
    }
    public void Scale(double x, double y)
    {
        try
        {
            // A zero factor is replaced by 1e-9 so the matrix stays invertible instead of
            // collapsing an axis.
            if (x.Equals(0)) x = 1e-9f;
            if (y.Equals(0)) y = 1e-9f;
            renderer.PeekState().__nc119d824d8d7a7056184d191(new System.Drawing.Drawing2D.Matrix((float)x, 0, 0, (float)y, 0, 0));
        }
        catch (ArgumentException) { return; }
    }
    public void __n0add13891ffebc4fe0823153(double[] segments)
    {
        // A null or empty array stores null in the state, and any other array is stored narrowed
        // to float.
        if (segments == null || segments.Length == 0)
        {
            renderer.PeekState().__n9b071c4eb433aff333cf37c0(null);
            return;
        }
        renderer.PeekState().__n9b071c4eb433aff333cf37c0(System.Array.ConvertAll<double, float>(segments, (f) => (float)f));
    }
    /// <summary>
    /// Builds the matrix from the six values and passes it to __n36f6a559954f623b869a3cfc.
    /// Transform, Translate, Scale and Rotate pass theirs to __nc119d824d8d7a7056184d191 instead.
    /// ArgumentException is swallowed.
    /// </summary>
    public void __ndab58a44b908a10e32f986d9(double a, double b, double c, double d, double e, double f)
    {
        try
        {
            renderer.PeekState().__n36f6a559954f623b869a3cfc(new System.Drawing.Drawing2D.Matrix((float)a, (float)b, (float)c, (float)d, (float)e, (float)f));
        }
        catch (ArgumentException) { }
    }
    public void StrokeRect(double x, double y, double width, double height)
    {
        renderer.bpdq((float)x, (float)y, (float)width, (float)height);
    }
    public void StrokeText(string text, double x, double y)
    {
        StrokeText(text, x, y, null);
    }
    /// <summary>
    /// Shares PrepareText with FillText, so alignment, baseline and maxWidth scaling behave
    /// identically. The Restore call pairs with the Save that PrepareText made when it scaled.
    /// </summary>
    public void StrokeText(string text, double x, double y, System.Nullable<double> maxWidth)
    {
        double width, left, top;
        if (!PrepareText(text, x, y, maxWidth, out width, out left, out top))
            return;
        renderer.DrawTextOutline(text, new System.Drawing.PointF((float)left, (float)top));
        if (maxWidth.HasValue && width > maxWidth.Value)
            Restore();
    }
    public void Transform(double a, double b, double c, double d, double e, double f)
    {
        try
        {
            // Any ArgumentException from the matrix or the state update is swallowed, so a
            // rejected matrix leaves the current transform unchanged.
            renderer.PeekState().__nc119d824d8d7a7056184d191(new System.Drawing.Drawing2D.Matrix((float)a, (float)b, (float)c, (float)d, (float)e, (float)f));
        }
        catch (ArgumentException) { }
    }
    public void Translate(double x, double y)
    {
        try
        {
            // A pure translation matrix with identity scale; like Transform, a rejected update is
            // swallowed.
            renderer.PeekState().__nc119d824d8d7a7056184d191(new System.Drawing.Drawing2D.Matrix(1, 0, 0, 1, (float)x, (float)y));
        }
        catch (ArgumentException) { }
    }
    /// <summary>
    /// NonZero maps to Winding, and every other FillRule value maps to Alternate.
    /// </summary>
    private System.Drawing.Drawing2D.FillMode ToFillMode(FillRule rule)
    {
        if (rule == FillRule.NonZero)
            return FillMode.Winding;
        return FillMode.Alternate;
    }
    public void Fill()
    { Fill(FillRule.NonZero); }
    [DomName("fill")]
    public void Fill(string fillRule)
    {
        // Compared exactly, without the trimming and lower-casing the keyword setters apply. Any
        // other string reaches Guards.artz() instead of a fill.
        if (fillRule == StringTable.bjbg(391277713)) { Fill(FillRule.EvenOdd); return; }
        if (fillRule == StringTable.bjbg(391277731)) { Fill(FillRule.NonZero); return; }
        Guards.artz();
    }
    /// <summary>
    /// The overloads without a rule default to FillRule.NonZero, which ToFillMode turns into
    /// FillMode.Winding.
    /// </summary>
    public void Fill(Path2D path)
    {
        Fill(path, FillRule.NonZero);
    }
    public void Fill(FillRule fillRule)
    {
        renderer.SetFillMode(ToFillMode(fillRule));
    }
    public void Fill(Path2D path, FillRule fillRule)
    {
        var mode = ToFillMode(fillRule);
        // The Path2D is resolved through ehmk() and filled with the converted mode. The context's
        // own current path is not involved.
        renderer.FillPath(path.ehmk(), mode);
    }
    public void Clip()
    {
        renderer.CloseFigure();
    }
    public void Clip(Path2D path)
    {
        renderer.StrokePath(path.ehmk());
    }
    public void Stroke()
    {
        renderer.FillWithMode(FillMode.Winding);
    }
    public void Stroke(FillRule fillRule)
    {
        renderer.FillWithMode(ToFillMode(fillRule));
    }
    public void Stroke(Path2D path, FillRule fillRule)
    {
        renderer.ClipToFillPath(path.ehmk(), ToFillMode(fillRule));
    }
    /// <summary>
    /// Defaults to NonZero, so the test uses FillMode.Winding. The Path2D overloads below follow
    /// the same default.
    /// </summary>
    public bool IsPointInPath(double x, double y)
    {
        return IsPointInPath(x, y, FillRule.NonZero);
    }
    public bool IsPointInPath(double x, double y, FillRule fillRule)
    {
        var result = renderer.IsPointInFill(x, y, ToFillMode(fillRule));
        return result;
    }
    public bool IsPointInPath(Path2D path, double x, double y)
    {
        return IsPointInPath(path, x, y, FillRule.NonZero);
    }
    public bool IsPointInPath(Path2D path, double x, double y, FillRule fillRule)
    {
        var result = renderer.IsPointInPath(path.ehmk(), x, y, ToFillMode(fillRule));
        return result;
    }
    public bool IsPointInStroke(double x, double y)
    {
        // Tests against the renderer's current outline. The Path2D overload instead resolves the
        // path through ehmk() first.
        var result = renderer.IsPointInOutline(x, y);
        return result;
    }
    public bool IsPointInStroke(Path2D path, double x, double y)
    {
        var result = renderer.IsPointInStroke(path.ehmk(), x, y);
        return result;
    }
    public void ResetTransform()
    {
        // Passes the identity matrix (1,0,0,1,0,0) to __ndab58a44b908a10e32f986d9, so any matrix
        // error is swallowed the same way.
        __ndab58a44b908a10e32f986d9(1, 0, 0, 1, 0, 0);
    }
}
