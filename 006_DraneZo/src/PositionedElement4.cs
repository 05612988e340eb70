using System.Text;

/// <summary>
/// Exposes the x, y, dx, dy and rotate attributes. Each wrapper is created on first read and then
/// reused.
/// </summary>
[System.Runtime.InteropServices.ComVisibleAttribute(true)]
[ScriptableAttribute()]
[TagAttribute("SVGTextPositioningElement")]
[ScopeAttribute(ElementKind.emj)]
class PositionedElement4 : SvgTextContentElement{

    /// <summary>
    /// These fields stay null until their property is first read.
    /// </summary>
    private PairCreator xValues;
    private PairCreator yValues;
    private PairCreator dxValues;
    private PairCreator dyValues;
    private StateBuilder rotateValues;

    /// <summary>
    /// Gets the <see cref="AnimatedLengthList"/> that corresponds to the <c>x</c> attribute on the given element.
    /// </summary>
    [TagAttribute("x")]
    public AnimatedLengthList X {
        // Creates the wrapper on first access, bound to this element and the attribute name; later
        // reads reuse it.
        get {if (xValues == null) xValues = new PairCreator(this, StringDecoder2.GetString(1580719855)); return xValues.__ncb307a60288bfc4318d72642(); }
    }

    /// <summary>
    /// Gets the <see cref="AnimatedLengthList"/> that corresponds to the <c>y</c> attribute on the given element.
    /// </summary>
    [TagAttribute("y")]
    public AnimatedLengthList Y {
        get {if (yValues == null) yValues = new PairCreator(this, StringDecoder2.GetString(1580719866)); return yValues.__ncb307a60288bfc4318d72642(); }
    }

    /// <summary>
    /// Gets the <see cref="AnimatedLengthList"/> that corresponds to the <c>dx</c> attribute on the given element.
    /// </summary>
    [TagAttribute("dx")]
    public AnimatedLengthList Dx {
        get {if (dxValues == null) dxValues = new PairCreator(this, StringDecoder2.GetString(1580455652)); return dxValues.__ncb307a60288bfc4318d72642(); }
    }

    /// <summary>
    /// Gets the <see cref="AnimatedLengthList"/> that corresponds to the <c>dy</c> attribute on the given element.
    /// </summary>
    [TagAttribute("dy")]
    public AnimatedLengthList Dy {
        get {if (dyValues == null) dyValues = new PairCreator(this, StringDecoder2.GetString(1580455679)); return dyValues.__ncb307a60288bfc4318d72642(); }
    }

    /// <summary>
    /// Gets the <see cref="AnimatedNumberList3"/> that corresponds to the <c>rotate</c> attribute on the given element.
    /// </summary>
    [TagAttribute("rotate")]
    public AnimatedNumberList3 Rotate {
        // Rotate uses a StateBuilder and yields a number list rather than a length list.
        get {if (rotateValues == null) rotateValues = new StateBuilder(this, StringDecoder2.GetString(1580455751)); return rotateValues.__ncb307a60288bfc4318d72642(); }
    }
}
