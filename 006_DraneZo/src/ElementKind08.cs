/// <summary>
/// Represents class corresponding to the <c>feDistantLight</c> element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[DomNameAttribute("SVGFEDistantLightElement")]
[PriorityAttribute((PriorityLevel)3)]
internal sealed class ElementKind08 : SvgElement
{
    private readonly LengthAttribute azimuthAttribute;
    private readonly LengthAttribute elevationAttribute;

    /// <summary>
    /// Both attributes are created once here and are readonly, so every Azimuth and Elevation read
    /// goes through the same LengthAttribute.
    /// </summary>
    internal ElementKind08(ElementContext2 context, DocumentContext document)
        :
        base(context, document)
    {
        this.azimuthAttribute = new LengthAttribute(this,
            StringTable5.Lookup(-844703407));
        this.elevationAttribute = new LengthAttribute(this,
            StringTable5.Lookup(-844685019));
    }

    /// <summary>
    /// Gets the animated value of the <c>azimuth</c> attribute.
    /// </summary>
    [DomNameAttribute("azimuth")]
    public rth Azimuth
    {
        get
        {
            return this.azimuthAttribute.__n239081240f4a52041fe794af();
        }
    }

    /// <summary>
    /// Gets the animated value of the <c>elevation</c> attribute.
    /// </summary>
    [DomNameAttribute("elevation")]
    public rth Elevation
    {
        get
        {
            return this.elevationAttribute.__n239081240f4a52041fe794af();
        }
    }
}
