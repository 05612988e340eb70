/// <summary>
/// Represents the SVG lighting element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("SVGFESpotLightElement")]
[ComVisible(CompatibilityLevel.Full)]
internal sealed class SvgFeSpotLightElement : IResource
{
    #region Fields

    /// <summary>
    /// All eight wrappers are readonly and built only in the constructor, so each property below
    /// always reads through the same wrapper instance.
    /// </summary>
    private readonly aadw _x;
    private readonly aadw _y;
    private readonly aadw _z;
    private readonly aadw _pointsAtx;
    private readonly aadw _pointsAty;
    private readonly aadw _pointsAtz;
    private readonly aadw _specularExponent;
    private readonly aadw _limitingConeAngle;

    #endregion
    #region ctor

    /// <summary>
    /// Creates a new SVG lighting element.
    /// </summary>
    internal SvgFeSpotLightElement(ElementContext2 context, Document3 owner)
        : base(context, owner)
    {
        // Each wrapper gets this element and one string-table entry. The six coordinate wrappers
        // each take a distinct entry.
        _x = new aadw(this, StringTable.bjbg(391542985));
        _y = new aadw(this, StringTable.bjbg(391542994));
        _z = new aadw(this, StringTable.bjbg(391389724));
        _pointsAtx = new aadw(this, StringTable.bjbg(391342217));
        _pointsAty = new aadw(this, StringTable.bjbg(391342233));
        _pointsAtz = new aadw(this, StringTable.bjbg(391342249));
        // Only specularExponent and limitingConeAngle get a second table entry; the six coordinate
        // wrappers are built with one.
        _specularExponent = new aadw(this, StringTable.bjbg(391342182), StringTable.bjbg(391536520));
        _limitingConeAngle = new aadw(this, StringTable.bjbg(391342265), StringTable.bjbg(391554143));
    }

    #endregion
    #region Properties

    /// <summary>
    /// Gets the animated point X for the filter-primitive light source.
    /// </summary>
    [DomName("x")]
    public hvm X => _x.__n66356803ee0d0a5c0679969a();

    /// <summary>
    /// Gets the animated point Y for the filter-primitive light source.
    /// </summary>
    [DomName("y")]
    public hvm Y => _y.__n66356803ee0d0a5c0679969a();


    /// <summary>
    /// Gets the animated point Z for the filter-primitive light source.
    /// </summary>
    [DomName("z")]
    public hvm Z => _z.__n66356803ee0d0a5c0679969a();

    /// <summary>
    /// Gets the animated point X where the cone of light points at within the filter primitive subregion.
    /// </summary>
    [DomName("pointsAtX")]
    public hvm PointsAtX => _pointsAtx.__n66356803ee0d0a5c0679969a();

    /// <summary>
    /// Gets the animated point Y where the cone of light points at within the filter primitive subregion.
    /// </summary>
    [DomName("pointsAtY")]
    public hvm PointsAtY => _pointsAty.__n66356803ee0d0a5c0679969a();

    /// <summary>
    /// Gets the animated point Z where the cone of light points at within the filter primitive subregion.
    /// </summary>
    [DomName("pointsAtZ")]
    public hvm PointsAtZ => _pointsAtz.__n66356803ee0d0a5c0679969a();

    /// <summary>
    /// Gets the animated number indicating how focused the light is on a single spot. 
    /// </summary>
    [DomName("specularExponent")]
    public hvm SpecularExponent => _specularExponent.__n66356803ee0d0a5c0679969a();

    /// <summary>
    /// Gets the animated limiting cone angle.
    /// </summary>
    [DomName("limitingConeAngle")]
    public hvm LimitingConeAngle => _limitingConeAngle.__n66356803ee0d0a5c0679969a();


    #endregion
}
