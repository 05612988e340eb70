/*
 * Exposes an SVG polyline's points attribute as a base point list and an animated point list,
 * creating the shared attribute wrapper on first access from either property.
 */
using System.Runtime.InteropServices;

[ComVisibleAttribute(true)]
[ScriptableAttribute]
[TagAttribute("SVGPolylineElement")]
[ScopeAttribute(ElementKind.Shape)]
internal sealed class PolylineElement : SvgPathElement2, IPointListHolder
{
	private TransformFactory2 pointsAttribute;

	public PathList Points
	{
		get
		{
			if (pointsAttribute == null)
			{
				pointsAttribute = new TransformFactory2(this, StringDecoder2.GetString(1580343891));
			}
			return pointsAttribute.GetTypedValue().BaseVal;
		}
	}

	public PathList AnimatedPoints
	{
		get
		{
			if (pointsAttribute == null)
			{
				pointsAttribute = new TransformFactory2(this, StringDecoder2.GetString(1580343891));
			}
			return pointsAttribute.GetTypedValue().AnimVal;
		}
	}
}
