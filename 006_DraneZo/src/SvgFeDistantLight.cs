/*
 * Models an SVG distant-light filter element that exposes two numeric values, azimuth and
 * elevation, each read through its own NumberAttribute bound to this element.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[SvgElement("SVGFEDistantLightElement")]
[ElementKind(ApiLevel.Level3)]
internal sealed class SvgFeDistantLight : ElementNode
{
    private readonly NumberAttribute azimuth;

    private readonly NumberAttribute elevation;

    internal SvgFeDistantLight(ElementContext context, ElementSpec spec)
        : base(context, spec)
    {
        // Both attributes are created once at construction under names from the string table, so
        // the getters below only read their current values.
        azimuth = new NumberAttribute(this, StringTable2.GetString(734812954));
        elevation = new NumberAttribute(this, StringTable2.GetString(734892230));
    }

    [SvgElement("azimuth")]
    public NumberValue Azimuth
    {
        get
        {
            return azimuth.GetValue();
        }
    }

    [SvgElement("elevation")]
    public NumberValue Elevation
    {
        get
        {
            return elevation.GetValue();
        }
    }
}
