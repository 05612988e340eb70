/// <summary>
/// Models the SVG feBlend filter primitive as a DOM element exposed to script. The constructor
/// creates one animated property object per attribute, tied to this element, and each public
/// property hands out that object's current animated value on read.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("SVGFEBlendElement")]
[JsAccess(JsExposureKind.Interface)]
internal sealed class SvgFeBlendElement : DomElement, ISvgFilterPrimitiveAttributes
{
    private readonly AnimatedLengthProperty x;

    private readonly AnimatedLengthProperty y;

    private readonly AnimatedLengthProperty width;

    private readonly AnimatedLengthProperty height;

    private readonly AnimatedStringProperty result;

    private readonly AnimatedStringProperty in1;

    private readonly AnimatedStringProperty in2;

    private readonly AnimatedEnumerationProperty mode;

    internal SvgFeBlendElement(QualifiedName name, LockTarget document)
        : base(name, document)
    {
        // x and y share one table entry as their second argument, and width and height share
        // another, so each pair is set up alike.
        x = new AnimatedLengthProperty(this, StringTable.Get(-1036683645), StringTable.Get(-1036652597));
        y = new AnimatedLengthProperty(this, StringTable.Get(-1036683624), StringTable.Get(-1036652597));
        width = new AnimatedLengthProperty(this, StringTable.Get(-1036691014), StringTable.Get(-1036698403));
        height = new AnimatedLengthProperty(this, StringTable.Get(-1036689814), StringTable.Get(-1036698403));
        result = new AnimatedStringProperty(this, StringTable.Get(-1036970048));
        in1 = new AnimatedStringProperty(this, StringTable.Get(-1036696713));
        in2 = new AnimatedStringProperty(this, StringTable.Get(-1037014131));
        // mode uses the BlendModeProperty subclass, so blend-mode specific handling lives there
        // rather than in a generic enumeration property.
        mode = new BlendModeProperty(this);
    }

    public SvgAnimatedLength XPosition
    {
        // Each read calls GetValue on the stored property; no value is cached here.
        get { return x.GetValue(); }
    }

    public SvgAnimatedLength YPosition
    {
        get { return y.GetValue(); }
    }

    public SvgAnimatedLength Width
    {
        get { return width.GetValue(); }
    }

    public SvgAnimatedLength Height
    {
        get { return height.GetValue(); }
    }

    public SvgAnimatedString Result
    {
        get { return result.GetValue(); }
    }

    /// <summary>
    /// Only in1, in2 and mode carry an explicit script-facing name; the other properties are
    /// declared without one.
    /// </summary>
    [CssName("in1")]
    public SvgAnimatedString In1
    {
        get { return in1.GetValue(); }
    }

    [CssName("in2")]
    public SvgAnimatedString In2
    {
        get { return in2.GetValue(); }
    }

    [CssName("mode")]
    public SvgAnimatedEnumeration Mode
    {
        get { return mode.GetValue(); }
    }
}
