/// <summary>
/// Script-visible drop shadow filter primitive that holds each attribute as an animated wrapper
/// created in the constructor and bound to this element. Each property returns the wrapper's
/// current typed value, so reads and writes go through the same object. The standard deviation is a
/// single number-optional-number attribute split into X and Y items, and SetStdDeviation writes
/// both base values together.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGFEDropShadowElement")]
[Scope(ElementKind.After)]
internal sealed class DropShadowFilterElement : SvgElement, ISvgFilterPrimitive
{
    private readonly AnimatedLength x; /* X */
    private readonly AnimatedLength y; /* Y */
    private readonly AnimatedLength width; /* Width */
    private readonly AnimatedLength height; /* Height */
    private readonly AnimatedStringValue result; /* Result */
    private readonly AnimatedStringValue input; /* Input */
    private readonly FloatTransition dx; /* DX */
    private readonly FloatTransition dy; /* DY */
    private readonly NumberOptionalPair stdDeviation; /* StdDeviation */

    internal DropShadowFilterElement(QualifiedName ns, DomDocument d) : base(ns, d)
    {
        // x and y share the same second argument, and so do width and height. dx, dy and
        // stdDeviation share another. result and input take only an attribute name.
        x = new AnimatedLength(this, StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580681014));
        y = new AnimatedLength(this, StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580681014));
        width = new AnimatedLength(this, StringDecoder2.GetString(1580724628), StringDecoder2.GetString(1580700873));
        height = new AnimatedLength(this, StringDecoder2.GetString(1580725828), StringDecoder2.GetString(1580700873));
        result = new AnimatedStringValue(this, StringDecoder2.GetString(1580435231));
        input = new AnimatedStringValue(this, StringDecoder2.GetString(1580723035));
        dx = new FloatTransition(this, StringDecoder2.GetString(1580455652), StringDecoder2.GetString(1580708995));
        dy = new FloatTransition(this, StringDecoder2.GetString(1580455679), StringDecoder2.GetString(1580708995));
        stdDeviation = new NumberOptionalPair(this, StringDecoder2.GetString(1580708995));
    }

    /// <summary>
    /// Each getter returns the wrapper's typed value on every access rather than caching it.
    /// </summary>
    public LengthBinder XPosition => x.GetTypedValue();

    public LengthBinder YPosition => y.GetTypedValue();

    public LengthBinder Width => width.GetTypedValue();

    public LengthBinder Height => height.GetTypedValue();

    public SvgAnimatedString Result => result.GetTypedValue();

    [Tag("in1")]
    public SvgAnimatedString In1 => input.GetTypedValue();

    [Tag("dx")]
    public AnimatedNumber Dx => dx.GetTypedValue();

    [Tag("dy")]
    public AnimatedNumber Dy => dy.GetTypedValue();

    [Tag("stdDeviationX")]
    public AnimatedNumber StdDeviationX => stdDeviation.FirstItem();

    [Tag("stdDeviationY")]
    public AnimatedNumber StdDeviationY => stdDeviation.SecondItem();

    [Tag("setStdDeviation")]
    public void SetStdDeviation(float stdDeviationX, float stdDeviationY)
    {
        // X is written first, then Y. Each is a separate base-value write on the shared pair.
        stdDeviation.FirstItem().BaseVal = stdDeviationX;
        stdDeviation.SecondItem().BaseVal = stdDeviationY;
    }
}
