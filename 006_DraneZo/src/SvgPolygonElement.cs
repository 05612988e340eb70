/// <summary>
/// Exposes the polygon's point list as a base value and an animated value. Both getters create one
/// shared TransformFactory2 on first use, so either getter may be called first.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("SVGPolygonElement")]
[Scope(ElementKind.Svg)]
internal sealed class SvgPolygonElement : SvgPathElement2, IPointListHolder
{
private TransformFactory2 _points;
public PathList Points
{
get
{
if (_points == null)
{
_points = new TransformFactory2(this, StringDecoder2.GetString(1580343891));
}
return _points.GetTypedValue().BaseVal;
}
}
public PathList AnimatedPoints
{
get
{
if (_points == null)
{
_points = new TransformFactory2(this, StringDecoder2.GetString(1580343891));
}
return _points.GetTypedValue().AnimVal;
}
}
}
