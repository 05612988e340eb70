/// <summary>
/// Rotation by an angle in degrees about a center point, which stays at the origin unless given.
/// GetTransform builds a new matrix on each call, so later changes to angle or center affect only
/// matrices built afterwards.
/// </summary>
internal sealed class RotationTransform : TransformProvider
{
	private float angle;

	private float centerX;

	private float centerY;

	public RotationTransform(float angle)
	{
		SetAngle(angle);
	}

	public RotationTransform(float angle, float centerX, float centerY)
		: this(angle)
	{
		SetCenterX(centerX);
		SetCenterY(centerY);
	}

	public float GetAngle()
	{
		return angle;
	}

	public void SetAngle(float value)
	{
		angle = value;
	}

	public float GetCenterX()
	{
		return centerX;
	}

	public void SetCenterX(float value)
	{
		centerX = value;
	}

	public float GetCenterY()
	{
		return centerY;
	}

	public void SetCenterY(float value)
	{
		centerY = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override System.Drawing.Drawing2D.Matrix GetTransform()
	{
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
		// With Matrix's default prepend order, a point is first shifted by minus the center, then
		// rotated, then shifted back, so the center stays fixed; angle 90 about (10,0) maps (20,0)
		// to (10,10).
		matrix.Translate(GetCenterX(), GetCenterY());
		matrix.Rotate(GetAngle());
		matrix.Translate(-GetCenterX(), -GetCenterY());
		return matrix;
	}
}
