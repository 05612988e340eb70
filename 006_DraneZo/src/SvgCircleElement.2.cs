/*
 * Exposes an SVG circle's cx, cy and r attributes as DOM properties. Each property is backed by an
 * AnimatedLength2 that is created on first access and cached in its field. Every getter then
 * returns the value produced by the cached object.
 */
using System.Runtime.InteropServices;

[ComVisible(true), Scriptable, DomName("SVGCircleElement"), Priority(PriorityLevel.Level3)]
internal sealed class SvgCircleElement : ElementKind41
{
	private AnimatedLength2 centerX;
	private AnimatedLength2 centerY;
	private AnimatedLength2 radius;
	[DomName("cx")]
	public LengthValue4 CenterX
	{
		get
		{
			// Later reads reuse the cached object instead of creating a new one.
			if (this.centerX == null)
			{
				this.centerX = new AnimatedLength2(this, StringTable5.Lookup(-844957284), StringTable5.Lookup(-844755877), ResourceDictionary.XF);
			}
			return this.centerX.__n239081240f4a52041fe794af();
		}
	}
	[DomName("cy")]
	public LengthValue4 CenterY
	{
		get
		{
			if (this.centerY == null)
			{
				this.centerY = new AnimatedLength2(this, StringTable5.Lookup(-844683427), StringTable5.Lookup(-844755877), ResourceDictionary.XF);
			}
			return this.centerY.__n239081240f4a52041fe794af();
		}
	}
	[DomName("r")]
	public LengthValue4 Radius
	{
		get
		{
			if (this.radius == null)
			{
				// Unlike cx and cy, the radius object is created with an extra true argument.
				this.radius = new AnimatedLength2(this, StringTable5.Lookup(-844728657), StringTable5.Lookup(-844755877), true, ResourceDictionary.XF);
			}
			return this.radius.__n239081240f4a52041fe794af();
		}
	}
}
