/// <summary>
/// Exposes a scriptable DOM element whose eight length-typed attributes are all created eagerly
/// when the element is built. The constructor binds each LengthAttribute to this element with
/// strings resolved from StringTable5. Each public property then hands out that attribute's
/// animated view. No property allocates anything, and no call order is required after construction.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGFESpotLightElement")]
[Priority(PriorityLevel.High)]
sealed class ElementKind23 : SvgElement
{
    #region Fields

    /// <summary>
    /// Each of the eight attribute objects is built once in the constructor and kept for the
    /// element's lifetime; because the fields are readonly, the getters never replace them.
    /// </summary>
    private readonly LengthAttribute x;
    private readonly LengthAttribute y;
    private readonly LengthAttribute z;
    private readonly LengthAttribute pointsAtX;
    private readonly LengthAttribute pointsAtY;
    private readonly LengthAttribute pointsAtZ;
    private readonly LengthAttribute specularExponent;
    private readonly LengthAttribute limitingConeAngle;

    #endregion

    #region ctor

    internal ElementKind23(ElementContext2 context, DocumentContext document)
        : base(context, document)
    {
        // Every attribute receives this element as its first argument, so each one is tied to the
        // element that owns it.
        x = new LengthAttribute(this, StringTable5.Lookup(-844726322));
        y = new LengthAttribute(this, StringTable5.Lookup(-844726311));
        z = new LengthAttribute(this, StringTable5.Lookup(-844883794));
        pointsAtX = new LengthAttribute(this, StringTable5.Lookup(-844924991));
        pointsAtY = new LengthAttribute(this, StringTable5.Lookup(-844924975));
        pointsAtZ = new LengthAttribute(this, StringTable5.Lookup(-844924959));
        // Unlike the six position attributes above, the last two are built with a second
        // StringTable5 string as an extra constructor argument.
        specularExponent = new LengthAttribute(this, StringTable5.Lookup(-844925144), StringTable5.Lookup(-844736497));
        limitingConeAngle = new LengthAttribute(this, StringTable5.Lookup(-844924943), StringTable5.Lookup(-844717220));
    }

    #endregion

    #region Properties

    [DomName("x")]
    public AnimatedLength3 SourceX
    {
        // Each read calls AsAnimated on the stored attribute and caches nothing itself; the other
        // seven getters follow this same pattern.
        get { return x.AsAnimated(); }
    }

    [DomName("y")]
    public AnimatedLength3 SourceY
    {
        get { return y.AsAnimated(); }
    }

    [DomName("z")]
    public AnimatedLength3 SourceZ
    {
        get { return z.AsAnimated(); }
    }

    [DomName("pointsAtX")]
    public AnimatedLength3 PointsAtX
    {
        get { return pointsAtX.AsAnimated(); }
    }

    [DomName("pointsAtY")]
    public AnimatedLength3 PointsAtY
    {
        get { return pointsAtY.AsAnimated(); }
    }

    [DomName("pointsAtZ")]
    public AnimatedLength3 PointsAtZ
    {
        get { return pointsAtZ.AsAnimated(); }
    }

    [DomName("specularExponent")]
    public AnimatedLength3 SpecularExponent
    {
        get { return specularExponent.AsAnimated(); }
    }

    [DomName("limitingConeAngle")]
    public AnimatedLength3 LimitingConeAngle
    {
        get { return limitingConeAngle.AsAnimated(); }
    }

    #endregion
}
