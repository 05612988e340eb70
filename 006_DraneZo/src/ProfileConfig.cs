/*
 * Describes the 2D canvas objects to a script runtime: Visit subscribes six static registration
 * callbacks on an IEventSubscriber, each under a key looked up from StringTable5, and does nothing
 * else. When a callback is invoked with an ElementOwner.TypeBuilder, it calls ForType for one .NET
 * type and chains Property, Method and Constructor declarations. Each declaration has a name key,
 * typed parameters, an optional return type and a handler lambda that forwards to the wrapped
 * object. Overloads are separate declarations that share a name key. The class holds no fields, so
 * nothing in it ties the callbacks to an order or to a single run.
 */
using System;

/// <summary>
/// Registers the script bindings of the 2D canvas drawing API.
/// </summary>
internal sealed class ProfileConfig : IDocumentVisitor
{
    /// <summary>
    /// Subscribes the binding registrations of the canvas types.
    /// </summary>
    /// <param name="subscriber">The subscriber.</param>
    public void Visit(IEventSubscriber subscriber)
    {
        // Each Action<ElementOwner.TypeBuilder> wraps a static method group, so no instance of
        // this class is captured. The declarations are built whenever the subscriber invokes a
        // callback with a builder, not by Visit itself. This first callback covers
        // CanvasGradientWrapper, whose single colour-stop method is the only gradient member
        // declared in this class. The context's two gradient factories, declared in
        // RegisterContext, declare ScriptObjectType.Gradient as their return.
        subscriber.Subscribe(StringTable5.Lookup(-844991314), new Action<ElementOwner.TypeBuilder>(RegisterGradient));
        // Covers CanvasPattern. The context declares two pattern factories, one taking an image
        // element and one taking a canvas element, each followed by a String repetition and each
        // declaring ScriptObjectType.Pattern as its return. The pattern object's own surface,
        // declared by this callback, is one matrix-taking method.
        subscriber.Subscribe(StringTable5.Lookup(-844991303), new Action<ElementOwner.TypeBuilder>(RegisterPattern));
        // Covers CanvasContext2D, the largest surface: eighteen properties plus drawing,
        // transform, path, text, pixel and hit-region methods. Its parameter and return
        // declarations refer to the object types the other callbacks cover: gradient, pattern,
        // path, text metrics and image data. The optional width argument is declared differently
        // in two places. The four-argument FillText binding declares it ScriptValueType.Any and
        // converts it with ScriptConvert.ToNullableDouble. The StrokeText binding declares
        // ScriptObjectType.NullableDouble and passes the double? straight through.
        subscriber.Subscribe(StringTable5.Lookup(-844991147), new Action<ElementOwner.TypeBuilder>(RegisterContext));
        // Covers ImageDataObject. The context's CreateImageData and GetImageData bindings declare
        // ScriptObjectType.ImageData as their return, and its PutImageData bindings take it as
        // their first parameter. Only getter-only members are declared for it and no constructor,
        // so in this class those context bindings are the only declared source of one.
        subscriber.Subscribe(StringTable5.Lookup(-844991114), new Action<ElementOwner.TypeBuilder>(RegisterImageData));
        // Covers TextMetricsObject. On the context side, the MeasureText binding declares
        // ScriptObjectType.TextMetrics as its return and passes a single String argument through.
        subscriber.Subscribe(StringTable5.Lookup(-844991226), new Action<ElementOwner.TypeBuilder>(RegisterTextMetrics));
        // Covers CanvasPath, the one type in this class given constructors. Scripts can therefore
        // build paths apart from any context and later pass them to the context's Fill, Stroke,
        // Clip and IsPointInPath bindings that declare a ScriptObjectType.Path parameter.
        subscriber.Subscribe(StringTable5.Lookup(-844991212), new Action<ElementOwner.TypeBuilder>(RegisterPath));
    }

    /// <summary>
    /// Declares the gradient's single method: a Double offset followed by a String colour,
    /// forwarded unchanged to CanvasGradientWrapper.AddColorStop. No range or format check happens
    /// in this binding. An offset outside any expected range, or a colour string that cannot be
    /// parsed, reaches AddColorStop exactly as given, and what it does with such values is what
    /// scripts see. No Returns call is made, unlike the context's factory bindings, which declare
    /// the object type they hand back.
    /// </summary>
    private static void RegisterGradient(ElementOwner.TypeBuilder owner)
    {
        // Every ForType call in this class passes the same 10 as its argument. Every Parameter
        // call in this class passes false as its third argument. The Parameter declarations line
        // up one-to-one, in order and type, with the handler's generic arguments after the target:
        // Double with the double offset, then String with the string colour. Any change to one
        // list needs the same change to the other.
        owner.ForType<CanvasGradientWrapper>(10)
            .Method(method => method
                .Name(StringTable5.Lookup(-844992757))
                .Parameter(StringTable5.Lookup(-845016278), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844749415), ScriptValueType.String, false)
                .Handler<CanvasGradientWrapper, double, string>((gradient, offset, color) => gradient.AddColorStop(offset, color)));
    }

    /// <summary>
    /// Declares one method on CanvasPattern that takes a single MatrixValueType.Matrix argument,
    /// received as AffineMatrix2 and passed to SetTransform. Its name key is the one the context
    /// uses for its six-double SetTransform binding. As a result, the same script name takes one
    /// matrix on a pattern but six numbers on the context. This parameter's name key is also the
    /// key the context uses as the name of its Transform binding.
    /// </summary>
    private static void RegisterPattern(ElementOwner.TypeBuilder owner)
    {
        // Patterns have no per-component form. A script must supply a matrix value, and turning
        // that script value into an AffineMatrix2 falls to whatever handles
        // MatrixValueType.Matrix. This binding only receives the converted value and forwards it
        // to SetTransform without inspecting it.
        owner.ForType<CanvasPattern>(10)
            .Method(method => method
                .Name(StringTable5.Lookup(-844992744))
                .Parameter(StringTable5.Lookup(-844755432), MatrixValueType.Matrix, false)
                .Handler<CanvasPattern, AffineMatrix2>((pattern, matrix) => pattern.SetTransform(matrix)));
    }

    /// <summary>
    /// Declares the context's eighteen properties, then its methods, in one fluent chain that ends
    /// at the second Ellipse overload. Only the first property, typed ElementValueType.Canvas,
    /// supplies a getter alone, so scripts can read the owning CanvasElement but have no setter for
    /// it. The other seventeen pass a getter and a setter lambda that assign straight to the
    /// context. StrokeStyle and FillStyle are declared ScriptValueType.Any and travel as object, so
    /// any assigned value reaches those setters unconverted. Numeric properties are plain doubles
    /// and string properties plain strings, with no validation in the lambdas.
    /// </summary>
    private static void RegisterContext(ElementOwner.TypeBuilder owner)
    {
        // Each overload is a separate Method entry that reuses one name key and differs only in
        // parameter count and declared types. Fill has five (a String rule first, then none, a
        // FillRule object, a path, path plus FillRule). Clip has three, IsPointInPath four and
        // DrawImage six. Stroke, CreatePattern, FillText, StrokeText, CreateImageData,
        // PutImageData, Arc and Ellipse have two each. Image and canvas variants differ only in
        // the first parameter's ElementValueType. In the nine-argument DrawImage form, (img, 0, 0,
        // 32, 32, 10, 10, 64, 64) reaches DrawImage as sx=0, sy=0, sWidth=32, sHeight=32, dx=10,
        // dy=10, dWidth=64, dHeight=64.
        owner.ForType<CanvasContext2D>(10)
            .Property(property => property
                .Name(StringTable5.Lookup(-844992715))
                .Type(ElementValueType.Canvas)
                .Accessor<CanvasContext2D, CanvasElement>(context => context.Canvas))
            .Property(property => property
                .Name(StringTable5.Lookup(-844992712))
                .Type(ScriptValueType.Double)
                .Accessor<CanvasContext2D, double>(context => context.GlobalAlpha, (context, value) => context.GlobalAlpha = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844992554))
                .Type(ScriptValueType.String)
                .Accessor<CanvasContext2D, string>(context => context.GlobalCompositeOperation, (context, value) => context.GlobalCompositeOperation = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844992521))
                .Type(ScriptValueType.Any)
                .Accessor<CanvasContext2D, object>(context => context.StrokeStyle, (context, value) => context.StrokeStyle = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844992635))
                .Type(ScriptValueType.Any)
                .Accessor<CanvasContext2D, object>(context => context.FillStyle, (context, value) => context.FillStyle = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844992619))
                .Type(ScriptValueType.Boolean)
                .Accessor<CanvasContext2D, bool>(context => context.ImageSmoothingEnabled, (context, value) => context.ImageSmoothingEnabled = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844992599))
                .Type(ScriptValueType.Double)
                .Accessor<CanvasContext2D, double>(context => context.ShadowOffsetX, (context, value) => context.ShadowOffsetX = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994491))
                .Type(ScriptValueType.Double)
                .Accessor<CanvasContext2D, double>(context => context.ShadowOffsetY, (context, value) => context.ShadowOffsetY = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994479))
                .Type(ScriptValueType.Double)
                .Accessor<CanvasContext2D, double>(context => context.ShadowBlur, (context, value) => context.ShadowBlur = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994464))
                .Type(ScriptValueType.String)
                .Accessor<CanvasContext2D, string>(context => context.ShadowColor, (context, value) => context.ShadowColor = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994434))
                .Type(ScriptValueType.Double)
                .Accessor<CanvasContext2D, double>(context => context.LineWidth, (context, value) => context.LineWidth = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994546))
                .Type(ScriptValueType.String)
                .Accessor<CanvasContext2D, string>(context => context.LineCap, (context, value) => context.LineCap = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994544))
                .Type(ScriptValueType.String)
                .Accessor<CanvasContext2D, string>(context => context.LineJoin, (context, value) => context.LineJoin = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994527))
                .Type(ScriptValueType.Double)
                .Accessor<CanvasContext2D, double>(context => context.MiterLimit, (context, value) => context.MiterLimit = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994512))
                .Type(ScriptValueType.Double)
                .Accessor<CanvasContext2D, double>(context => context.LineDashOffset, (context, value) => context.LineDashOffset = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844748956))
                .Type(ScriptValueType.String)
                .Accessor<CanvasContext2D, string>(context => context.Font, (context, value) => context.Font = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-845010471))
                .Type(ScriptValueType.String)
                .Accessor<CanvasContext2D, string>(context => context.TextAlign, (context, value) => context.TextAlign = value))
            .Property(property => property
                .Name(StringTable5.Lookup(-844994357))
                .Type(ScriptValueType.String)
                .Accessor<CanvasContext2D, string>(context => context.TextBaseline, (context, value) => context.TextBaseline = value))
            .Method(method => method
                .Name(StringTable5.Lookup(-844722672))
                .Parameter(StringTable5.Lookup(-844994344), ScriptValueType.String, false)
                .Handler<CanvasContext2D, string>((context, fillRule) => context.Fill(fillRule)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994327))
                .Handler<CanvasContext2D>(context => context.Save()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994306))
                .Handler<CanvasContext2D>(context => context.Restore()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994432))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double>((context, x, y) => context.Scale(x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994412))
                .Parameter(StringTable5.Lookup(-844868877), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double>((context, angle) => context.Rotate(angle)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994393))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double>((context, x, y) => context.Translate(x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844755432))
                .Parameter(StringTable5.Lookup(-844883722), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844752831), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844715193), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844883714), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844883834), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844883826), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, double, double>((context, a, b, c, d, e, f) => context.Transform(a, b, c, d, e, f)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844992744))
                .Parameter(StringTable5.Lookup(-844883722), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844752831), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844715193), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844883714), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844883834), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844883826), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, double, double>((context, a, b, c, d, e, f) => context.SetTransform(a, b, c, d, e, f)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994377))
                .Handler<CanvasContext2D>(context => context.ResetTransform()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994238))
                .Returns(ScriptObjectType.Gradient)
                .Parameter(StringTable5.Lookup(-844994201), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994194), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994187), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994180), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, Chart>((context, x0, y0, x1, y1) => context.CreateLinearGradient(x0, y0, x1, y1)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994301))
                .Returns(ScriptObjectType.Gradient)
                .Parameter(StringTable5.Lookup(-844994201), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994194), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994280), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994187), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994180), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994257), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, double, double, Chart>((context, x0, y0, r0, x1, y1, r1) => context.CreateRadialGradient(x0, y0, r0, x1, y1, r1)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994250))
                .Returns(ScriptObjectType.Pattern)
                .Parameter(StringTable5.Lookup(-844764385), ElementValueType.Image, false)
                .Parameter(StringTable5.Lookup(-844994110), ScriptValueType.String, false)
                .Handler<CanvasContext2D, HtmlImageElement, string, IPatternTransform>((context, image, repetition) => context.CreatePattern(image, repetition)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994250))
                .Returns(ScriptObjectType.Pattern)
                .Parameter(StringTable5.Lookup(-844764385), ElementValueType.Canvas, false)
                .Parameter(StringTable5.Lookup(-844994110), ScriptValueType.String, false)
                .Handler<CanvasContext2D, CanvasElement, string, IPatternTransform>((context, canvas, repetition) => context.CreatePattern(canvas, repetition)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994095))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726934), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726521), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double>((context, x, y, width, height) => context.ClearRect(x, y, width, height)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994079))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726934), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726521), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double>((context, x, y, width, height) => context.FillRect(x, y, width, height)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994062))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726934), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726521), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double>((context, x, y, width, height) => context.StrokeRect(x, y, width, height)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994175))
                .Handler<CanvasContext2D>(context => context.BeginPath()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844722672))
                .Handler<CanvasContext2D>(context => context.Fill()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844722672))
                .Parameter(StringTable5.Lookup(-844994344), ScriptObjectType.FillRule, false)
                .Handler<CanvasContext2D, FillRule>((context, fillRule) => context.Fill(fillRule)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844722672))
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Handler<CanvasContext2D, CanvasPath>((context, path) => context.Fill(path)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844722672))
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Parameter(StringTable5.Lookup(-844994344), ScriptObjectType.FillRule, false)
                .Handler<CanvasContext2D, CanvasPath, FillRule>((context, path, fillRule) => context.Fill(path, fillRule)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994138))
                .Handler<CanvasContext2D>(context => context.Stroke()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994138))
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Handler<CanvasContext2D, CanvasPath>((context, path) => context.Stroke(path)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994135))
                .Parameter(StringTable5.Lookup(-844868910), ScriptValueType.Node, false)
                .Handler<CanvasContext2D, Element6>((context, element) => context.DrawFocusIfNeeded(element)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844737006))
                .Handler<CanvasContext2D>(context => context.Clip()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844737006))
                .Parameter(StringTable5.Lookup(-844994344), ScriptObjectType.FillRule, false)
                .Handler<CanvasContext2D, FillRule>((context, fillRule) => context.Clip(fillRule)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844737006))
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Parameter(StringTable5.Lookup(-844994344), ScriptObjectType.FillRule, false)
                .Handler<CanvasContext2D, CanvasPath, FillRule>((context, path, fillRule) => context.Clip(path, fillRule)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993983))
                .Returns(ScriptValueType.Boolean)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, bool>((context, x, y) => context.IsPointInPath(x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993983))
                .Returns(ScriptValueType.Boolean)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994344), ScriptObjectType.FillRule, false)
                .Handler<CanvasContext2D, double, double, FillRule, bool>((context, x, y, fillRule) => context.IsPointInPath(x, y, fillRule)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993983))
                .Returns(ScriptValueType.Boolean)
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, CanvasPath, double, double, bool>((context, path, x, y) => context.IsPointInPath(path, x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993983))
                .Returns(ScriptValueType.Boolean)
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994344), ScriptObjectType.FillRule, false)
                .Handler<CanvasContext2D, CanvasPath, double, double, FillRule, bool>((context, path, x, y, fillRule) => context.IsPointInPath(path, x, y, fillRule)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993955))
                .Returns(ScriptValueType.Boolean)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, bool>((context, x, y) => context.IsPointInStroke(x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993929))
                .Parameter(StringTable5.Lookup(-844711529), ScriptValueType.String, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, string, double, double>((context, text, x, y) => context.FillText(text, x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993929))
                .Parameter(StringTable5.Lookup(-844711529), ScriptValueType.String, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-845010858), ScriptValueType.Any, false)
                .Handler<CanvasContext2D, string, double, double, object>((context, text, x, y, maxWidth) => context.FillText(text, x, y, ScriptConvert.ToNullableDouble(maxWidth))))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993928))
                .Parameter(StringTable5.Lookup(-844711529), ScriptValueType.String, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, string, double, double>((context, text, x, y) => context.StrokeText(text, x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993928))
                .Parameter(StringTable5.Lookup(-844711529), ScriptValueType.String, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-845010858), ScriptObjectType.NullableDouble, false)
                .Handler<CanvasContext2D, string, double, double, double?>((context, text, x, y, maxWidth) => context.StrokeText(text, x, y, maxWidth)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994025))
                .Returns(ScriptObjectType.TextMetrics)
                .Parameter(StringTable5.Lookup(-844711529), ScriptValueType.String, false)
                .Handler<CanvasContext2D, string, ITextMetrics>((context, text) => context.MeasureText(text)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994011))
                .Parameter(StringTable5.Lookup(-844764385), ElementValueType.Image, false)
                .Parameter(StringTable5.Lookup(-844993995), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993988), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, HtmlImageElement, double, double>((context, image, dx, dy) => context.DrawImage(image, dx, dy)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994011))
                .Parameter(StringTable5.Lookup(-844764385), ElementValueType.Canvas, false)
                .Parameter(StringTable5.Lookup(-844993995), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993988), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, CanvasElement, double, double>((context, canvas, dx, dy) => context.DrawImage(canvas, dx, dy)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994011))
                .Parameter(StringTable5.Lookup(-844764385), ElementValueType.Image, false)
                .Parameter(StringTable5.Lookup(-844993995), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993988), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993853), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993846), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, HtmlImageElement, double, double, double, double>((context, image, dx, dy, dWidth, dHeight) => context.DrawImage(image, dx, dy, dWidth, dHeight)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994011))
                .Parameter(StringTable5.Lookup(-844764385), ElementValueType.Canvas, false)
                .Parameter(StringTable5.Lookup(-844993995), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993988), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993853), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993846), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, CanvasElement, double, double, double, double>((context, canvas, dx, dy, dWidth, dHeight) => context.DrawImage(canvas, dx, dy, dWidth, dHeight)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994011))
                .Parameter(StringTable5.Lookup(-844764385), ElementValueType.Image, false)
                .Parameter(StringTable5.Lookup(-844993839), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993832), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844683920), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844684206), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993995), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993988), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993853), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993846), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, HtmlImageElement, double, double, double, double, double, double, double, double>(
                    (context, image, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight) => context.DrawImage(image, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844994011))
                .Parameter(StringTable5.Lookup(-844764385), ElementValueType.Canvas, false)
                .Parameter(StringTable5.Lookup(-844993839), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993832), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844683920), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844684206), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993995), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993988), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993853), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993846), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, CanvasElement, double, double, double, double, double, double, double, double>(
                    (context, canvas, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight) => context.DrawImage(canvas, sx, sy, sWidth, sHeight, dx, dy, dWidth, dHeight)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993809))
                .Parameter(StringTable5.Lookup(-844728622), ScriptValueType.String, false)
                .Handler<CanvasContext2D, string>((context, id) => context.RemoveHitRegion(id)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993799))
                .Handler<CanvasContext2D>(context => context.ClearHitRegions()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993901))
                .Returns(ScriptObjectType.ImageData)
                .Parameter(StringTable5.Lookup(-844683920), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844684206), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, IImageData2>((context, width, height) => context.CreateImageData(width, height)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993901))
                .Returns(ScriptObjectType.ImageData)
                .Parameter(StringTable5.Lookup(-844728465), ScriptObjectType.ImageData, false)
                .Handler<CanvasContext2D, IImageData2, IImageData2>((context, imageData) => context.CreateImageData(imageData)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993875))
                .Returns(ScriptObjectType.ImageData)
                .Parameter(StringTable5.Lookup(-844993839), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993832), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844683920), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844684206), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, IImageData2>((context, sx, sy, sWidth, sHeight) => context.GetImageData(sx, sy, sWidth, sHeight)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993862))
                .Parameter(StringTable5.Lookup(-844728465), ScriptObjectType.ImageData, false)
                .Parameter(StringTable5.Lookup(-844993995), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993988), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, IImageData2, double, double>((context, imageData, dx, dy) => context.PutImageData(imageData, dx, dy)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993862))
                .Parameter(StringTable5.Lookup(-844728465), ScriptObjectType.ImageData, false)
                .Parameter(StringTable5.Lookup(-844993995), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993988), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993705), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993702), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993683), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993668), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, IImageData2, double, double, double, double, double, double>(
                    (context, imageData, dx, dy, dirtyX, dirtyY, dirtyWidth, dirtyHeight) => context.PutImageData(imageData, dx, dy, dirtyX, dirtyY, dirtyWidth, dirtyHeight)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993782))
                .Parameter(StringTable5.Lookup(-844993768), ScriptObjectType.DoubleArray, false)
                .Handler<CanvasContext2D, double[]>((context, segments) => context.SetLineDash(segments)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993751))
                .Returns(ScriptObjectType.DoubleArray)
                .Handler<CanvasContext2D, double[]>(context => context.GetLineDash()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993593))
                .Handler<CanvasContext2D>(context => context.ClosePath()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993577))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double>((context, x, y) => context.MoveTo(x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993574))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double>((context, x, y) => context.LineTo(x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993555))
                .Parameter(StringTable5.Lookup(-844993658), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993652), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double>((context, cpx, cpy, x, y) => context.QuadraticCurveTo(cpx, cpy, x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993646))
                .Parameter(StringTable5.Lookup(-844993618), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993613), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993608), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991411), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, double, double>((context, cp1x, cp1y, cp2x, cp2y, x, y) => context.BezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991406))
                .Parameter(StringTable5.Lookup(-844994187), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994180), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844750718), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991386), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991379), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, double>((context, x1, y1, x2, y2, radius) => context.ArcTo(x1, y1, x2, y2, radius)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991376))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726934), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726521), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double>((context, x, y, width, height) => context.Rect(x, y, width, height)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844668178))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991379), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991483), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991468), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, double>((context, x, y, radius, startAngle, endAngle) => context.Arc(x, y, radius, startAngle, endAngle)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844668178))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991379), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991483), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991468), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991451), ScriptValueType.Boolean, false)
                .Handler<CanvasContext2D, double, double, double, double, double, bool>(
                    (context, x, y, radius, startAngle, endAngle, anticlockwise) => context.Arc(x, y, radius, startAngle, endAngle, anticlockwise)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991426))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991296), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991278), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991260), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991483), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991468), ScriptValueType.Double, false)
                .Handler<CanvasContext2D, double, double, double, double, double, double, double>(
                    (context, x, y, radiusX, radiusY, rotation, startAngle, endAngle) => context.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991426))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991296), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991278), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991260), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991483), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991468), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991243), ScriptValueType.Boolean, false)
                .Handler<CanvasContext2D, double, double, double, double, double, double, double, bool>(
                    (context, x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise) => context.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise)));
    }

    /// <summary>
    /// Declares three getter-only properties on ImageDataObject, so scripts can read but not assign
    /// them. Width and Height are declared ScriptValueType.UnsignedLong and read as ulong. The
    /// buffer is declared ScriptValueType.ByteArray, and its lambda returns the PixelData that Data
    /// yields, with no copy made in this binding. No constructor or method is declared here, unlike
    /// CanvasPath.
    /// </summary>
    private static void RegisterImageData(ElementOwner.TypeBuilder owner)
    {
        // The properties are declared in the order width, height, data. The width name key is the
        // same one TextMetricsObject's width uses, so both objects expose that script name, but
        // here it is an unsigned long while the text-metrics width is a double. The height and
        // data keys appear nowhere else in this class.
        owner.ForType<ImageDataObject>(10)
            .Property(property => property
                .Name(StringTable5.Lookup(-844738425))
                .Type(ScriptValueType.UnsignedLong)
                .Accessor<ImageDataObject, ulong>(imageData => imageData.Width))
            .Property(property => property
                .Name(StringTable5.Lookup(-844736841))
                .Type(ScriptValueType.UnsignedLong)
                .Accessor<ImageDataObject, ulong>(imageData => imageData.Height))
            .Property(property => property
                .Name(StringTable5.Lookup(-844757998))
                .Type(ScriptValueType.ByteArray)
                .Accessor<ImageDataObject, PixelData>(imageData => imageData.Data));
    }

    /// <summary>
    /// Declares the only member of TextMetricsObject: a getter-only width, read from Width and
    /// declared ScriptValueType.Double. The context's MeasureText binding passes its single String
    /// argument to MeasureText and declares ScriptObjectType.TextMetrics as its return. No other
    /// measurement member is declared for this type in this class.
    /// </summary>
    private static void RegisterTextMetrics(ElementOwner.TypeBuilder owner)
    {
        // Having no setter, the width cannot be assigned from script. Its value is whatever Width
        // returns at the moment of the read, since the getter lambda reads the property on each
        // invocation and keeps nothing between calls.
        owner.ForType<TextMetricsObject>(10)
            .Property(property => property
                .Name(StringTable5.Lookup(-844738425))
                .Type(ScriptValueType.Double)
                .Accessor<TextMetricsObject, double>(metrics => metrics.Width));
    }

    /// <summary>
    /// Declares CanvasPath as a constructible script type with three constructor forms: no
    /// arguments, another path handed to the CanvasPath(CanvasPath) constructor, or a String handed
    /// to the CanvasPath(string) constructor. The constructors declare
    /// Returns(ScriptObjectType.Path), and their handlers take no target object, unlike the method
    /// handlers, whose first lambda argument is the path being acted on. The path-building methods,
    /// from ClosePath to Ellipse, reuse exactly the name and parameter keys of the context's
    /// same-named bindings. Scripts therefore call them the same way on a path object as on the
    /// context.
    /// </summary>
    private static void RegisterPath(ElementOwner.TypeBuilder owner)
    {
        // The AddPath binding has two forms under one key: a path alone, or a path plus a
        // MatrixValueType.Matrix received as AffineMatrix2, each forwarding to the matching
        // AddPath overload. The target is the path the method is called on, and the argument is
        // the path being added. For example, calling it on path A with path B reaches
        // A.AddPath(B). Arc and Ellipse each keep the context's pair of forms, the longer adding a
        // Boolean anticlockwise flag. For the shorter forms, the direction is whatever the
        // five-argument Arc and seven-argument Ellipse on CanvasPath use.
        owner.ForType<CanvasPath>(10)
            .Constructor(constructor => constructor
                .Returns(ScriptObjectType.Path)
                .Handler<CanvasPath>(() => new CanvasPath()))
            .Constructor(constructor => constructor
                .Returns(ScriptObjectType.Path)
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Handler<CanvasPath, CanvasPath>(path => new CanvasPath(path)))
            .Constructor(constructor => constructor
                .Returns(ScriptObjectType.Path)
                .Parameter(StringTable5.Lookup(-844883714), ScriptValueType.String, false)
                .Handler<string, CanvasPath>(pathData => new CanvasPath(pathData)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991359))
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Handler<CanvasPath, CanvasPath>((target, path) => target.AddPath(path)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991359))
                .Parameter(StringTable5.Lookup(-844994159), ScriptObjectType.Path, false)
                .Parameter(StringTable5.Lookup(-844991341), MatrixValueType.Matrix, false)
                .Handler<CanvasPath, CanvasPath, AffineMatrix2>((target, path, matrix) => target.AddPath(path, matrix)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993593))
                .Handler<CanvasPath>(path => path.ClosePath()))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993577))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasPath, double, double>((path, x, y) => path.MoveTo(x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993574))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasPath, double, double>((path, x, y) => path.LineTo(x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993555))
                .Parameter(StringTable5.Lookup(-844993658), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993652), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasPath, double, double, double, double>((path, cpx, cpy, x, y) => path.QuadraticCurveTo(cpx, cpy, x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844993646))
                .Parameter(StringTable5.Lookup(-844993618), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993613), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844993608), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991411), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Handler<CanvasPath, double, double, double, double, double, double>((path, cp1x, cp1y, cp2x, cp2y, x, y) => path.BezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991406))
                .Parameter(StringTable5.Lookup(-844994187), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844994180), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844750718), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991386), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991379), ScriptValueType.Double, false)
                .Handler<CanvasPath, double, double, double, double, double>((path, x1, y1, x2, y2, radius) => path.ArcTo(x1, y1, x2, y2, radius)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991376))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726934), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726521), ScriptValueType.Double, false)
                .Handler<CanvasPath, double, double, double, double>((path, x, y, width, height) => path.Rect(x, y, width, height)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844668178))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991379), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991483), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991468), ScriptValueType.Double, false)
                .Handler<CanvasPath, double, double, double, double, double>((path, x, y, radius, startAngle, endAngle) => path.Arc(x, y, radius, startAngle, endAngle)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844668178))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991379), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991483), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991468), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991451), ScriptValueType.Boolean, false)
                .Handler<CanvasPath, double, double, double, double, double, bool>(
                    (path, x, y, radius, startAngle, endAngle, anticlockwise) => path.Arc(x, y, radius, startAngle, endAngle, anticlockwise)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991426))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991296), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991278), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991260), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991483), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991468), ScriptValueType.Double, false)
                .Handler<CanvasPath, double, double, double, double, double, double, double>(
                    (path, x, y, radiusX, radiusY, rotation, startAngle, endAngle) => path.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle)))
            .Method(method => method
                .Name(StringTable5.Lookup(-844991426))
                .Parameter(StringTable5.Lookup(-844726322), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844726311), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991296), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991278), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991260), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991483), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991468), ScriptValueType.Double, false)
                .Parameter(StringTable5.Lookup(-844991243), ScriptValueType.Boolean, false)
                .Handler<CanvasPath, double, double, double, double, double, double, double, bool>(
                    (path, x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise) => path.Ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle, anticlockwise)));
    }
}
