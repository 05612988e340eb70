/// <summary>
/// Declares a color transform and identity test, two float helpers, and scale and shear getters.
/// </summary>
internal interface IVectorOps3
{
	void Transform(float[] color, ls colorSpace);

	bool IsIdentity(float[] color);

	float Multiply(float min, float max);

	float Abs(float range);

	float GetScaleX();

	float GetScaleY();

	float GetShearX();

	float GetShearY();
}
