/*
 * Several unrelated helpers live here: a registry entry that reports an error, a struct that holds
 * an image, a visitor that turns a node walk into calls on an ILocaleHandler, a scale measurer, a
 * uint wrapper with value equality, a converter lookup, a border rule catalog, a sampled curve and
 * a Bezier flattener. The visitor builds an attribute list for most Begin callbacks and sends it
 * with the element name to Translate, Parse or Resolve on the handler; most End callbacks only
 * send the name to SetFormat. The flattener keeps a current point across DrawMove, DrawLine and
 * DrawCurve calls. It turns each cubic curve into quadratic segments by halving the curve until a
 * midpoint error fits within the tolerance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
[System.Serializable]
internal sealed class DefaultReporter : ProviderRegistry
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844234686);
    }

    public override bool Execute(EvalStack stack)
    {
        DocumentItem.ReportError(stack, new FinalizeStep());
        return true;
    }
}
/// <summary>
/// Holds an image, its frame info and its encoder parameters behind get/set pairs; as a struct,
/// each copy has its own fields, though the image and parameter objects are references and so are
/// shared between copies.
/// </summary>
internal struct ImageRecord
{
    private System.Drawing.Image image;

    private CompressionType2 frameInfo;

    private System.Drawing.Imaging.EncoderParameters encoderParameters;

    public System.Drawing.Image GetImage()
    {
        return image;
    }

    public void SetImage(System.Drawing.Image value)
    {
        image = value;
    }

    public CompressionType2 GetFrameInfo()
    {
        return frameInfo;
    }

    public void SetFrameInfo(CompressionType2 value)
    {
        frameInfo = value;
    }

    public System.Drawing.Imaging.EncoderParameters GetEncoderParameters()
    {
        return encoderParameters;
    }

    public void SetEncoderParameters(System.Drawing.Imaging.EncoderParameters value)
    {
        encoderParameters = value;
    }
}
/// <summary>
/// Each element kind is sent to one of three handler calls. Translate and Resolve store their
/// result on the node through SetResult. Parse is reached through BeginElement, and its returned
/// ContainerRef is dropped by every caller here.
/// </summary>
internal sealed class ErrorReportVisitor : NodeVisitor3
{
    private ILocaleHandler localeHandler;

    public ErrorReportVisitor(ILocaleHandler handler)
    {
        localeHandler = handler;
    }

    public override void BeginDocument()
    {
    }

    public override void EndDocument()
    {
    }

    /// <summary>
    /// Applies the thread's current culture when a comment token starts; EndCommentToken calls
    /// Reset on the same handler, so the two calls come as a pair around the comment.
    /// </summary>
    public override void BeginCommentToken(FixedPageNode node)
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        localeHandler.SetCulture(culture);
    }

    public override void EndCommentToken(FixedPageNode node)
    {
        localeHandler.Reset();
    }

    public override void BeginTextToken(BlockLayoutBox node)
    {
        // Text, doctype, start-tag and select nodes use TranslateElement, so their handler result
        // is kept on the node, unlike the BeginElement kinds below.
        TranslateElement((Context)node);
    }

    public override void EndTextToken(BlockLayoutBox node)
    {
        EndElement((Context)node);
    }

    public override void BeginDoctypeToken(InteractiveElement node)
    {
        TranslateElement((Context)node);
    }

    public override void EndDoctypeToken(InteractiveElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginStartTagToken(RegisteredElement node)
    {
        TranslateElement((Context)node);
    }

    public override void EndStartTagToken(RegisteredElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginEndTagToken(EndTagToken node)
    {
        // End tags, scripts, styles and the element kinds that follow go through BeginElement;
        // Parse is called for its effect on the handler only.
        BeginElement((Context)node);
    }

    public override void EndEndTagToken(EndTagToken node)
    {
        EndElement((Context)node);
    }

    public override void BeginScriptToken(Document4 node)
    {
        BeginElement((Context)node);
    }

    public override void EndScriptToken(Document4 node)
    {
        EndElement((Context)node);
    }

    public override void BeginStyleToken(RegionPropertyList node)
    {
        BeginElement((Context)node);
    }

    public override void EndStyleToken(RegionPropertyList node)
    {
        EndElement((Context)node);
    }

    public override void BeginBlockElement(BlockElement node)
    {
        BeginElement((Context)node);
    }

    public override void EndBlockElement(BlockElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginFormElement(CellValue node)
    {
        BeginElement((Context)node);
    }

    public override void EndFormElement(CellValue node)
    {
        EndElement((Context)node);
    }

    public override void BeginListElement(ListElement2 node)
    {
        BeginElement((Context)node);
    }

    public override void EndListElement(ListElement2 node)
    {
        EndElement((Context)node);
    }

    public override void BeginImageElement(ImageElement node)
    {
        BeginElement((Context)node);
    }

    public override void EndImageElement(ImageElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginLinkElement(ReportNode node)
    {
        BeginElement((Context)node);
    }

    public override void EndLinkElement(ReportNode node)
    {
        EndElement((Context)node);
    }

    public override void BeginMetaElement(CursorState2 node)
    {
        BeginElement((Context)node);
    }

    public override void EndMetaElement(CursorState2 node)
    {
        EndElement((Context)node);
    }

    /// <summary>
    /// Adds a count attribute only when the body reports more than one item, so a count of 3 adds
    /// the text "3", while 0 or 1 adds nothing and leaves only the canvas attribute, if any.
    /// </summary>
    public override void BeginBodyElement(BodyElement node)
    {
        ItemList2 items = new ItemList2();
        int count = node.GetCount();
        if (count > 1)
        {
            AddAttribute(items, StringTable5.Lookup(-844717067), count.ToString());
        }
        // The count attribute is put in the list before BeginElement adds the canvas attribute, so
        // it comes first.
        BeginElement((Context)node, items);
    }

    public override void EndBodyElement(BodyElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginHeadElement(HeadElement node)
    {
        BeginElement((Context)node);
    }

    public override void EndHeadElement(HeadElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginObjectElement(ObjectElement node)
    {
        BeginElement((Context)node);
    }

    public override void EndObjectElement(ObjectElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginFrameSetElement(FrameSetElement node)
    {
        BeginElement((Context)node);
    }

    public override void EndFrameSetElement(FrameSetElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginIFrameElement(IFrameElement node)
    {
        BeginElement((Context)node);
    }

    public override void EndIFrameElement(IFrameElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginInputElement(ResourceItem2 node)
    {
        BeginElement((Context)node);
    }

    public override void EndInputElement(ResourceItem2 node)
    {
        EndElement((Context)node);
    }

    public override void BeginSelectElement(SelectElement node)
    {
        TranslateElement((Context)node);
    }

    public override void EndSelectElement(SelectElement node)
    {
        EndElement((Context)node);
    }

    /// <summary>
    /// A single callback both resolves the option and closes it, with no separate Begin/End pair.
    /// </summary>
    public override void HandleOptionElement(OptionElement node)
    {
        ResolveShape((ShapeSource)node);
        EndElement((Context)node);
    }

    public override void BeginAnchorElement(AnchorElement node)
    {
        // Anchors are resolved when they open, and EndAnchorElement closes them with the usual
        // SetFormat call.
        ResolveShape((ShapeSource)node);
    }

    public override void EndAnchorElement(AnchorElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginMapElement(DrawingElement2 node)
    {
        BeginElement((Context)node);
    }

    public override void EndMapElement(DrawingElement2 node)
    {
        EndElement((Context)node);
    }

    public override void BeginAreaElement(AreaElement node)
    {
        BeginElement((Context)node);
    }

    public override void EndAreaElement(AreaElement node)
    {
        EndElement((Context)node);
    }

    public override void BeginLabelElement(LabelElement3 node)
    {
        BeginElement((Context)node);
    }

    public override void EndLabelElement(LabelElement3 node)
    {
        EndElement((Context)node);
    }

    /// <summary>
    /// Buttons and text areas are translated and ended in the same callback.
    /// </summary>
    public override void HandleButtonElement(ButtonElement node)
    {
        TranslateElement((Context)node);
        EndElement((Context)node);
    }

    public override void HandleTextAreaElement(TextAreaElement node)
    {
        TranslateElement((Context)node);
        EndElement((Context)node);
    }

    private void BeginElement(Context element)
    {
        // Convenience overload for elements that start with no attributes of their own.
        BeginElement(element, new ItemList2());
    }

    private void TranslateElement(Context element)
    {
        ItemList2 items = new ItemList2();
        string text = element.GetElementName();
        // The cast goes through object so the as-check compiles whatever the static relation
        // between Context and IRenderTarget; nodes that are not render targets get no canvas
        // attribute.
        IRenderTarget target = ((object)element) as IRenderTarget;
        if (target != null)
        {
            AddCanvasAttribute(target, items);
        }
        element.SetResult(localeHandler.Translate(text, items));
    }

    private void ResolveShape(ShapeSource shape)
    {
        ItemList2 items = new ItemList2();
        string text = shape.GetElementName();
        // ShapeSource is passed straight to AddCanvasAttribute, so every shape gets the canvas
        // attribute whenever its canvas has a name, plus a namespaced attribute whose value comes
        // from GetSource and whose prefix is NamespacePrefixes.Default.
        AddCanvasAttribute(shape, items);
        AddQualifiedAttribute(items, StringTable5.Lookup(-843597476), StringTable5.Lookup(-843597559), NamespacePrefixes.Default, shape.GetSource());
        shape.SetResult(localeHandler.Resolve(text, items));
    }

    /// <summary>
    /// Appends the canvas attribute to whatever the caller already put in items, then asks the
    /// handler to parse the element name with that list.
    /// </summary>
    private ContainerRef BeginElement(Context element, ItemList2 items)
    {
        string text = element.GetElementName();
        IRenderTarget target = ((object)element) as IRenderTarget;
        if (target != null)
        {
            AddCanvasAttribute(target, items);
        }
        return localeHandler.Parse(text, items);
    }

    private void AddAttribute(ItemList2 items, string name, string value)
    {
        // Plain attributes have an empty namespace and use the same string as both local and
        // qualified name; the fourth argument is the same table entry that AddQualifiedAttribute
        // passes.
        items.AddItem(string.Empty, name, name, StringTable5.Lookup(-843597542), value);
    }

    private void AddQualifiedAttribute(ItemList2 items, string namespaceUri, string localName, string prefix, string value)
    {
        // The qualified name joins prefix, a separator taken from the string table and the local
        // name; the namespace URI goes in the first slot.
        string text = prefix + StringTable5.Lookup(-844756051) + localName;
        items.AddItem(namespaceUri, localName, text, StringTable5.Lookup(-843597542), value);
    }

    private void AddCanvasAttribute(IRenderTarget target, ItemList2 items)
    {
        string text = target.Canvas().GetName();
        // Only a null canvas name is skipped; an empty name is still added as an attribute.
        if (text != null)
        {
            AddAttribute(items, StringTable5.Lookup(-844710357), text);
        }
    }

    /// <summary>
    /// Closing an element sends only its name to SetFormat; no attribute list is built.
    /// </summary>
    private void EndElement(Context element)
    {
        string text = element.GetElementName();
        localeHandler.SetFormat(text);
    }
}
/// <summary>
/// Measure ignores its content argument and always returns the base scale value; Transform rescales
/// statistics so their maximum becomes that value.
/// </summary>
internal sealed class ScaleCalculator2 : IMeasurer
{
    private ScaleSetting baseScale;

    public ScaleCalculator2()
    {
        baseScale = new ScaleSetting();
    }

    public double Measure(ContentHost content)
    {
        return GetBaseScale().GetValue();
    }

    public IStatistics Transform(IStatistics statistics)
    {
        StatisticsValue result = new StatisticsValue();
        result.SetMaximum(GetBaseScale().GetValue());
        // The ratio uses the maximum just set, which is the base scale value. For example, base 10
        // against statistics with max 5, min 1 and average 2 gives ratio 2, so the result has min
        // 2, average 4 and max 10.
        double ratio = result.GetMaximum() / statistics.GetMaximum();
        result.SetMinimum(statistics.GetMinimum() * ratio);
        result.SetAverage(statistics.GetAverage() * ratio);
        return result;
    }

    public ScaleSetting GetBaseScale()
    {
        return baseScale;
    }

    public void SetBaseScale(ScaleSetting value)
    {
        baseScale = value;
    }
}
/// <summary>
/// Wraps a uint with value equality: two distinct instances holding 5 are equal under Equals and
/// ==, and GetHashCode agrees because it hashes the same uint.
/// </summary>
internal sealed class Version2 : Glyph
{
    /// <summary>
    /// Built once in the static constructor; GetZero returns that same instance to every caller.
    /// </summary>
    private static readonly Version2 zero;

    private uint value;

    public static Version2 GetZero()
    {
        return Version2.zero;
    }

    static Version2()
    {
        Version2.zero = new Version2(0u);
    }

    public Version2(uint initialValue)
    {
        value = initialValue;
    }

    public uint GetValue()
    {
        return value;
    }

    public void SetValue(uint newValue)
    {
        value = newValue;
    }

    public override string ToString()
    {
        return value.ToString();
    }

    public override bool Equals(object obj)
    {
        Version2 other = obj as Version2;
        // Any object that is not a Version2, including null, compares unequal.
        if ((object)other == null)
        {
            return false;
        }
        return value == other.value;
    }

    /// <summary>
    /// The right operand is typed object, so == compiles against any value; a null left side equals
    /// only a null right side, and otherwise the result comes from Equals.
    /// </summary>
    public static bool operator ==(Version2 left, object right)
    {
        if ((object)left == null)
        {
            return right == null;
        }
        return left.Equals(right);
    }

    public static bool operator !=(Version2 left, object right)
    {
        if ((object)left == null)
        {
            return right != null;
        }
        return !left.Equals(right);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    /// <summary>
    /// Returns this instance itself, not a copy.
    /// </summary>
    public override Version2 GetInstance()
    {
        return this;
    }
}
/// <summary>
/// Converters are loaded from a static catalog on the first lookup and kept. FindItem and
/// FindItemByName return the first converter that accepts, in catalog order, or null when none
/// does.
/// </summary>
internal class NavigationContext
{
    private System.Collections.Generic.IList<ElementConverter> converters;

    private BlobRegistry locator;

    /// <summary>
    /// Each instance builds its own CultureInfo from a name held in the string table.
    /// </summary>
    public readonly System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(StringTable5.Lookup(-844749351));

    /// <summary>
    /// The constructor is protected, so instances come only from derived types; the locator gets a
    /// reference to this instance when it is created.
    /// </summary>
    protected NavigationContext()
    {
        locator = new BlobRegistry(this);
    }

    /// <summary>
    /// A static field, so the catalog is created once for the type and shared by all instances.
    /// </summary>
    private static readonly ComponentCatalog catalog = ComponentCatalog.Create();

    private System.Collections.Generic.IList<ElementConverter> GetConverters()
    {
        // Fills the list on first use only; later calls reuse it, so components added to the
        // catalog afterwards are not seen.
        if (converters == null)
        {
            converters = catalog.GetComponents();
        }
        return converters;
    }

    public BlobRegistry GetLocator()
    {
        return locator;
    }

    public ElementConverter FindItem(Element4 element)
    {
        foreach (ElementConverter converter in GetConverters())
        {
            // The first converter that accepts wins, so the order of the catalog decides between
            // overlapping converters.
            if (converter.CanConvert(element))
            {
                return converter;
            }
        }
        return null;
    }

    public ElementConverter FindItemByName(string name)
    {
        foreach (ElementConverter converter in GetConverters())
        {
            if (converter.Matches(name))
            {
                return converter;
            }
        }
        return null;
    }
}
/// <summary>
/// Provides no style sheets and four rules; GetRules builds a new array on every call, always in
/// order first to fourth border, each under a name taken from the string table.
/// </summary>
internal sealed class ProviderCatalog : IStyleCatalog
{
    private BorderProperty firstBorder;

    private BorderProperty secondBorder;

    private BorderProperty thirdBorder;

    private BorderProperty fourthBorder;

    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    public ChildNode2[] GetRules()
    {
        System.Collections.Generic.List<ChildNode2> list = new System.Collections.Generic.List<ChildNode2>();
        list.Add(new ChildNode2(StringTable5.Lookup(-844748791), (IStyleCatalog)firstBorder));
        list.Add(new ChildNode2(StringTable5.Lookup(-844736838), (IStyleCatalog)secondBorder));
        list.Add(new ChildNode2(StringTable5.Lookup(-844726677), (IStyleCatalog)thirdBorder));
        list.Add(new ChildNode2(StringTable5.Lookup(-844726658), (IStyleCatalog)fourthBorder));
        return list.ToArray();
    }
}
internal sealed class InterpolatedCurve : GradientSource
{
    private SampleKind kind;

    private byte[] samples;

    private int bitsPerSample;

    private float[] encode;

    private float[] decode;

    private int[] size;

    private float[] inputs;

    private float[] outputs;

    /// <summary>
    /// Stores the sample data and its layout; the input and output tables stay null until Prepare
    /// fills them.
    /// </summary>
    internal InterpolatedCurve(float[] domain, float[] range, byte[] sampleData, int sampleBits, int[] sampleSize, int sampleKind, float[] encodeValues, float[] decodeValues)
        : base(domain, range)
    {
        samples = sampleData;
        bitsPerSample = sampleBits;
        size = sampleSize;
        kind = (SampleKind)sampleKind;
        encode = encodeValues;
        decode = decodeValues;
    }

    public override float Evaluate(float[] values)
    {
        throw new System.Exception(StringTable5.Lookup(-845033640));
    }

    public override void Prepare(int index, float[] domain)
    {
        // Once both tables exist, later calls return at once, so a different domain passed
        // afterwards has no effect.
        if (inputs != null && outputs != null)
        {
            return;
        }
        inputs = new float[size[0]];
        // Splits the domain into size[0] equal steps and starts one step in from the low end, so
        // the last input lands on the high end. With domain [0, 1] and size 4 the step is 0.25 and
        // the inputs are 0.25, 0.5, 0.75 and 1.0.
        float step = (domain[1] - domain[0]) / size[0];
        inputs[0] = domain[0] + step;
        for (int i = 1; i < inputs.Length; i++)
        {
            inputs[i] = inputs[i - 1] + step;
        }
        if (bitsPerSample == 8)
        {
            outputs = NormalizeSamples();
            return;
        }
        // Any other bit width throws after inputs has been set but before outputs is, so the
        // early-return check fails and the next call rebuilds the inputs.
        throw new System.Exception(bitsPerSample.ToString() + StringTable5.Lookup(-845033562));
    }

    public override void Prepare(int index)
    {
        // Uses the domain passed to the base constructor.
        Prepare(index, Domain);
    }

    public override float[] GetInputs()
    {
        return inputs;
    }

    public override float[] GetOutputs()
    {
        return outputs;
    }

    private float[] NormalizeSamples()
    {
        float maxValue = 0f;
        float row = 0f;
        // The output count is half the length of Range, and the result is laid out row by row with
        // that many values per input.
        int outputCount = Range.Length / 2;
        float[] result = new float[size[0] * outputCount];
        // Only 8-bit data reaches here, so maxValue is 2^8 - 1 = 255 and each byte maps into 0..1.
        maxValue = (float)System.Math.Pow(2.0, (double)bitsPerSample) - 1f;
        for (row = 0f; row < (float)size[0]; row += 1f)
        {
            for (float column = 0f; column < (float)outputCount; column += 1f)
            {
                // The float loop counters hold small whole numbers, so rounding gives the exact
                // flat index. With 3 outputs, row 2, column 1 reads byte 7, and a byte value of 51
                // becomes 0.2.
                result[(int)row * outputCount + (int)column] = (float)samples[(int)Math.Round(row * (float)outputCount + column)] / maxValue;
            }
        }
        return result;
    }
}
/// <summary>
/// DrawMove and DrawLine only move the current point without emitting anything. DrawCurve flattens
/// from the current point and then moves it to the curve's end, and all output goes through
/// DrawQuad.
/// </summary>
internal abstract class BezierFlattener : GeometrySink
{
    private double toleranceSquared;

    protected internal BezierFlattener(double tolerance)
        : base()
    {
        // Squared once so the error test in FlattenCurve needs no square root; a tolerance of 0.5
        // gives 0.25.
        toleranceSquared = tolerance * tolerance;
    }

    public override void DrawLine(double x, double y)
    {
        currentX = x;
        currentY = y;
    }

    public override void DrawMove(double x, double y)
    {
        currentX = x;
        currentY = y;
    }

    public override void DrawCurve(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        FlattenCurve(new System.Drawing.PointF((float)currentX, (float)currentY), new System.Drawing.PointF((float)x1, (float)y1), new System.Drawing.PointF((float)x2, (float)y2), new System.Drawing.PointF((float)x3, (float)y3));
        currentX = x3;
        currentY = y3;
    }

    public override void CloseFigure()
    {
        // Closing a figure resets the current point to the origin, not to the figure's start, so a
        // curve drawn next without a move starts at (0, 0).
        currentX = 0.0;
        currentY = 0.0;
    }

    /// <summary>
    /// Intersects the line through p1 and p2 with the line through p4 and p3. For example, p1
    /// (0,0), p2 (1,1), p4 (2,0) and p3 (1,1) give slopes 1 and -1, and x = 2 / 2 = 1, y = 1.
    /// </summary>
    public static System.Drawing.PointF Intersect(System.Drawing.PointF p1, System.Drawing.PointF p2, System.Drawing.PointF p3, System.Drawing.PointF p4)
    {
        float dx1 = p2.X - p1.X;
        float dx2 = p3.X - p4.X;
        if (dx1 == 0f && dx2 == 0f)
        {
            return BezierFlattener.Midpoint(p2, p3);
        }
        // The slopes are computed before the vertical checks; float division by zero yields
        // infinity rather than throwing, and a slope from a zero run is never used below.
        float slope1 = (p2.Y - p1.Y) / dx1;
        float slope2 = (p3.Y - p4.Y) / dx2;
        if (dx1 == 0f)
        {
            // When the first line is vertical, the second line is evaluated at that x; the next
            // branch does the reverse.
            return new System.Drawing.PointF(p1.X, slope2 * (p1.X - p4.X) + p4.Y);
        }
        if (dx2 == 0f)
        {
            return new System.Drawing.PointF(p4.X, slope1 * (p4.X - p1.X) + p1.Y);
        }
        if (slope1 == slope2)
        {
            return BezierFlattener.Midpoint(p2, p3);
        }
        float x = (-slope2 * p4.X + p4.Y + slope1 * p1.X - p1.Y) / (slope1 - slope2);
        float y = slope1 * (x - p1.X) + p1.Y;
        return new System.Drawing.PointF(x, y);
    }

    public static System.Drawing.PointF Midpoint(System.Drawing.PointF p1, System.Drawing.PointF p2)
    {
        return new System.Drawing.PointF((p1.X + p2.X) / 2f, (p1.Y + p2.Y) / 2f);
    }

    public virtual void FlattenCurve(System.Drawing.PointF start, System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end)
    {
        // When both tangent lines are vertical or parallel, Intersect returns the midpoint of the
        // two control points as the apex.
        System.Drawing.PointF apex = BezierFlattener.Intersect(start, control1, control2, end);
        // This is the gap between the midpoint of the quadratic (start, apex, end) at t = 0.5,
        // which is (P0 + 2A + P3)/4, and the cubic's midpoint, (P0 + 3P1 + 3P2 + P3)/8. Both are
        // scaled to eighths and subtracted.
        double errorX = (start.X + end.X + apex.X * 4f - (control1.X + control2.X) * 3f) * 0.125;
        double errorY = (start.Y + end.Y + apex.Y * 4f - (control1.Y + control2.Y) * 3f) * 0.125;
        // The squared gap is compared with the squared tolerance, matching the squaring done in
        // the constructor.
        if (errorX * errorX + errorY * errorY > toleranceSquared)
        {
            // Splits the cubic at t = 0.5 by repeated midpoints; p0123 is the point on the curve
            // shared by both halves, and the first half is flattened first so segments come out in
            // path order.
            System.Drawing.PointF p01 = BezierFlattener.Midpoint(start, control1);
            System.Drawing.PointF p12 = BezierFlattener.Midpoint(control1, control2);
            System.Drawing.PointF p23 = BezierFlattener.Midpoint(control2, end);
            System.Drawing.PointF p012 = BezierFlattener.Midpoint(p01, p12);
            System.Drawing.PointF p123 = BezierFlattener.Midpoint(p12, p23);
            System.Drawing.PointF p0123 = BezierFlattener.Midpoint(p012, p123);
            FlattenCurve(start, p01, p012, p0123);
            FlattenCurve(p0123, p123, p23, end);
            return;
        }
        // Close enough: emits one quadratic with the apex as control point and the cubic's end as
        // endpoint.
        DrawQuad(apex.X, apex.Y, end.X, end.Y);
    }

    /// <summary>
    /// Drives lines and curves through an ExtentNode built with 0.5, making each call through the
    /// IPathDrawingTarget interface; args is not read.
    /// </summary>
    public static void RunDemo(string[] args)
    {
        ExtentNode flattener = new ExtentNode(0.5);
        ((IPathDrawingTarget)flattener).DrawLine(20.0, 20.0);
        ((IPathDrawingTarget)flattener).DrawCurve(20.0, 40.0, 40.0, 60.0, 60.0, 60.0);
        ((IPathDrawingTarget)flattener).DrawLine(20.0, 20.0);
        ((IPathDrawingTarget)flattener).DrawCurve(20.0, 40.0, 60.0, 60.0, 40.0, 60.0);
        ((IPathDrawingTarget)flattener).DrawLine(183.0, 149.0);
        ((IPathDrawingTarget)flattener).DrawCurve(189.0, 291.0, 256.0, 347.0, 295.0, 244.0);
        ((IPathDrawingTarget)flattener).DrawCurve(334.0, 141.0, 286.0, 216.0, 214.0, 228.0);
        ((IPathDrawingTarget)flattener).DrawCurve(142.0, 240.0, 142.0, 256.0, 176.0, 284.0);
    }
}
