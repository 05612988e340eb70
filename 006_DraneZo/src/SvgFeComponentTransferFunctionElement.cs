/*
 * A script-visible DOM element for SVG component transfer functions that exposes the function's
 * parameters as read-only properties. The constructor creates one attribute object per parameter,
 * each bound to this element and, except for type, to a name looked up in StringTable5. Each
 * getter returns its attribute object's current value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGComponentTransferFunctionElement")]
[Priority(PriorityLevel.Standard)]
internal class SvgFeComponentTransferFunctionElement : SvgElement
{
    private readonly TokenCodeTable type;
    private readonly TableAttribute tableValues;
    private readonly LengthAttribute slope;
    private readonly LengthAttribute intercept;
    private readonly LengthAttribute amplitude;
    private readonly LengthAttribute exponent;
    private readonly LengthAttribute offset;

    internal SvgFeComponentTransferFunctionElement(ElementContext2 context, DocumentContext document)
        : base(context, document)
    {
        // type uses a TokenCodeTable bound only to the element, with no looked-up name.
        this.type = new TokenCodeTable(this);
        this.tableValues = new TableAttribute(this, StringTable5.Lookup(-844926995));
        // slope, amplitude and exponent get a second looked-up string, the same one for all three,
        // while intercept and offset get only a name.
        this.slope = new LengthAttribute(this, StringTable5.Lookup(-844926981), StringTable5.Lookup(-844736497));
        this.intercept = new LengthAttribute(this, StringTable5.Lookup(-844927089));
        this.amplitude = new LengthAttribute(this, StringTable5.Lookup(-844927073), StringTable5.Lookup(-844736497));
        this.exponent = new LengthAttribute(this, StringTable5.Lookup(-844755348), StringTable5.Lookup(-844736497));
        this.offset = new LengthAttribute(this, StringTable5.Lookup(-845016278));
    }

    /// <summary>
    /// Each getter calls GetValue on every access; this class keeps no copy of the value.
    /// </summary>
    [DomName("type")]
    public AdjustValue Type
    {
        get { return this.type.GetValue(); }
    }

    [DomName("tableValues")]
    public NumberList TableValues
    {
        get { return this.tableValues.GetValue(); }
    }

    [DomName("slope")]
    public AnimatedLength3 Slope
    {
        get { return this.slope.GetValue(); }
    }

    [DomName("intercept")]
    public AnimatedLength3 Intercept
    {
        get { return this.intercept.GetValue(); }
    }

    [DomName("amplitude")]
    public AnimatedLength3 Amplitude
    {
        get { return this.amplitude.GetValue(); }
    }

    [DomName("exponent")]
    public AnimatedLength3 Exponent
    {
        get { return this.exponent.GetValue(); }
    }

    [DomName("offset")]
    public AnimatedLength3 Offset
    {
        get { return this.offset.GetValue(); }
    }
}
