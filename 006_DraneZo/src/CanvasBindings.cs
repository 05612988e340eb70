/// <summary>
/// Exposes a 2D canvas drawing context to a script binding layer. RegisterBindings gives the
/// builder a getter and setter for each drawing-state property, and one handler for each drawing
/// method, each under a name taken from StringTable.xmn. Each handler takes the CanvasContext and
/// the script values, turns those values into doubles, strings, booleans, CanvasFillRule members or
/// host objects, and forwards them to one context call. Handlers that produce an object wrap the
/// DomNode2 result through ValueConverter.cill with bybm(), and return null when the context gives
/// none. Methods with several call forms choose one by argument count, and throw
/// NotImplementedException for any other count; too few arguments for a fixed form fail with
/// IndexOutOfRangeException when the array is indexed.
/// </summary>
internal sealed class CanvasBindings : BindingBase<CanvasContext>
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.xmn(-74622785);
    }
    /// <summary>
    /// Runs two phases. First come eighteen fazh calls, one per property: each passes a name, a
    /// ValueKind, a getter and a setter. Then come forty-one fazg calls, one per method. Void
    /// handlers are wrapped as Action&lt;CanvasContext, BindingValue[]&gt;. Handlers that return a
    /// value are wrapped as Func&lt;CanvasContext, BindingValue[], BindingValue&gt;. The delegate
    /// type passed must match the handler's signature.
    /// </summary>
    protected override void RegisterBindings(BindingContext<CanvasContext>.PropertyBuilder builder)
    {
        // The only property registered as ValueKind.Read, with a null setter; the seventeen that
        // follow are ReadWrite and each passes a setter delegate.
        builder.fazh(StringTable.xmn(-74622754), ValueKind.Read, new System.Func<CanvasContext, BindingValue>(GetCanvas), null);
        builder.fazh(StringTable.xmn(-74622773), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetGlobalAlpha), new System.Action<CanvasContext, BindingValue>(SetGlobalAlpha));
        builder.fazh(StringTable.xmn(-74622727), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetGlobalCompositeOperation), new System.Action<CanvasContext, BindingValue>(SetGlobalCompositeOperation));
        builder.fazh(StringTable.xmn(-74622952), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetStrokeStyle), new System.Action<CanvasContext, BindingValue>(SetStrokeStyle));
        builder.fazh(StringTable.xmn(-74622962), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetFillStyle), new System.Action<CanvasContext, BindingValue>(SetFillStyle));
        builder.fazh(StringTable.xmn(-74622914), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetShadowOffsetX), new System.Action<CanvasContext, BindingValue>(SetShadowOffsetX));
        builder.fazh(StringTable.xmn(-74622942), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetShadowOffsetY), new System.Action<CanvasContext, BindingValue>(SetShadowOffsetY));
        builder.fazh(StringTable.xmn(-74622890), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetShadowBlur), new System.Action<CanvasContext, BindingValue>(SetShadowBlur));
        builder.fazh(StringTable.xmn(-74622905), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetShadowColor), new System.Action<CanvasContext, BindingValue>(SetShadowColor));
        builder.fazh(StringTable.xmn(-74622859), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetLineWidth), new System.Action<CanvasContext, BindingValue>(SetLineWidth));
        builder.fazh(StringTable.xmn(-74622875), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetLineCap), new System.Action<CanvasContext, BindingValue>(SetLineCap));
        builder.fazh(StringTable.xmn(-74622057), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetLineJoin), new System.Action<CanvasContext, BindingValue>(SetLineJoin));
        builder.fazh(StringTable.xmn(-74622074), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetMiterLimit), new System.Action<CanvasContext, BindingValue>(SetMiterLimit));
        builder.fazh(StringTable.xmn(-74622025), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetLineDashOffset), new System.Action<CanvasContext, BindingValue>(SetLineDashOffset));
        builder.fazh(StringTable.xmn(-74890701), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetFont), new System.Action<CanvasContext, BindingValue>(SetFont));
        builder.fazh(StringTable.xmn(-74799911), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetTextAlign), new System.Action<CanvasContext, BindingValue>(SetTextAlign));
        builder.fazh(StringTable.xmn(-74621992), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetTextBaseline), new System.Action<CanvasContext, BindingValue>(SetTextBaseline));
        builder.fazh(StringTable.xmn(-74622001), ValueKind.ReadWrite, new System.Func<CanvasContext, BindingValue>(GetImageSmoothingEnabled), new System.Action<CanvasContext, BindingValue>(SetImageSmoothingEnabled));
        // From here on each script method maps to one private handler. The handler gets the raw
        // argument array, so arity checks and conversions happen inside each handler and not in
        // the builder.
        builder.fazg(StringTable.xmn(-74954038), new System.Action<CanvasContext, BindingValue[]>(Save));
        builder.fazg(StringTable.xmn(-74952847), new System.Action<CanvasContext, BindingValue[]>(Restore));
        builder.fazg(StringTable.xmn(-74952966), new System.Action<CanvasContext, BindingValue[]>(Scale));
        builder.fazg(StringTable.xmn(-74953045), new System.Action<CanvasContext, BindingValue[]>(Rotate));
        builder.fazg(StringTable.xmn(-74955049), new System.Action<CanvasContext, BindingValue[]>(Translate));
        builder.fazg(StringTable.xmn(-74902837), new System.Action<CanvasContext, BindingValue[]>(Transform));
        builder.fazg(StringTable.xmn(-74622840), new System.Action<CanvasContext, BindingValue[]>(SetTransform));
        builder.fazg(StringTable.xmn(-74621973), new System.Action<CanvasContext, BindingValue[]>(ResetTransform));
        // These five registrations, and the later ones for IsPointInPath, IsPointInStroke,
        // MeasureText, CreateImageData, GetImageData and GetLineDash, pass a Func because the
        // script call returns a value.
        builder.fazg(StringTable.xmn(-74622180), new System.Func<CanvasContext, BindingValue[], BindingValue>(CreateLinearGradient));
        builder.fazg(StringTable.xmn(-74622149), new System.Func<CanvasContext, BindingValue[], BindingValue>(CreateRadialGradient));
        builder.fazg(StringTable.xmn(-74622170), new System.Func<CanvasContext, BindingValue[], BindingValue>(CreatePattern));
        builder.fazg(StringTable.xmn(-74622134), new System.Action<CanvasContext, BindingValue[]>(ClearRect));
        builder.fazg(StringTable.xmn(-74622086), new System.Action<CanvasContext, BindingValue[]>(FillRect));
        builder.fazg(StringTable.xmn(-74622091), new System.Action<CanvasContext, BindingValue[]>(StrokeRect));
        builder.fazg(StringTable.xmn(-74622310), new System.Action<CanvasContext, BindingValue[]>(BeginPath));
        builder.fazg(StringTable.xmn(-74897691), new System.Action<CanvasContext, BindingValue[]>(Fill));
        builder.fazg(StringTable.xmn(-74955297), new System.Action<CanvasContext, BindingValue[]>(Stroke));
        builder.fazg(StringTable.xmn(-74622326), new System.Action<CanvasContext, BindingValue[]>(DrawFocusIfNeeded));
        builder.fazg(StringTable.xmn(-74903132), new System.Action<CanvasContext, BindingValue[]>(Clip));
        builder.fazg(StringTable.xmn(-74622286), new System.Func<CanvasContext, BindingValue[], BindingValue>(IsPointInPath));
        builder.fazg(StringTable.xmn(-74622298), new System.Func<CanvasContext, BindingValue[], BindingValue>(IsPointInStroke));
        builder.fazg(StringTable.xmn(-74622264), new System.Action<CanvasContext, BindingValue[]>(FillText));
        builder.fazg(StringTable.xmn(-74622213), new System.Action<CanvasContext, BindingValue[]>(StrokeText));
        builder.fazg(StringTable.xmn(-74622232), new System.Func<CanvasContext, BindingValue[], BindingValue>(MeasureText));
        builder.fazg(StringTable.xmn(-74622434), new System.Action<CanvasContext, BindingValue[]>(DrawImage));
        builder.fazg(StringTable.xmn(-74622450), new System.Action<CanvasContext, BindingValue[]>(RemoveHitRegion));
        builder.fazg(StringTable.xmn(-74622416), new System.Action<CanvasContext, BindingValue[]>(ClearHitRegions));
        builder.fazg(StringTable.xmn(-74622374), new System.Func<CanvasContext, BindingValue[], BindingValue>(CreateImageData));
        builder.fazg(StringTable.xmn(-74622388), new System.Func<CanvasContext, BindingValue[], BindingValue>(GetImageData));
        builder.fazg(StringTable.xmn(-74622349), new System.Action<CanvasContext, BindingValue[]>(PutImageData));
        builder.fazg(StringTable.xmn(-74622362), new System.Action<CanvasContext, BindingValue[]>(SetLineDash));
        builder.fazg(StringTable.xmn(-74621548), new System.Func<CanvasContext, BindingValue[], BindingValue>(GetLineDash));
        builder.fazg(StringTable.xmn(-74621510), new System.Action<CanvasContext, BindingValue[]>(ClosePath));
        builder.fazg(StringTable.xmn(-74621526), new System.Action<CanvasContext, BindingValue[]>(MoveTo));
        builder.fazg(StringTable.xmn(-74621529), new System.Action<CanvasContext, BindingValue[]>(LineTo));
        builder.fazg(StringTable.xmn(-74621488), new System.Action<CanvasContext, BindingValue[]>(QuadraticCurveTo));
        builder.fazg(StringTable.xmn(-74621445), new System.Action<CanvasContext, BindingValue[]>(BezierCurveTo));
        builder.fazg(StringTable.xmn(-74621457), new System.Action<CanvasContext, BindingValue[]>(ArcTo));
        builder.fazg(StringTable.xmn(-74621669), new System.Action<CanvasContext, BindingValue[]>(Rect));
        builder.fazg(StringTable.xmn(-74862871), new System.Action<CanvasContext, BindingValue[]>(Arc));
        builder.fazg(StringTable.xmn(-74621674), new System.Action<CanvasContext, BindingValue[]>(Ellipse));
    }
    /// <summary>
    /// Returns null when the context has no canvas node. Otherwise it wraps the node with
    /// ValueConverter.cill, using bybm(), and unwraps the result with cilj into a BindingValue.
    /// </summary>
    private BindingValue GetCanvas(CanvasContext context)
    {
        DomNode2 canvas = context.Canvas;
        if (canvas == null)
        {
            return null;
        }
        return ValueConverter.cill(canvas, bybm()).cilj();
    }
    /// <summary>
    /// Property getters hand the raw context value to fazb. fazb also wraps the boolean from the
    /// hit tests and the dash array from GetLineDash.
    /// </summary>
    private BindingValue GetGlobalAlpha(CanvasContext context)
    {
        return fazb(context.GlobalAlpha);
    }
    private void SetGlobalAlpha(CanvasContext context, BindingValue value)
    {
        // Numeric setters convert the unwrapped value to double. A string such as "0.5" is parsed
        // using the invariant culture.
        context.GlobalAlpha = (double)System.Convert.ChangeType(value.abdk(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }
    private BindingValue GetGlobalCompositeOperation(CanvasContext context)
    {
        return fazb(context.GlobalCompositeOperation);
    }
    /// <summary>
    /// String setters convert with Convert.ChangeType and no culture. A number 2 becomes "2", and a
    /// null unwrapped value stays null because string is a reference type. The context receives
    /// that null unchanged.
    /// </summary>
    private void SetGlobalCompositeOperation(CanvasContext context, BindingValue value)
    {
        context.GlobalCompositeOperation = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetStrokeStyle(CanvasContext context)
    {
        return fazb(context.StrokeStyle);
    }
    /// <summary>
    /// Unlike the other setters, this one reads abcg() rather than abdk() and stores the object as
    /// is, with no conversion. Any kind of value reaches the context's StrokeStyle.
    /// </summary>
    private void SetStrokeStyle(CanvasContext context, BindingValue value)
    {
        context.StrokeStyle = value.abcg();
    }
    private BindingValue GetFillStyle(CanvasContext context)
    {
        return fazb(context.FillStyle);
    }
    /// <summary>
    /// Same pass-through as the stroke style: the object from abcg() goes to FillStyle unconverted,
    /// so the two style setters accept whatever non-string values the context allows.
    /// </summary>
    private void SetFillStyle(CanvasContext context, BindingValue value)
    {
        context.FillStyle = value.abcg();
    }
    private BindingValue GetShadowOffsetX(CanvasContext context)
    {
        return fazb(context.ShadowOffsetX);
    }
    /// <summary>
    /// Numeric setters throw InvalidCastException when the unwrapped value is null, because null
    /// cannot become a double. They throw FormatException for text that does not parse as a number
    /// under the invariant culture.
    /// </summary>
    private void SetShadowOffsetX(CanvasContext context, BindingValue value)
    {
        context.ShadowOffsetX = (double)System.Convert.ChangeType(value.abdk(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }
    private BindingValue GetShadowOffsetY(CanvasContext context)
    {
        return fazb(context.ShadowOffsetY);
    }
    private void SetShadowOffsetY(CanvasContext context, BindingValue value)
    {
        context.ShadowOffsetY = (double)System.Convert.ChangeType(value.abdk(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }
    private BindingValue GetShadowBlur(CanvasContext context)
    {
        return fazb(context.ShadowBlur);
    }
    private void SetShadowBlur(CanvasContext context, BindingValue value)
    {
        context.ShadowBlur = (double)System.Convert.ChangeType(value.abdk(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }
    private BindingValue GetShadowColor(CanvasContext context)
    {
        return fazb(context.ShadowColor);
    }
    private void SetShadowColor(CanvasContext context, BindingValue value)
    {
        // The shadow color is forced to a string. This differs from fill and stroke style, which
        // keep the object as given.
        context.ShadowColor = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetLineWidth(CanvasContext context)
    {
        return fazb(context.LineWidth);
    }
    private void SetLineWidth(CanvasContext context, BindingValue value)
    {
        context.LineWidth = (double)System.Convert.ChangeType(value.abdk(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }
    private BindingValue GetLineCap(CanvasContext context)
    {
        return fazb(context.LineCap);
    }
    private void SetLineCap(CanvasContext context, BindingValue value)
    {
        context.LineCap = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetLineJoin(CanvasContext context)
    {
        return fazb(context.LineJoin);
    }
    private void SetLineJoin(CanvasContext context, BindingValue value)
    {
        context.LineJoin = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetMiterLimit(CanvasContext context)
    {
        return fazb(context.MiterLimit);
    }
    private void SetMiterLimit(CanvasContext context, BindingValue value)
    {
        // Each double setter forwards the converted number without range checks. Zero, negative or
        // NaN values reach the context unchanged, and any limits are the context's to apply.
        context.MiterLimit = (double)System.Convert.ChangeType(value.abdk(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }
    private BindingValue GetLineDashOffset(CanvasContext context)
    {
        return fazb(context.LineDashOffset);
    }
    private void SetLineDashOffset(CanvasContext context, BindingValue value)
    {
        context.LineDashOffset = (double)System.Convert.ChangeType(value.abdk(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }
    private BindingValue GetFont(CanvasContext context)
    {
        return fazb(context.Font);
    }
    private void SetFont(CanvasContext context, BindingValue value)
    {
        context.Font = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetTextAlign(CanvasContext context)
    {
        return fazb(context.TextAlign);
    }
    private void SetTextAlign(CanvasContext context, BindingValue value)
    {
        context.TextAlign = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetTextBaseline(CanvasContext context)
    {
        return fazb(context.TextBaseline);
    }
    private void SetTextBaseline(CanvasContext context, BindingValue value)
    {
        context.TextBaseline = (string)System.Convert.ChangeType(value.abdk(), typeof(string));
    }
    private BindingValue GetImageSmoothingEnabled(CanvasContext context)
    {
        return fazb(context.ImageSmoothingEnabled);
    }
    /// <summary>
    /// The boolean setter accepts true, false, "True" or "true" text, and numbers, where 0 gives
    /// false and any other number gives true. The text "1" throws FormatException, because Convert
    /// only parses the words true and false.
    /// </summary>
    private void SetImageSmoothingEnabled(CanvasContext context, BindingValue value)
    {
        context.ImageSmoothingEnabled = (bool)System.Convert.ChangeType(value.abdk(), typeof(bool));
    }
    /// <summary>
    /// Save and Restore ignore their argument array entirely. Extra script arguments are accepted
    /// and dropped.
    /// </summary>
    private void Save(CanvasContext context, BindingValue[] args)
    {
        context.abfm();
    }
    private void Restore(CanvasContext context, BindingValue[] args)
    {
        context.abef();
    }
    /// <summary>
    /// Method arguments are read with abcg() and converted by Convert.ChangeType with no culture.
    /// Text numbers here are therefore parsed with the current culture, unlike the property setters
    /// above, which use the invariant culture.
    /// </summary>
    private void Scale(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        context.afxz(x, y);
    }
    /// <summary>
    /// The angle is forwarded unchanged. No unit conversion happens in this handler.
    /// </summary>
    private void Rotate(CanvasContext context, BindingValue[] args)
    {
        double angle = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        context.abpp(angle);
    }
    private void Translate(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        context.afya(x, y);
    }
    /// <summary>
    /// Reads exactly six numbers in the order m11, m12, m21, m22, dx, dy from args[0] to args[5].
    /// With five arguments, args[5] throws IndexOutOfRangeException before the context is touched.
    /// A seventh argument is ignored.
    /// </summary>
    private void Transform(CanvasContext context, BindingValue[] args)
    {
        double m11 = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double m12 = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double m21 = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double m22 = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        double dx = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
        double dy = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
        context.ackj(m11, m12, m21, m22, dx, dy);
    }
    /// <summary>
    /// Unpacks the same six values in the same order as Transform, but forwards them to afyb
    /// instead of ackj. The two handlers differ only in that target call.
    /// </summary>
    private void SetTransform(CanvasContext context, BindingValue[] args)
    {
        double m11 = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double m12 = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double m21 = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double m22 = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        double dx = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
        double dy = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
        context.afyb(m11, m12, m21, m22, dx, dy);
    }
    /// <summary>
    /// Takes no arguments; anything passed is ignored.
    /// </summary>
    private void ResetTransform(CanvasContext context, BindingValue[] args)
    {
        context.afyc();
    }
    /// <summary>
    /// Reads four coordinates in the order x0, y0, x1, y1. The "as DomNode2" cast means that a null
    /// result, or a result of any other type, returns null to the script instead of a wrapped
    /// object.
    /// </summary>
    private BindingValue CreateLinearGradient(CanvasContext context, BindingValue[] args)
    {
        DomNode2 gradient;
        double x0 = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y0 = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double x1 = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double y1 = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        gradient = context.afyd(x0, y0, x1, y1) as DomNode2;
        if (gradient == null)
        {
            return null;
        }
        return ValueConverter.cill(gradient, bybm()).cilj();
    }
    /// <summary>
    /// Reads six values, start circle x0, y0, r0 and then end circle x1, y1, r1, and forwards them
    /// to afye. A result that is not a DomNode2 maps to null, as in the linear case.
    /// </summary>
    private BindingValue CreateRadialGradient(CanvasContext context, BindingValue[] args)
    {
        DomNode2 gradient;
        double x0 = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y0 = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double r0 = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double x1 = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        double y1 = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
        double r1 = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
        gradient = context.afye(x0, y0, r0, x1, y1, r1) as DomNode2;
        if (gradient == null)
        {
            return null;
        }
        return ValueConverter.cill(gradient, bybm()).cilj();
    }
    /// <summary>
    /// Supports only the two-argument form. The first argument is tested as ImageNode before Frame,
    /// and both branches call an overload of afyf. A first argument of neither type throws
    /// NotImplementedException with a fixed message. Any other argument count throws with a message
    /// formatted with that count.
    /// </summary>
    private BindingValue CreatePattern(CanvasContext context, BindingValue[] args)
    {
        DomNode2 imagePattern, framePattern;
        int count = args.Length;
        if (count == 2)
        {
            if (args[0].abcg() is ImageNode)
            {
                ImageNode image = (ImageNode)args[0].abcg();
                // The repetition is cast, not converted. Null text passes through to the context,
                // but a non-string value such as a number throws InvalidCastException.
                string imageRepetition = (string)args[1].abcg();
                imagePattern = context.afyf(image, imageRepetition) as DomNode2;
                if (imagePattern == null)
                {
                    return null;
                }
                return ValueConverter.cill(imagePattern, bybm()).cilj();
            }
            if (args[0].abcg() is Frame)
            {
                Frame frame = (Frame)args[0].abcg();
                string frameRepetition = (string)args[1].abcg();
                framePattern = context.afyf(frame, frameRepetition) as DomNode2;
                if (framePattern == null)
                {
                    return null;
                }
                return ValueConverter.cill(framePattern, bybm()).cilj();
            }
            throw new System.NotImplementedException(StringTable.xmn(-74621696));
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621577), args.Length));
    }
    /// <summary>
    /// ClearRect, FillRect and StrokeRect all read x, y, width and height in that order. They
    /// differ only in the context call: afyg, afyh or afyi.
    /// </summary>
    private void ClearRect(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double width = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double height = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        context.afyg(x, y, width, height);
    }
    private void FillRect(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double width = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double height = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        context.afyh(x, y, width, height);
    }
    private void StrokeRect(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double width = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double height = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        context.afyi(x, y, width, height);
    }
    /// <summary>
    /// Takes no arguments; the current path is reset through afyj.
    /// </summary>
    private void BeginPath(CanvasContext context, BindingValue[] args)
    {
        context.afyj();
    }
    /// <summary>
    /// Dispatches on argument count. Zero arguments fills with abvg() and the context's defaults.
    /// One argument is either a fill rule or a CanvasPath. Two arguments are a path and a rule. Any
    /// other count leaves the switch through default and reaches the throw at the end.
    /// </summary>
    private void Fill(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        switch (count)
        {
            default:
                break;
            case 0:
                context.abvg();
                return;
            case 1:
                string ruleName;
                Aspose.Html.Dom.Canvas.CanvasFillRule rule;
                // A string or numeric argument is read as a fill rule. Its ToString() is parsed
                // with ignoreCase true, so "evenodd" and "EVENODD" match the same member. Because
                // Enum.Parse accepts numeric text, an int 1 becomes "1" and yields value 1. A
                // double 1.5 becomes "1.5" and throws ArgumentException.
                if (args[0].abcg() is string || args[0].abcg() is int || args[0].abcg() is double)
                {
                    ruleName = args[0].abcg().ToString();
                    rule = (Aspose.Html.Dom.Canvas.CanvasFillRule)System.Enum.Parse(typeof(Aspose.Html.Dom.Canvas.CanvasFillRule), ruleName, true);
                    context.abvg(rule);
                    return;
                }
                // A single argument that is neither a rule nor a CanvasPath returns without
                // filling and without throwing.
                if (!(args[0].abcg() is CanvasPath))
                {
                    return;
                }
                CanvasPath path = (CanvasPath)args[0].abcg();
                context.abvg(path);
                return;
            case 2:
                {
                    // In the two-argument form the first value is hard cast to CanvasPath, so any
                    // other type throws InvalidCastException. The rule is parsed
                    // case-insensitively, as in the one-argument form.
                    CanvasPath fillPath = (CanvasPath)args[0].abcg();
                    string fillRuleName = args[1].abcg().ToString();
                    Aspose.Html.Dom.Canvas.CanvasFillRule fillRule = (Aspose.Html.Dom.Canvas.CanvasFillRule)System.Enum.Parse(typeof(Aspose.Html.Dom.Canvas.CanvasFillRule), fillRuleName, true);
                    context.abvg(fillPath, fillRule);
                    return;
                }
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621771), args.Length));
    }
    /// <summary>
    /// Zero arguments strokes through abvh(). One argument must be a CanvasPath, or the cast throws
    /// InvalidCastException. Two or more arguments throw NotImplementedException with the count in
    /// the message.
    /// </summary>
    private void Stroke(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        if (count == 0)
        {
            context.abvh();
            return;
        }
        if (count == 1)
        {
            CanvasPath path = (CanvasPath)args[0].abcg();
            context.abvh(path);
            return;
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621710), args.Length));
    }
    /// <summary>
    /// The element argument is hard cast to BindingAdapter. A value of another type throws
    /// InvalidCastException, and a missing argument throws IndexOutOfRangeException.
    /// </summary>
    private void DrawFocusIfNeeded(CanvasContext context, BindingValue[] args)
    {
        BindingAdapter element = (BindingAdapter)args[0].abcg();
        context.afyk(element);
    }
    /// <summary>
    /// Same arities as Fill: zero, one (rule) or two (path and rule). A single argument here is
    /// always treated as a rule name, never as a path.
    /// </summary>
    private void Clip(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        switch (count)
        {
            default:
                break;
            case 0:
                context.addb();
                return;
            case 1:
                {
                    // The rule name gets its first character upper-cased, and the rest is left as
                    // given. It is then parsed case-sensitively, so "evenodd" becomes "Evenodd"
                    // and must match a member name exactly. Unlike Fill, "EVENODD" stays as is,
                    // and an empty string throws IndexOutOfRangeException at ruleName[0].
                    string ruleName = args[0].abcg().ToString();
                    System.Type ruleType = typeof(Aspose.Html.Dom.Canvas.CanvasFillRule);
                    char first = ruleName[0];
                    Aspose.Html.Dom.Canvas.CanvasFillRule rule = (Aspose.Html.Dom.Canvas.CanvasFillRule)System.Enum.Parse(ruleType, string.Concat(first.ToString().ToUpper(), ruleName.Substring(1)));
                    context.addb(rule);
                    return;
                }
            case 2:
                {
                    // The path is hard cast to CanvasPath, and the rule goes through the same
                    // capitalize-then-parse step as the one-argument form.
                    CanvasPath path = (CanvasPath)args[0].abcg();
                    string ruleName = args[1].abcg().ToString();
                    System.Type ruleType = typeof(Aspose.Html.Dom.Canvas.CanvasFillRule);
                    char first = ruleName[0];
                    Aspose.Html.Dom.Canvas.CanvasFillRule rule = (Aspose.Html.Dom.Canvas.CanvasFillRule)System.Enum.Parse(ruleType, string.Concat(first.ToString().ToUpper(), ruleName.Substring(1)));
                    context.addb(path, rule);
                    return;
                }
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621895), args.Length));
    }
    /// <summary>
    /// Accepts three arguments (x, y, rule) or four (path, x, y, rule). The fill rule is required,
    /// so a two-argument call throws NotImplementedException. The rule is capitalized and parsed
    /// case-sensitively, as in Clip, and the boolean from afyl is wrapped with fazb.
    /// </summary>
    private BindingValue IsPointInPath(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        if (count == 3)
        {
            double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
            double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
            string ruleName = args[2].abcg().ToString();
            System.Type ruleType = typeof(Aspose.Html.Dom.Canvas.CanvasFillRule);
            char first = ruleName[0];
            Aspose.Html.Dom.Canvas.CanvasFillRule rule = (Aspose.Html.Dom.Canvas.CanvasFillRule)System.Enum.Parse(ruleType, string.Concat(first.ToString().ToUpper(), ruleName.Substring(1)));
            bool inside = context.afyl(x, y, rule);
            return fazb(inside);
        }
        if (count == 4)
        {
            CanvasPath path = (CanvasPath)args[0].abcg();
            double x = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
            double y = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
            string ruleName = args[3].abcg().ToString();
            System.Type ruleType = typeof(Aspose.Html.Dom.Canvas.CanvasFillRule);
            char first = ruleName[0];
            Aspose.Html.Dom.Canvas.CanvasFillRule rule = (Aspose.Html.Dom.Canvas.CanvasFillRule)System.Enum.Parse(ruleType, string.Concat(first.ToString().ToUpper(), ruleName.Substring(1)));
            bool inside = context.afyl(path, x, y, rule);
            return fazb(inside);
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621882), args.Length));
    }
    /// <summary>
    /// Reads only x and y and tests them with afym. There is no path form, and any arguments past
    /// the second are ignored.
    /// </summary>
    private BindingValue IsPointInStroke(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        bool inside = context.afym(x, y);
        return fazb(inside);
    }
    /// <summary>
    /// The text is cast, not converted, so a number throws InvalidCastException. maxWidth stays
    /// null for a three-argument call and is set only when a fourth argument is present. Any
    /// argument past the fourth is ignored.
    /// </summary>
    private void FillText(CanvasContext context, BindingValue[] args)
    {
        string text = (string)args[0].abcg();
        double x = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double? maxWidth;
        maxWidth = null;
        if (args.Length > 3)
        {
            maxWidth = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        }
        context.afuv(text, x, y, maxWidth);
    }
    /// <summary>
    /// Same unpacking as FillText, with maxWidth null unless a fourth argument exists. The call
    /// goes to afuw instead of afuv.
    /// </summary>
    private void StrokeText(CanvasContext context, BindingValue[] args)
    {
        string text = (string)args[0].abcg();
        double x = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double? maxWidth;
        maxWidth = null;
        if (args.Length > 3)
        {
            maxWidth = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        }
        context.afuw(text, x, y, maxWidth);
    }
    /// <summary>
    /// The text argument must be a string or null. The metrics node from afyn is wrapped for
    /// script, or null is returned when afyn yields no DomNode2.
    /// </summary>
    private BindingValue MeasureText(CanvasContext context, BindingValue[] args)
    {
        string text = (string)args[0].abcg();
        DomNode2 metrics = context.afyn(text) as DomNode2;
        if (metrics == null)
        {
            return null;
        }
        return ValueConverter.cill(metrics, bybm()).cilj();
    }
    /// <summary>
    /// Three call forms, chosen by count: 3 gives a destination point, 5 gives a destination
    /// rectangle, and 9 gives a source rectangle followed by a destination rectangle. Each form
    /// accepts an ImageNode or a Frame as its first argument.
    /// </summary>
    private void DrawImage(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        switch (count)
        {
            case 3:
                {
                    if (args[0].abcg() is ImageNode)
                    {
                        ImageNode image = (ImageNode)args[0].abcg();
                        double dx = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
                        double dy = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
                        context.afux(image, dx, dy);
                        return;
                    }
                    if (args[0].abcg() is Frame)
                    {
                        Frame frame = (Frame)args[0].abcg();
                        double dx = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
                        double dy = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
                        context.afux(frame, dx, dy);
                    }
                    // A first argument that is neither an ImageNode nor a Frame falls through to
                    // this return. The draw is skipped silently, unlike CreatePattern, which
                    // throws for the same case.
                    return;
                }
            case 5:
                {
                    if (args[0].abcg() is ImageNode)
                    {
                        ImageNode image = (ImageNode)args[0].abcg();
                        double dx = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
                        double dy = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
                        double dWidth = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
                        double dHeight = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
                        context.afux(image, dx, dy, dWidth, dHeight);
                        return;
                    }
                    if (args[0].abcg() is Frame)
                    {
                        Frame frame = (Frame)args[0].abcg();
                        double dx = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
                        double dy = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
                        double dWidth = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
                        double dHeight = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
                        context.afux(frame, dx, dy, dWidth, dHeight);
                    }
                    return;
                }
            // Source values come first, sx, sy, sWidth, sHeight from args[1] to args[4], then
            // destination values dx, dy, dWidth, dHeight from args[5] to args[8].
            case 9:
                {
                    if (args[0].abcg() is ImageNode)
                    {
                        ImageNode image = (ImageNode)args[0].abcg();
                        double sx = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
                        double sy = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
                        double sWidth = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
                        double sHeight = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
                        double dx = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
                        double dy = (double)System.Convert.ChangeType(args[6].abcg(), typeof(double));
                        double dWidth = (double)System.Convert.ChangeType(args[7].abcg(), typeof(double));
                        double dHeight = (double)System.Convert.ChangeType(args[8].abcg(), typeof(double));
                        context.afux(image, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);
                        return;
                    }
                    if (args[0].abcg() is Frame)
                    {
                        Frame frame = (Frame)args[0].abcg();
                        double sx = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
                        double sy = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
                        double sWidth = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
                        double sHeight = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
                        double dx = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
                        double dy = (double)System.Convert.ChangeType(args[6].abcg(), typeof(double));
                        double dWidth = (double)System.Convert.ChangeType(args[7].abcg(), typeof(double));
                        double dHeight = (double)System.Convert.ChangeType(args[8].abcg(), typeof(double));
                        context.afux(frame, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight);
                    }
                    return;
                }
        }
        // Reached only for counts other than 3, 5 or 9, so a four-argument call fails here instead
        // of using a partial form.
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621052), args.Length));
    }
    /// <summary>
    /// The id is cast to string, so a numeric id throws InvalidCastException.
    /// </summary>
    private void RemoveHitRegion(CanvasContext context, BindingValue[] args)
    {
        string id = (string)args[0].abcg();
        context.afyp(id);
    }
    /// <summary>
    /// Takes no arguments and clears through afyq.
    /// </summary>
    private void ClearHitRegions(CanvasContext context, BindingValue[] args)
    {
        context.afyq();
    }
    /// <summary>
    /// One argument is a PointValue source passed to one overload of afyr. Two arguments are a
    /// width and a height passed to another overload. A count of 0 or 3 or more skips both branches
    /// and reaches the throw.
    /// </summary>
    private BindingValue CreateImageData(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        DomNode2 sizedData, copiedData;
        if (count != 1)
        {
            if (count == 2)
            {
                double width = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
                double height = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
                sizedData = context.afyr(width, height) as DomNode2;
                if (sizedData == null)
                {
                    return null;
                }
                return ValueConverter.cill(sizedData, bybm()).cilj();
            }
        }
        else
        {
            // The source is hard cast to PointValue. A different object throws
            // InvalidCastException before afyr is called.
            PointValue source = (PointValue)args[0].abcg();
            copiedData = context.afyr(source) as DomNode2;
            if (copiedData == null)
            {
                return null;
            }
            return ValueConverter.cill(copiedData, bybm()).cilj();
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74620986), args.Length));
    }
    /// <summary>
    /// Reads x, y, width and height and returns the wrapped result of afys, or null when afys gives
    /// no DomNode2.
    /// </summary>
    private BindingValue GetImageData(CanvasContext context, BindingValue[] args)
    {
        DomNode2 imageData;
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double width = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double height = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        imageData = context.afys(x, y, width, height) as DomNode2;
        if (imageData == null)
        {
            return null;
        }
        return ValueConverter.cill(imageData, bybm()).cilj();
    }
    /// <summary>
    /// Three arguments place the PointValue data at dx, dy. Seven arguments add a dirty rectangle
    /// in the order dirtyX, dirtyY, dirtyWidth, dirtyHeight. Every other count throws
    /// NotImplementedException with the count in the message.
    /// </summary>
    private void PutImageData(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        if (count == 3)
        {
            PointValue imageData = (PointValue)args[0].abcg();
            double dx = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
            double dy = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
            context.afyt(imageData, dx, dy);
            return;
        }
        if (count == 7)
        {
            PointValue imageData = (PointValue)args[0].abcg();
            double dx = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
            double dy = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
            double dirtyX = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
            double dirtyY = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
            double dirtyWidth = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
            double dirtyHeight = (double)System.Convert.ChangeType(args[6].abcg(), typeof(double));
            context.afyt(imageData, dx, dy, dirtyX, dirtyY, dirtyWidth, dirtyHeight);
            return;
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621126), args.Length));
    }
    private void SetLineDash(CanvasContext context, BindingValue[] args)
    {
        // The argument itself, not its abcg() value, is cast to JsArray. The script must pass an
        // array binding value, or the cast throws InvalidCastException.
        JsArray segments = (JsArray)args[0];
        // An empty array clears the context's current dash list and returns early.
        if (segments.aciv() == 0)
        {
            context.apye(new double[0]);
            return;
        }
        // The buffer is sized from aciv(), and apbe() items fill it in enumeration order. For
        // example, a script array [5, 3] becomes the doubles {5.0, 3.0} passed to apye.
        double[] values = new double[segments.aciv()];
        System.Collections.Generic.IEnumerable<BindingValue> items = segments.apbe();
        int index = 0;
        foreach (BindingValue item in items)
        {
            values[index++] = (double)System.Convert.ChangeType(item.abcg(), typeof(double));
        }
        context.apye(values);
    }
    /// <summary>
    /// Ignores its arguments and returns the array from apyd wrapped by fazb.
    /// </summary>
    private BindingValue GetLineDash(CanvasContext context, BindingValue[] args)
    {
        double[] segments = context.apyd();
        return fazb(segments);
    }
    /// <summary>
    /// Takes no arguments and closes the current path through acme.
    /// </summary>
    private void ClosePath(CanvasContext context, BindingValue[] args)
    {
        context.acme();
    }
    /// <summary>
    /// MoveTo and LineTo both read x then y. MoveTo calls acmc and LineTo calls acmd.
    /// </summary>
    private void MoveTo(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        context.acmc(x, y);
    }
    private void LineTo(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        context.acmd(x, y);
    }
    /// <summary>
    /// The control point comes first (cpx, cpy), then the end point (x, y). All four are forwarded
    /// to acwm.
    /// </summary>
    private void QuadraticCurveTo(CanvasContext context, BindingValue[] args)
    {
        double cpx = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double cpy = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double x = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        context.acwm(cpx, cpy, x, y);
    }
    /// <summary>
    /// Two control points, then the end point, read from args[0] to args[5] and forwarded to acwn
    /// in that order.
    /// </summary>
    private void BezierCurveTo(CanvasContext context, BindingValue[] args)
    {
        double cp1x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double cp1y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double cp2x = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double cp2y = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        double x = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
        context.acwn(cp1x, cp1y, cp2x, cp2y, x, y);
    }
    /// <summary>
    /// Reads the first tangent point, the second tangent point, and then the radius. The radius is
    /// forwarded to acwo without a sign check.
    /// </summary>
    private void ArcTo(CanvasContext context, BindingValue[] args)
    {
        double x1 = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y1 = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double x2 = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double y2 = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        double radius = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
        context.acwo(x1, y1, x2, y2, radius);
    }
    /// <summary>
    /// Rect forwards to acwp, a different context call from the afyh and afyi calls used by
    /// FillRect and StrokeRect.
    /// </summary>
    private void Rect(CanvasContext context, BindingValue[] args)
    {
        double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
        double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
        double width = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
        double height = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
        context.acwp(x, y, width, height);
    }
    /// <summary>
    /// Five arguments call acwq without a direction. Six arguments add anticlockwise, converted
    /// like the boolean setter, so a number 0 gives false. Any other count throws
    /// NotImplementedException.
    /// </summary>
    private void Arc(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        if (count == 5)
        {
            double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
            double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
            double radius = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
            double startAngle = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
            double endAngle = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
            context.acwq(x, y, radius, startAngle, endAngle);
            return;
        }
        if (count == 6)
        {
            double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
            double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
            double radius = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
            double startAngle = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
            double endAngle = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
            bool anticlockwise = (bool)System.Convert.ChangeType(args[5].abcg(), typeof(bool));
            context.acwq(x, y, radius, startAngle, endAngle, anticlockwise);
            return;
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621061), args.Length));
    }
    /// <summary>
    /// Seven arguments are center x and y, radiusX, radiusY, rotation, startAngle and endAngle. An
    /// eighth adds anticlockwise. Counts other than 7 or 8 throw NotImplementedException with the
    /// count in the message.
    /// </summary>
    private void Ellipse(CanvasContext context, BindingValue[] args)
    {
        int count = args.Length;
        if (count == 7)
        {
            double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
            double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
            double radiusX = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
            double radiusY = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
            double rotation = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
            double startAngle = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
            double endAngle = (double)System.Convert.ChangeType(args[6].abcg(), typeof(double));
            context.acwr(x, y, radiusX, radiusY, rotation, startAngle, endAngle);
            return;
        }
        if (count == 8)
        {
            double x = (double)System.Convert.ChangeType(args[0].abcg(), typeof(double));
            double y = (double)System.Convert.ChangeType(args[1].abcg(), typeof(double));
            double radiusX = (double)System.Convert.ChangeType(args[2].abcg(), typeof(double));
            double radiusY = (double)System.Convert.ChangeType(args[3].abcg(), typeof(double));
            double rotation = (double)System.Convert.ChangeType(args[4].abcg(), typeof(double));
            double startAngle = (double)System.Convert.ChangeType(args[5].abcg(), typeof(double));
            double endAngle = (double)System.Convert.ChangeType(args[6].abcg(), typeof(double));
            bool anticlockwise = (bool)System.Convert.ChangeType(args[7].abcg(), typeof(bool));
            context.acwr(x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise);
            return;
        }
        throw new System.NotImplementedException(string.Format(StringTable.xmn(-74621309), args.Length));
    }
}
