/*
 * Exposes the azimuth and elevation numbers of an SVGFEDistantLightElement DOM node. Each is held
 * in a FloatTransition created with this element and a decoded attribute name, and read back
 * through GetTypedValue.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("SVGFEDistantLightElement")]
[Scope(ElementKind.Class)]
internal sealed class DistantLightElement : SvgElement
{
    private readonly FloatTransition m_azimuth;
    private readonly FloatTransition m_elevation;

    internal DistantLightElement(QualifiedName name,
        DomDocument ownerDocument)
        : base(name, ownerDocument)
    {
        m_azimuth = new FloatTransition(this, StringDecoder2.GetString(1580680438));
        m_elevation = new FloatTransition(this, StringDecoder2.GetString(1580633930));
    }

    [Tag("azimuth")]
    public AnimatedNumber Azimuth
    {
        get
        {
            // Each read asks the transition for its typed value; this class stores no copy.
            return m_azimuth.GetTypedValue();
        }
    }

    [Tag("elevation")]
    public AnimatedNumber Elevation
    {
        get
        {
            return m_elevation.GetTypedValue();
        }
    }
}
