using System.Runtime.CompilerServices;

/// <summary>
/// An arc defined by its centre, radius and start and end angles in degrees.
/// </summary>
internal sealed class ArcSegment2 : ColorSpaceBase {
	private float originX;

	private float originY;

	private float radius;

	private float startAngle;

	private float endAngle;

	public ArcSegment2(float x, float y, float rd, float sa, float ea) {
		originX = x;
		originY = y;
		radius = rd;
		startAngle = sa;
		endAngle = ea;
	}

	[SpecialName]
	public override float[] GetWhitePoint() {
		float x = (float)((double)originX + (double)radius * PageGeometry.GetCosineDegrees(startAngle));
		float y = (float)((double)originY + (double)radius * PageGeometry.GetSineDegrees(startAngle));
		return new float[2] { x, y };
	}

	[SpecialName]
	public override float[] GetBlackPoint() {
		float x = originX + radius * (float)PageGeometry.GetCosineDegrees(endAngle);
		float y = originY + radius * (float)PageGeometry.GetSineDegrees(endAngle);
		return new float[2] { x, y };
	}

	public float GetRadius() {
		return radius;
	}

	public void SetRadius(float value) {
		radius = value;
	}

	public float GetStartAngle() {
		return startAngle;
	}

	public void SetStartAngle(float value) {
		startAngle = value;
	}

	public float GetEndAngle() {
		return endAngle;
	}

	public void SetEndAngle(float value) {
		endAngle = value;
	}

	/// <summary>
	/// The stored state from the base class is copied along with the geometry.
	/// </summary>
	public override object Clone() {
		ArcSegment2 copy = new ArcSegment2(originX, originY, radius, startAngle, endAngle);
		copy.SetStore(base.GetStore());
		return copy;
	}

	public float GetOriginX() {
		return originX;
	}

	public void SetOriginX(float value) {
		originX = value;
	}

	public float GetOriginY() {
		return originY;
	}

	public void SetOriginY(float value) {
		originY = value;
	}
}
