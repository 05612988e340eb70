/*
 * Exposes a polyline's points attribute as a base and an animated point list, both read from one
 * wrapper that whichever getter runs first creates lazily.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("SVGPolylineElement")]
[ApiVersion(ApiVersionKind.Version3)]
internal sealed class SvgPolylineElement : SvgElementBase, ISvgPolylineElement
{
    private SvgAnimatedPointsWrapper _svgpoints;
    public SvgPointList Points
    { 
        get
        {
            if (_svgpoints == null)
            {
                _svgpoints = new SvgAnimatedPointsWrapper(this, "points");
            }
            return _svgpoints.GetStatic().BaseVal;
        }  
    }
    public SvgPointList AnimatedPoints
    {
        get
        {
            if (_svgpoints == null)
            {
                _svgpoints = new SvgAnimatedPointsWrapper(this, "points");
            }
            // Reads AnimVal from the same wrapper that Points reads BaseVal from.
            return _svgpoints.GetStatic().AnimVal;
        }
    }
}
