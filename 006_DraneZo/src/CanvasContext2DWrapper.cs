/*
 * Exposes a RenderingContext2D to script code as a bound object. RegisterMembers maps
 * script-visible names, taken from StringTable, to the private getter, setter and method handlers
 * below. Property handlers convert between the context's CLR properties and ScriptValue2 values in
 * both directions. Method handlers receive the script arguments as a ScriptValue2 array, convert
 * each position and forward them to the matching call on the context. Handlers with several script
 * forms choose one by argument count and, for images, by the runtime type of the first argument;
 * object results are wrapped through ValueConverter.dygb with the binding's ckio() value.
 */
using System;
using System.Collections.Generic;

using SCP = System.Convert;

/// <summary>
/// Holds no fields of its own, so every handler works only on the context instance passed in and on
/// base members such as ckio and cxub.
/// </summary>
internal sealed class CanvasContext2DWrapper : ElementBinding<RenderingContext2D>
{
    /// <summary>
    /// Only forwards the BindingContext to the ElementBinding base constructor.
    /// </summary>
    public CanvasContext2DWrapper(BindingContext context) :
  base(context)
    {
    }

    /// <summary>
    /// Returns the script-side class name from a StringTable entry. The SpecialName attribute only
    /// flags the method for tooling and reflection and does not change how C# callers invoke it.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string ProxyClassName() { return StringTable.zlf(-881249592); }

    /// <summary>
    /// cxuh entries pair a name and a MemberKind with a getter and an optional setter. cxug entries
    /// pair a name with a handler over the whole argument array. Handlers built as Func return a
    /// ScriptValue2 to the caller, while Action handlers return nothing.
    /// </summary>
    protected override void RegisterMembers(AttributeRegistry<RenderingContext2D>.Builder builder)
    {
        // Canvas is the only Read entry, and its setter slot is a null literal cast to the setter
        // delegate type so the argument types of the cxuh call stay explicit.
        builder.cxuh(StringTable.zlf(-881249623), MemberKind.Read, new Func<RenderingContext2D, ScriptValue2>(GetCanvas), (Action<RenderingContext2D, ScriptValue2>)null);
        // Every other property is ReadWrite with paired handlers. Numeric setters convert with the
        // invariant culture, the fill and stroke styles pass the raw object, and the string and
        // boolean setters use ChangeType without a provider.
        builder.cxuh(StringTable.zlf(-881249628), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetGlobalAlpha), new Action<RenderingContext2D, ScriptValue2>(SetGlobalAlpha));
        builder.cxuh(StringTable.zlf(-881249610), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetGlobalCompositeOperation), new Action<RenderingContext2D, ScriptValue2>(SetGlobalCompositeOperation));
        builder.cxuh(StringTable.zlf(-881249641), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetStrokeStyle), new Action<RenderingContext2D, ScriptValue2>(SetStrokeStyle));
        builder.cxuh(StringTable.zlf(-881249415), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetFillStyle), new Action<RenderingContext2D, ScriptValue2>(SetFillStyle));
        builder.cxuh(StringTable.zlf(-881249463), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetShadowOffsetX), new Action<RenderingContext2D, ScriptValue2>(SetShadowOffsetX));
        builder.cxuh(StringTable.zlf(-881249443), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetShadowOffsetY), new Action<RenderingContext2D, ScriptValue2>(SetShadowOffsetY));
        builder.cxuh(StringTable.zlf(-881249503), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetShadowBlur), new Action<RenderingContext2D, ScriptValue2>(SetShadowBlur));
        builder.cxuh(StringTable.zlf(-881249488), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetShadowColor), new Action<RenderingContext2D, ScriptValue2>(SetShadowColor));
        builder.cxuh(StringTable.zlf(-881249534), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetLineWidth), new Action<RenderingContext2D, ScriptValue2>(SetLineWidth));
        builder.cxuh(StringTable.zlf(-881249518), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetLineCap), new Action<RenderingContext2D, ScriptValue2>(SetLineCap));
        builder.cxuh(StringTable.zlf(-881249312), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetLineJoin), new Action<RenderingContext2D, ScriptValue2>(SetLineJoin));
        builder.cxuh(StringTable.zlf(-881249295), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetMiterLimit), new Action<RenderingContext2D, ScriptValue2>(SetMiterLimit));
        builder.cxuh(StringTable.zlf(-881249344), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetLineDashOffset), new Action<RenderingContext2D, ScriptValue2>(SetLineDashOffset));
        builder.cxuh(StringTable.zlf(-881141824), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetFont), new Action<RenderingContext2D, ScriptValue2>(SetFont));
        builder.cxuh(StringTable.zlf(-881248554), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetTextAlign), new Action<RenderingContext2D, ScriptValue2>(SetTextAlign));
        builder.cxuh(StringTable.zlf(-881249321), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetTextBaseline), new Action<RenderingContext2D, ScriptValue2>(SetTextBaseline));
        builder.cxuh(StringTable.zlf(-881249352), MemberKind.ReadWrite, new Func<RenderingContext2D, ScriptValue2>(GetImageSmoothingEnabled), new Action<RenderingContext2D, ScriptValue2>(SetImageSmoothingEnabled));
        // Each method handler checks arity itself, either through a switch on the argument count
        // or by indexing positions directly.
        builder.cxug(StringTable.zlf(-881074995), new Action<RenderingContext2D, ScriptValue2[]>(Save));
        builder.cxug(StringTable.zlf(-881076189), new Action<RenderingContext2D, ScriptValue2[]>(Restore));
        builder.cxug(StringTable.zlf(-881076010), new Action<RenderingContext2D, ScriptValue2[]>(Scale));
        builder.cxug(StringTable.zlf(-881075975), new Action<RenderingContext2D, ScriptValue2[]>(Rotate));
        builder.cxug(StringTable.zlf(-881078075), new Action<RenderingContext2D, ScriptValue2[]>(Translate));
        builder.cxug(StringTable.zlf(-881162374), new Action<RenderingContext2D, ScriptValue2[]>(SetTransform));
        builder.cxug(StringTable.zlf(-881249561), new Action<RenderingContext2D, ScriptValue2[]>(Transform));
        builder.cxug(StringTable.zlf(-881249404), new Action<RenderingContext2D, ScriptValue2[]>(ResetTransform));
        // Gradients, patterns, hit tests, text measuring, image data and the dash getter register
        // as Func handlers because they hand a value back to the script.
        builder.cxug(StringTable.zlf(-880882581), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(CreateLinearGradient));
        builder.cxug(StringTable.zlf(-880882572), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(CreateRadialGradient));
        builder.cxug(StringTable.zlf(-880882607), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(CreatePattern));
        builder.cxug(StringTable.zlf(-880882651), new Action<RenderingContext2D, ScriptValue2[]>(Rect));
        builder.cxug(StringTable.zlf(-880882635), new Action<RenderingContext2D, ScriptValue2[]>(ClearRect));
        builder.cxug(StringTable.zlf(-880882686), new Action<RenderingContext2D, ScriptValue2[]>(FillRect));
        builder.cxug(StringTable.zlf(-880882667), new Action<RenderingContext2D, ScriptValue2[]>(BeginPath));
        builder.cxug(StringTable.zlf(-881151192), new Action<RenderingContext2D, ScriptValue2[]>(Fill));
        builder.cxug(StringTable.zlf(-881076787), new Action<RenderingContext2D, ScriptValue2[]>(Stroke));
        builder.cxug(StringTable.zlf(-880882459), new Action<RenderingContext2D, ScriptValue2[]>(DrawFocusIfNeeded));
        builder.cxug(StringTable.zlf(-881163159), new Action<RenderingContext2D, ScriptValue2[]>(Clip));
        builder.cxug(StringTable.zlf(-880882483), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(IsPointInPath));
        builder.cxug(StringTable.zlf(-880882479), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(IsPointInStroke));
        builder.cxug(StringTable.zlf(-880882521), new Action<RenderingContext2D, ScriptValue2[]>(FillText));
        builder.cxug(StringTable.zlf(-880882508), new Action<RenderingContext2D, ScriptValue2[]>(StrokeText));
        builder.cxug(StringTable.zlf(-880882553), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(MeasureText));
        builder.cxug(StringTable.zlf(-880882327), new Action<RenderingContext2D, ScriptValue2[]>(DrawImage));
        builder.cxug(StringTable.zlf(-880882311), new Action<RenderingContext2D, ScriptValue2[]>(Import));
        builder.cxug(StringTable.zlf(-880882353), new Action<RenderingContext2D, ScriptValue2[]>(ClearImport));
        builder.cxug(StringTable.zlf(-880882347), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(CreateImageData));
        builder.cxug(StringTable.zlf(-880882373), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(GetImageData));
        builder.cxug(StringTable.zlf(-880882420), new Action<RenderingContext2D, ScriptValue2[]>(PutImageData));
        builder.cxug(StringTable.zlf(-880882415), new Action<RenderingContext2D, ScriptValue2[]>(SetLineDash));
        builder.cxug(StringTable.zlf(-880882205), new Func<RenderingContext2D, ScriptValue2[], ScriptValue2>(GetLineDash));
        builder.cxug(StringTable.zlf(-880882187), new Action<RenderingContext2D, ScriptValue2[]>(ClosePath));
        builder.cxug(StringTable.zlf(-880882235), new Action<RenderingContext2D, ScriptValue2[]>(MoveTo));
        builder.cxug(StringTable.zlf(-880882224), new Action<RenderingContext2D, ScriptValue2[]>(LineTo));
        builder.cxug(StringTable.zlf(-880882257), new Action<RenderingContext2D, ScriptValue2[]>(AddRect));
        builder.cxug(StringTable.zlf(-880882252), new Action<RenderingContext2D, ScriptValue2[]>(BezierCurveTo));
        builder.cxug(StringTable.zlf(-880882280), new Action<RenderingContext2D, ScriptValue2[]>(ArcTo));
        builder.cxug(StringTable.zlf(-880882284), new Action<RenderingContext2D, ScriptValue2[]>(QuadraticCurveTo));
        builder.cxug(StringTable.zlf(-881181847), new Action<RenderingContext2D, ScriptValue2[]>(Arc));
        builder.cxug(StringTable.zlf(-880882079), new Action<RenderingContext2D, ScriptValue2[]>(Ellipse));
    }

    /// <summary>
    /// A context without a canvas yields a null script value. Otherwise the ElementReference is
    /// converted with ValueConverter.dygb, using this binding's ckio() result, and unwrapped with
    /// dyfz. Every object-returning handler here uses the same wrapping path.
    /// </summary>
    private ScriptValue2 GetCanvas(RenderingContext2D obj)
    {
        ElementReference val = obj.Canvas;
        if (val == null) return null;
        return ValueConverter.dygb(val, this.ckio()).dyfz();
    }

    /// <summary>
    /// Scalar getters such as this one hand the property value to the base cxub conversion
    /// unchanged; this handler applies no range check or rounding.
    /// </summary>
    private ScriptValue2 GetGlobalAlpha(RenderingContext2D obj)
    {
        return this.cxub(obj.GlobalAlpha);
    }

    private void SetGlobalAlpha(RenderingContext2D obj, ScriptValue2 value)
    {
        // apuz gives the script value's payload. With InvariantCulture, a string such as "0.5"
        // parses with a dot as the decimal separator on any machine. A null payload throws
        // InvalidCastException because double is a value type, and a value such as 2 is not
        // clamped here.
        obj.GlobalAlpha = (double)SCP.ChangeType(value.apuz(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }

    private ScriptValue2 GetGlobalCompositeOperation(RenderingContext2D obj)
    {
        return this.cxub(obj.GlobalCompositeOperation);
    }

    private void SetGlobalCompositeOperation(RenderingContext2D obj, ScriptValue2 value)
    {
        // ChangeType to string uses the value's own conversion, so a number 5 becomes "5" and a
        // null payload stays null; no list of allowed names is checked in this handler.
        obj.GlobalCompositeOperation = (string)SCP.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetStrokeStyle(RenderingContext2D obj)
    {
        return this.cxub(obj.StrokeStyle);
    }

    private void SetStrokeStyle(RenderingContext2D obj, ScriptValue2 value)
    {
        // The object from zoz is assigned without any conversion, so a colour string, a gradient
        // or a pattern object passes through unchanged.
        obj.StrokeStyle = value.zoz();
    }

    private ScriptValue2 GetFillStyle(RenderingContext2D obj)
    {
        return this.cxub(obj.FillStyle);
    }

    private void SetFillStyle(RenderingContext2D obj, ScriptValue2 value)
    {
        // Same pass-through as the stroke style: the object from zoz is assigned as it is.
        obj.FillStyle = value.zoz();
    }

    private ScriptValue2 GetShadowOffsetX(RenderingContext2D obj)
    {
        return this.cxub(obj.ShadowOffsetX);
    }

    private void SetShadowOffsetX(RenderingContext2D obj, ScriptValue2 value)
    {
        // Because invariant parsing allows thousands separators, a string "1,5" converts to 15,
        // not 1.5; a plain number or "1.5" converts as expected.
        obj.ShadowOffsetX = (double)SCP.ChangeType(value.apuz(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }

    private ScriptValue2 GetShadowOffsetY(RenderingContext2D obj)
    {
        return this.cxub(obj.ShadowOffsetY);
    }

    private void SetShadowOffsetY(RenderingContext2D obj, ScriptValue2 value)
    {
        obj.ShadowOffsetY = (double)SCP.ChangeType(value.apuz(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }

    private ScriptValue2 GetShadowBlur(RenderingContext2D obj)
    {
        return this.cxub(obj.ShadowBlur);
    }

    private void SetShadowBlur(RenderingContext2D obj, ScriptValue2 value)
    {
        // Negative values are not rejected here. Any value that converts to double is accepted,
        // including an int or a numeric string.
        obj.ShadowBlur = (double)SCP.ChangeType(value.apuz(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }

    private ScriptValue2 GetShadowColor(RenderingContext2D obj)
    {
        return this.cxub(obj.ShadowColor);
    }

    private void SetShadowColor(RenderingContext2D obj, ScriptValue2 value)
    {
        // Unlike the fill and stroke styles, the shadow colour is forced to a string, so a
        // non-string object becomes its converted text.
        obj.ShadowColor = (string)SCP.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetLineWidth(RenderingContext2D obj)
    {
        return this.cxub(obj.LineWidth);
    }

    private void SetLineWidth(RenderingContext2D obj, ScriptValue2 value)
    {
        // This handler does no validation, so zero, negative or NaN widths reach the context
        // unchanged.
        obj.LineWidth = (double)SCP.ChangeType(value.apuz(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }

    private ScriptValue2 GetLineCap(RenderingContext2D obj)
    {
        return this.cxub(obj.LineCap);
    }

    private void SetLineCap(RenderingContext2D obj, ScriptValue2 value)
    {
        // The string-valued line and text settings (cap, join, font, text align and baseline) all
        // use ChangeType to string, which needs no culture for a string target.
        obj.LineCap = (string)SCP.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetLineJoin(RenderingContext2D obj)
    {
        return this.cxub(obj.LineJoin);
    }

    private void SetLineJoin(RenderingContext2D obj, ScriptValue2 value)
    {
        obj.LineJoin = (string)SCP.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetMiterLimit(RenderingContext2D obj)
    {
        return this.cxub(obj.MiterLimit);
    }

    private void SetMiterLimit(RenderingContext2D obj, ScriptValue2 value)
    {
        obj.MiterLimit = (double)SCP.ChangeType(value.apuz(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }

    private ScriptValue2 GetLineDashOffset(RenderingContext2D obj)
    {
        return this.cxub(obj.LineDashOffset);
    }

    private void SetLineDashOffset(RenderingContext2D obj, ScriptValue2 value)
    {
        obj.LineDashOffset = (double)SCP.ChangeType(value.apuz(), typeof(double), System.Globalization.CultureInfo.InvariantCulture);
    }

    private ScriptValue2 GetFont(RenderingContext2D obj)
    {
        return this.cxub(obj.Font);
    }

    private void SetFont(RenderingContext2D obj, ScriptValue2 value)
    {
        // The font text is forwarded exactly as written; no part of it is parsed in this handler.
        obj.Font = (string)SCP.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetTextAlign(RenderingContext2D obj)
    {
        return this.cxub(obj.TextAlign);
    }

    private void SetTextAlign(RenderingContext2D obj, ScriptValue2 value)
    {
        obj.TextAlign = (string)SCP.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetTextBaseline(RenderingContext2D obj)
    {
        return this.cxub(obj.TextBaseline);
    }

    private void SetTextBaseline(RenderingContext2D obj, ScriptValue2 value)
    {
        obj.TextBaseline = (string)SCP.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetImageSmoothingEnabled(RenderingContext2D obj)
    {
        return this.cxub(obj.ImageSmoothingEnabled);
    }

    private void SetImageSmoothingEnabled(RenderingContext2D obj, ScriptValue2 value)
    {
        // ChangeType to bool accepts booleans, numbers and the strings "True" and "False" in any
        // letter case. An int 0 gives false and 2 gives true, while a string such as "yes" throws
        // FormatException.
        obj.ImageSmoothingEnabled = (bool)SCP.ChangeType(value.apuz(), typeof(bool));
    }

    /// <summary>
    /// Zero-argument handlers ignore the argument array, so any extra script arguments are dropped;
    /// Save forwards to abpv and Restore to bcsl.
    /// </summary>
    private void Save(RenderingContext2D obj, ScriptValue2[] values)
    {
        obj.abpv();
    }

    private void Restore(RenderingContext2D obj, ScriptValue2[] values)
    {
        obj.bcsl();
    }

    /// <summary>
    /// Arguments here are read with zoz and converted without a format provider, so a numeric
    /// string parses with the current culture, unlike the property setters. Fewer than two
    /// arguments throw IndexOutOfRangeException at the array access, and extra ones are ignored.
    /// </summary>
    private void Scale(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        obj.asfc(_x, _y);
    }

    /// <summary>
    /// The angle is forwarded to awdm unchanged; this handler does no unit conversion.
    /// </summary>
    private void Rotate(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _angle = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        obj.awdm(_angle);
    }

    private void Translate(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        obj.bddt(_x, _y);
    }

    /// <summary>
    /// The six arguments are read in positional order, a through f, and passed to zuk in the same
    /// order without any change.
    /// </summary>
    private void SetTransform(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _a = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _b = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _c = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _d = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        double _e = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

        double _f = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

        obj.zuk(_a, _b, _c, _d, _e, _f);
    }

    /// <summary>
    /// Uses the same six-argument layout as SetTransform; the only difference is the target call,
    /// ztd.
    /// </summary>
    private void Transform(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _a = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _b = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _c = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _d = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        double _e = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

        double _f = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

        obj.ztd(_a, _b, _c, _d, _e, _f);
    }

    /// <summary>
    /// Forwards to bddu and ignores any arguments.
    /// </summary>
    private void ResetTransform(RenderingContext2D obj, ScriptValue2[] values)
    {
        obj.bddu();
    }

    /// <summary>
    /// The four coordinates become x0, y0, x1 and y1. The result of bddv goes through an object
    /// cast and an as-check, so anything other than an ElementReference reaches the script as null,
    /// just like a null result.
    /// </summary>
    private ScriptValue2 CreateLinearGradient(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x0 = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y0 = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _x1 = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _y1 = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        ElementReference grd = (object)obj.bddv(_x0, _y0, _x1, _y1) as ElementReference;
        if (grd == null) return null;
        return ValueConverter.dygb(grd, this.ckio()).dyfz();
    }

    /// <summary>
    /// Six positions in the order x0, y0, r0, x1, y1, r1: each radius follows its centre pair,
    /// unlike the linear gradient's four plain coordinates.
    /// </summary>
    private ScriptValue2 CreateRadialGradient(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x0 = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y0 = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _r0 = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _x1 = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        double _y1 = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

        double _r1 = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

        ElementReference grd = (object)obj.bddw(_x0, _y0, _r0, _x1, _y1, _r1) as ElementReference;
        if (grd == null) return null;
        return ValueConverter.dygb(grd, this.ckio()).dyfz();
    }

    /// <summary>
    /// Only the two-argument form is handled. The source is tested first as ImageAsset and then as
    /// CanvasSourceAsset, each calling the matching bddx overload. Any other source type throws
    /// NotImplementedException, and any other argument count throws one whose message includes the
    /// count.
    /// </summary>
    private ScriptValue2 CreatePattern(RenderingContext2D obj, ScriptValue2[] values)
    {
        switch (values.Length)
        {


            case 2:

                if (values[0].zoz() is ImageAsset)
                {

                    ImageAsset _image = (ImageAsset)values[0].zoz();

                    // The repetition is a direct cast, not a conversion: a null stays null, while
                    // a number argument throws InvalidCastException.
                    string _repetition = (string)values[1].zoz();

                    ElementReference ptt = (object)obj.bddx(_image, _repetition) as ElementReference;
                    if (ptt == null) return null;
                    return ValueConverter.dygb(ptt, this.ckio()).dyfz();

                }

                if (values[0].zoz() is CanvasSourceAsset)
                {

                    CanvasSourceAsset _image = (CanvasSourceAsset)values[0].zoz();

                    string _repetition = (string)values[1].zoz();

                    ElementReference ptt = (object)obj.bddx(_image, _repetition) as ElementReference;
                    if (ptt == null) return null;
                    return ValueConverter.dygb(ptt, this.ckio()).dyfz();

                }


                throw new NotImplementedException(StringTable.zlf(-880882049));
        }


        throw new NotImplementedException(string.Format(StringTable.zlf(-880882176), values.Length));
    }

    /// <summary>
    /// Rect and AddRect read the same x, y, width and height arguments but forward to different
    /// calls, bddy here and cgbx there.
    /// </summary>
    private void Rect(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _width = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _height = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        obj.bddy(_x, _y, _width, _height);
    }

    /// <summary>
    /// Same four-number layout as Rect, forwarded to baka.
    /// </summary>
    private void ClearRect(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _width = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _height = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        obj.baka(_x, _y, _width, _height);
    }

    /// <summary>
    /// Same layout again, forwarded to bddz; negative widths or heights are passed through as
    /// given.
    /// </summary>
    private void FillRect(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _width = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _height = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        obj.bddz(_x, _y, _width, _height);
    }

    private void BeginPath(RenderingContext2D obj, ScriptValue2[] values)
    {
        obj.bdea();
    }

    /// <summary>
    /// With no arguments agma() runs with no parameters. One argument is either a fill rule or a
    /// Path2D. Two arguments are a Path2D followed by a rule. Any other count throws
    /// NotImplementedException with the count.
    /// </summary>
    private void Fill(RenderingContext2D obj, ScriptValue2[] values)
    {
        switch (values.Length)
        {
            case 0:
                obj.agma();
                break;
            case 1:
                // Ints and doubles are accepted as rules because Enum.Parse also takes a numeric
                // string: an int 1 becomes "1" and parses to the CanvasFillRule with underlying
                // value 1. Names are matched here without regard to case.
                if (values[0].zoz() is string || values[0].zoz() is int || values[0].zoz() is double)
                {
                    string _fillRule = values[0].zoz().ToString();
                    Aspose.Html.Dom.Canvas.CanvasFillRule _fillRuleEnum = (Aspose.Html.Dom.Canvas.CanvasFillRule)Enum.Parse(typeof(Aspose.Html.Dom.Canvas.CanvasFillRule), _fillRule, true);
                    obj.agma(_fillRuleEnum);
                }
                else if (values[0].zoz() is Path2D)
                {
                    Path2D _path = (Path2D)values[0].zoz();
                    obj.agma(_path);
                }
                break;
            case 2:
                // The first argument is cast, not tested, so anything other than a Path2D throws
                // InvalidCastException before the rule is parsed.
                Path2D _path2 = (Path2D)values[0].zoz();
                string _fillRule2 = values[1].zoz().ToString();
                Aspose.Html.Dom.Canvas.CanvasFillRule _fillRuleEnum2 = (Aspose.Html.Dom.Canvas.CanvasFillRule)Enum.Parse(typeof(Aspose.Html.Dom.Canvas.CanvasFillRule), _fillRule2, true);
                obj.agma(_path2, _fillRuleEnum2);
                break;
            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880881982), values.Length));

        }
    }

    /// <summary>
    /// With no arguments amie() strokes with no parameters. One argument must be a Path2D and is
    /// cast directly. Any other count throws NotImplementedException with the count in the message.
    /// </summary>
    private void Stroke(RenderingContext2D obj, ScriptValue2[] values)
    {
        switch (values.Length)
        {
            case 0:
                obj.amie();
                break;
            case 1:
                Path2D _path = (Path2D)values[0].zoz();
                obj.amie(_path);
                break;
            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880882035), values.Length));
        }
    }

    /// <summary>
    /// The single argument is cast to DomElement: a missing argument throws
    /// IndexOutOfRangeException and a wrong type throws InvalidCastException.
    /// </summary>
    private void DrawFocusIfNeeded(RenderingContext2D obj, ScriptValue2[] values)
    {
        DomElement _element = (DomElement)values[0].zoz();

        obj.bdeb(_element);
    }

    /// <summary>
    /// Clip upper-cases only the first letter and then parses with case sensitivity. So "evenodd"
    /// is parsed as "Evenodd" and "nonzero" as "Nonzero", the rest of the text must already match a
    /// member name exactly, and an empty string throws at the index access.
    /// </summary>
    private void Clip(RenderingContext2D obj, ScriptValue2[] values)
    {
        string _fillRule;
        switch (values.Length)
        {
            case 0:
                obj.bajw();
                break;
            case 1:
                _fillRule = values[0].zoz().ToString();
                Aspose.Html.Dom.Canvas.CanvasFillRule _fillRuleEnum = (Aspose.Html.Dom.Canvas.CanvasFillRule)Enum.Parse(typeof(Aspose.Html.Dom.Canvas.CanvasFillRule), _fillRule[0].ToString().ToUpper() + _fillRule.Substring(1));
                obj.bajw(_fillRuleEnum);
                break;
            case 2:
                // The two-argument form takes the path first and then the rule, the same order
                // Fill uses.
                Path2D _path = (Path2D)values[0].zoz();
                _fillRule = values[1].zoz().ToString();
                Aspose.Html.Dom.Canvas.CanvasFillRule _fillRuleEnum2 = (Aspose.Html.Dom.Canvas.CanvasFillRule)Enum.Parse(typeof(Aspose.Html.Dom.Canvas.CanvasFillRule), _fillRule[0].ToString().ToUpper() + _fillRule.Substring(1));
                obj.bajw(_path, _fillRuleEnum2);
                break;
            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880881802), values.Length));
        }
    }

    /// <summary>
    /// Three arguments are x, y and a rule; four are a Path2D, x, y and a rule. Both forms need a
    /// rule, so a two-argument call reaches the default case and throws NotImplementedException.
    /// </summary>
    private ScriptValue2 IsPointInPath(RenderingContext2D obj, ScriptValue2[] values)
    {
        string _fillRule;
        switch (values.Length)
        {
            case 3:
                //double x, double y, CanvasFillRule fillRule

                double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));
                double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));
                _fillRule = values[2].zoz().ToString();
                // Same first-letter capitalisation as Clip: "evenodd" becomes "Evenodd" before the
                // case-sensitive parse.
                Aspose.Html.Dom.Canvas.CanvasFillRule _fillRuleEnum = (Aspose.Html.Dom.Canvas.CanvasFillRule)Enum.Parse(typeof(Aspose.Html.Dom.Canvas.CanvasFillRule), _fillRule[0].ToString().ToUpper() + _fillRule.Substring(1));
                bool _retb1 = obj.bdec(_x, _y, _fillRuleEnum);
                // The bool from bdec is converted through cxub before it returns to the script.
                return this.cxub(_retb1);

            case 4:
                Path2D _path = (Path2D)values[0].zoz();

                double _x2 = (double)SCP.ChangeType(values[1].zoz(), typeof(double));
                double _y2 = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                _fillRule = values[3].zoz().ToString();
                Aspose.Html.Dom.Canvas.CanvasFillRule _fillRuleEnum2 = (Aspose.Html.Dom.Canvas.CanvasFillRule)Enum.Parse(typeof(Aspose.Html.Dom.Canvas.CanvasFillRule), _fillRule[0].ToString().ToUpper() + _fillRule.Substring(1));

                bool _retb = obj.bdec(_path, _x2, _y2, _fillRuleEnum2);
                return this.cxub(_retb);

            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880881871), values.Length));

        }
    }

    /// <summary>
    /// Only the first two arguments are read as x and y, and any further arguments are ignored.
    /// </summary>
    private ScriptValue2 IsPointInStroke(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        bool _retb = obj.bded(_x, _y);
        return this.cxub(_retb);
    }

    /// <summary>
    /// The text is a direct cast, so a number throws InvalidCastException instead of being turned
    /// into a string. maxWidth stays null with three arguments and is taken from the fourth when
    /// present; arguments after the fourth are ignored.
    /// </summary>
    private void FillText(RenderingContext2D obj, ScriptValue2[] values)
    {
        string _text = (string)values[0].zoz();

        double _x = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double? _maxWidth = null;

        if (values.Length > 3)
        {

            _maxWidth = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        }

        obj.bdee(_text, _x, _y, _maxWidth);
    }

    /// <summary>
    /// Same argument layout and optional maxWidth as FillText, forwarded to bdef.
    /// </summary>
    private void StrokeText(RenderingContext2D obj, ScriptValue2[] values)
    {
        string _text = (string)values[0].zoz();

        double _x = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double? _maxWidth = null;

        if (values.Length > 3)
        {

            _maxWidth = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        }

        obj.bdef(_text, _x, _y, _maxWidth);
    }

    /// <summary>
    /// The text is a direct cast. The bdeg result is wrapped like the gradients, and a null or
    /// non-ElementReference result gives the script null.
    /// </summary>
    private ScriptValue2 MeasureText(RenderingContext2D obj, ScriptValue2[] values)
    {
        string _text = (string)values[0].zoz();

        ElementReference res = (object)obj.bdeg(_text) as ElementReference;
        if (res == null) return null;
        return ValueConverter.dygb(res, this.ckio()).dyfz();
    }

    /// <summary>
    /// Three, five and nine arguments select the three bako overloads. In each form ImageAsset is
    /// tested before CanvasSourceAsset, and the numbers are converted only after a type check
    /// passes.
    /// </summary>
    private void DrawImage(RenderingContext2D obj, ScriptValue2[] values)
    {
        switch (values.Length)
        {
            //[overload]
            //void drawImage(HTMLOrSVGImageElement image, double dx, double dy);
            case 3:                
                if (values[0].zoz() is ImageAsset)
                {
                    ImageAsset _image = (ImageAsset)values[0].zoz();

                    double _dx = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                    double _dy = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                    obj.bako(_image, _dx, _dy);
                }
                else if (values[0].zoz() is CanvasSourceAsset)
                {
                    CanvasSourceAsset _image = (CanvasSourceAsset)values[0].zoz();

                    double _dx = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                    double _dy = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                    obj.bako(_image, _dx, _dy);
                }


                break;
            //[overload]
            //void drawImage(HTMLOrSVGImageElement image, double dx, double dy, double dw, double dh);
            case 5:                
                if (values[0].zoz() is ImageAsset)
                {
                    ImageAsset _image = (ImageAsset)values[0].zoz();

                    double _dx = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                    double _dy = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                    double _dw = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                    double _dh = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                    obj.bako(_image, _dx, _dy, _dw, _dh);
                }
                else if (values[0].zoz() is CanvasSourceAsset)
                {
                    CanvasSourceAsset _image = (CanvasSourceAsset)values[0].zoz();

                    double _dx = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                    double _dy = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                    double _dw = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                    double _dh = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                    obj.bako(_image, _dx, _dy, _dw, _dh);
                }

                break;
            //[overload]
            //void drawImage(HTMLOrSVGImageElement image, double sx, double sy, double sw, double sh, double dx, double dy, double dw, double dh);
            case 9:               
                // With nine arguments, the source rectangle sx, sy, sw, sh sits at positions 1 to
                // 4 and the destination rectangle at positions 5 to 8. bako receives them in that
                // order.
                if (values[0].zoz() is ImageAsset)
                {
                    ImageAsset _image = (ImageAsset)values[0].zoz();

                    double _sx = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                    double _sy = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                    double _sw = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                    double _sh = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                    double _dx = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

                    double _dy = (double)SCP.ChangeType(values[6].zoz(), typeof(double));

                    double _dw = (double)SCP.ChangeType(values[7].zoz(), typeof(double));

                    double _dh = (double)SCP.ChangeType(values[8].zoz(), typeof(double));

                    obj.bako(_image, _sx, _sy, _sw, _sh, _dx, _dy, _dw, _dh);
                }
                else if (values[0].zoz() is CanvasSourceAsset)
                {
                    CanvasSourceAsset _image = (CanvasSourceAsset)values[0].zoz();

                    double _sx = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                    double _sy = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                    double _sw = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                    double _sh = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                    double _dx = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

                    double _dy = (double)SCP.ChangeType(values[6].zoz(), typeof(double));

                    double _dw = (double)SCP.ChangeType(values[7].zoz(), typeof(double));

                    double _dh = (double)SCP.ChangeType(values[8].zoz(), typeof(double));

                    obj.bako(_image, _sx, _sy, _sw, _sh, _dx, _dy, _dw, _dh);
                }

                break;
            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880881677), values.Length));
        }
    }

    /// <summary>
    /// Import casts its single argument to string and forwards it to bdei, and ClearImport forwards
    /// to bdej with no arguments.
    /// </summary>
    private void Import(RenderingContext2D obj, ScriptValue2[] values)
    {
        string _image = (string)values[0].zoz();

        obj.bdei(_image);
    }

    private void ClearImport(RenderingContext2D obj, ScriptValue2[] values)
    {
        obj.bdej();
    }

    /// <summary>
    /// One argument is cast to ImageSource and passed to one bdek overload. Two are converted to a
    /// width and a height for the other overload. Both results are wrapped like the other
    /// object-returning handlers, and any other count throws NotImplementedException with the
    /// count.
    /// </summary>
    private ScriptValue2 CreateImageData(RenderingContext2D obj, ScriptValue2[] values)
    {
        switch (values.Length)
        {
            case 1:

                ImageSource image = (ImageSource)values[0].zoz();
                ElementReference res = (object)obj.bdek(image) as ElementReference;
                if (res == null) return null;
                return ValueConverter.dygb(res, this.ckio()).dyfz();
            //[overload]
            //ImageData createImageData(double sw, double sh);
            case 2:
                double _sw = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

                double _sh = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                ElementReference res1 = (object)obj.bdek(_sw, _sh) as ElementReference;
                if (res1 == null) return null;
                return ValueConverter.dygb(res1, this.ckio()).dyfz();

            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880881743), values.Length));
        }
    }

    /// <summary>
    /// Four numbers give the source rectangle sx, sy, sw and sh. The bdel result is wrapped, or
    /// becomes null when it is not an ElementReference.
    /// </summary>
    private ScriptValue2 GetImageData(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _sx = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _sy = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _sw = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _sh = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        ElementReference res = (object)obj.bdel(_sx, _sy, _sw, _sh) as ElementReference;
        if (res == null) return null;
        return ValueConverter.dygb(res, this.ckio()).dyfz();
    }

    /// <summary>
    /// Three arguments place the ImageSource at dx, dy. Seven arguments add a dirty rectangle at
    /// positions 3 to 6, which bdem receives after the destination point. Any other count throws
    /// NotImplementedException with the count.
    /// </summary>
    private void PutImageData(RenderingContext2D obj, ScriptValue2[] values)
    {
        switch (values.Length)
        {
            case 3:
                ImageSource _imageData = (ImageSource)values[0].zoz();

                double _dx = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                double _dy = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                obj.bdem(_imageData, _dx, _dy);
                break;
            case 7:
                ImageSource _imageData1 = (ImageSource)values[0].zoz();

                double _dx1 = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                double _dy1 = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                double _dirtyX = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                double _dirtyY = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                double _dirtyWidth = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

                double _dirtyHeight = (double)SCP.ChangeType(values[6].zoz(), typeof(double));

                obj.bdem(_imageData1, _dx1, _dy1, _dirtyX, _dirtyY, _dirtyWidth, _dirtyHeight);
                break;
            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880883595), values.Length));
        }
    }

    /// <summary>
    /// values[0] itself, not its zoz payload, is cast to NumberList, so the script argument must
    /// already be that type; anything else throws InvalidCastException.
    /// </summary>
    private void SetLineDash(RenderingContext2D obj, ScriptValue2[] values)
    {
        NumberList _segments = (NumberList)(object)values[0];
        // An empty list clears the current dash pattern, so lines are drawn solid again.
        if (_segments.afsd() == 0)
        {
            obj.cgbz(new double[0]);
            return;
        }
        // The array is sized from afsd() and filled in enumeration order from arke(), so the two
        // must agree. For a list [5, 10] this builds {5, 10}, while more enumerated items than
        // afsd() reports would run past the end of the array.
        double[] _segmentsArr = new double[_segments.afsd()];

        IEnumerable<ScriptValue2> enumerator = _segments.arke();

        int index = 0;

        foreach (ScriptValue2 jsValue in enumerator)
        {
            // Each element is converted without a format provider, so numeric strings parse with
            // the current culture.
            _segmentsArr[index++] = (double)SCP.ChangeType(jsValue.zoz(), typeof(double));
        }

        obj.cgbz(_segmentsArr);
    }

    /// <summary>
    /// Returns the array from cgbw converted through cxub and ignores the arguments.
    /// </summary>
    private ScriptValue2 GetLineDash(RenderingContext2D obj, ScriptValue2[] values)
    {
        double[] retArr = obj.cgbw();

        return this.cxub(retArr);
    }

    /// <summary>
    /// Forwards to airv and ignores any arguments.
    /// </summary>
    private void ClosePath(RenderingContext2D obj, ScriptValue2[] values)
    {
        obj.airv();
    }

    /// <summary>
    /// MoveTo and LineTo share the x, y layout and differ only in the target call, agzw here and
    /// agzx there.
    /// </summary>
    private void MoveTo(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        obj.agzw(_x, _y);
    }

    private void LineTo(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        obj.agzx(_x, _y);
    }

    /// <summary>
    /// Same layout as Rect, forwarded to cgbx.
    /// </summary>
    private void AddRect(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _width = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _height = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        obj.cgbx(_x, _y, _width, _height);
    }

    /// <summary>
    /// Reads two control points and then the end point, in the order cp1x, cp1y, cp2x, cp2y, x, y,
    /// and forwards them unchanged to cgbu.
    /// </summary>
    private void BezierCurveTo(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _cp1x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _cp1y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _cp2x = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _cp2y = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        double _x = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

        obj.cgbu(_cp1x, _cp1y, _cp2x, _cp2y, _x, _y);
    }

    /// <summary>
    /// Reads the control point, then the end point, then the radius as the fifth argument; this
    /// handler does not check the radius sign.
    /// </summary>
    private void ArcTo(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _cpx = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _cpy = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _x = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        double _radius = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

        obj.cgbt(_cpx, _cpy, _x, _y, _radius);
    }

    /// <summary>
    /// Reads one control point and then the end point, forwarded to cgby.
    /// </summary>
    private void QuadraticCurveTo(RenderingContext2D obj, ScriptValue2[] values)
    {
        double _cpx = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

        double _cpy = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

        double _x = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

        double _y = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

        obj.cgby(_cpx, _cpy, _x, _y);
    }

    /// <summary>
    /// Five arguments call aicl without a direction flag. A sixth argument is converted to bool and
    /// selects the overload that takes it, so 0 gives false and any other number gives true. Any
    /// other count throws NotImplementedException with the count.
    /// </summary>
    private void Arc(RenderingContext2D obj, ScriptValue2[] values)
    {
        switch (values.Length)
        {
            case 5:
                double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

                double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                double _radius = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                double _startAngle = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                double _endAngle = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                obj.aicl(_x, _y, _radius, _startAngle, _endAngle);
                break;
            case 6:
                double _x1 = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

                double _y1 = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                double _radius1 = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                double _startAngle1 = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                double _endAngle1 = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                bool _anticlockwise = (bool)SCP.ChangeType(values[5].zoz(), typeof(bool));

                obj.aicl(_x1, _y1, _radius1, _startAngle1, _endAngle1, _anticlockwise);
                break;
            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880883660), values.Length));
        }
    }

    /// <summary>
    /// Seven numbers give the centre, both radii, the rotation and the angle range. An eighth
    /// argument becomes the direction flag for the other aicm overload, converted the same way as
    /// in Arc. Any other count throws NotImplementedException with the count.
    /// </summary>
    private void Ellipse(RenderingContext2D obj, ScriptValue2[] values)
    {
        switch (values.Length)
        {
            case 7:
                double _x = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

                double _y = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                double _radiusX = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                double _radiusY = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                double _rotation = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                double _startAngle = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

                double _endAngle = (double)SCP.ChangeType(values[6].zoz(), typeof(double));

                obj.aicm(_x, _y, _radiusX, _radiusY, _rotation, _startAngle, _endAngle);
                break;
            case 8:
                double _x1 = (double)SCP.ChangeType(values[0].zoz(), typeof(double));

                double _y1 = (double)SCP.ChangeType(values[1].zoz(), typeof(double));

                double _radiusX1 = (double)SCP.ChangeType(values[2].zoz(), typeof(double));

                double _radiusY1 = (double)SCP.ChangeType(values[3].zoz(), typeof(double));

                double _rotation1 = (double)SCP.ChangeType(values[4].zoz(), typeof(double));

                double _startAngle1 = (double)SCP.ChangeType(values[5].zoz(), typeof(double));

                double _endAngle1 = (double)SCP.ChangeType(values[6].zoz(), typeof(double));

                bool _anticlockwise = (bool)SCP.ChangeType(values[7].zoz(), typeof(bool));

                obj.aicm(_x1, _y1, _radiusX1, _radiusY1, _rotation1, _startAngle1, _endAngle1, _anticlockwise);
                break;
            default:
                throw new System.NotImplementedException(string.Format(StringTable.zlf(-880883460), values.Length));
        }
    }
}
