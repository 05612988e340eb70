using System.Runtime.InteropServices;

/// <summary>Represents a SVG Gaussian blur element.</summary>
[ComVisible(true)]
[Scriptable]
[Tag("SVGFEGaussianBlurElement")]
[Scope(ElementKind.Svg)]
internal sealed class FeGaussianBlurElement : SvgElement, ISvgFilterPrimitive
{
    private readonly AnimatedLength x;
    private readonly AnimatedLength y;
    private readonly AnimatedLength width;
    private readonly AnimatedLength height;
    private readonly AnimatedStringValue result;
    private readonly AnimatedStringValue in1;
    private readonly NumberOptionalPair stdDeviation;

    internal FeGaussianBlurElement(QualifiedName name, DomDocument owner)
      : base(name, owner)
    {
        // x and y share one second argument and width and height share another, so each pair gets
        // the same default.
        this.x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        this.y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        this.width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        this.height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        this.result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        this.in1 = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
        // Both standard deviation components live in one pair object; the X and Y properties read
        // its first and second halves.
        this.stdDeviation = new NumberOptionalPair(this);
    }

    /// <summary>
    /// Gets the x value for the effect filter region, as per in a filter effect.
    /// Will always return a relative value.
    /// </summary>
    public LengthBinder X => this.x.GetTypedValue();

    /// <summary>
    /// Gets the y value for the effect filter region, as per in a filter effect.
    /// Will always return a relative value.
    /// </summary>
    public LengthBinder Y => this.y.GetTypedValue();

    /// <summary>
    /// Gets the width value for the effect filter region, as per in a filter effect.
    /// Will always return a relative value.
    /// </summary>
    public LengthBinder Width => this.width.GetTypedValue();

    /// <summary>
    /// Gets the height value for the effect filter region, as per in a filter effect.
    /// Will always return a relative value.
    /// </summary>
    public LengthBinder Height => this.height.GetTypedValue();

    /// <summary>
    /// Gets the result value for the current effect filter primitive, as per in a filter effect.
    /// </summary>
    public SvgAnimatedString Result => this.result.GetTypedValue();

    /// <summary>
    /// Gets the input value for the current effect filter primitive, as per in a filter effect.
    /// </summary>
    [Tag("in1")]
    public SvgAnimatedString In1 => this.in1.GetTypedValue();

    /// <summary>Gets the StdDeviationX number value.</summary>
    [Tag("stdDeviationX")]
    public AnimatedNumber StdDeviationX => this.stdDeviation.GetFirst();

    /// <summary>Gets the StdDeviationY number value.</summary>
    [Tag("stdDeviationY")]
    public AnimatedNumber StdDeviationY => this.stdDeviation.GetSecond();

    /// <summary>Sets the StdDeviation to the stipulated point.</summary>
    [Tag("setStdDeviation")]
    public void SetStdDeviation(float deviationX, float deviationY)
    {
        // X is set before Y; the two writes are separate, so a reader between them can see a new X
        // with the old Y.
        this.stdDeviation.GetFirst().BaseVal = deviationX;
        this.stdDeviation.GetSecond().BaseVal = deviationY;
    }
}
