/// <summary>
/// Transforms a source float array into a destination array and exposes its own matrix.
/// </summary>
internal interface IFloatTransform

{
	void Transform(float[] source, float[] destination);

	float[] GetMatrix();

}
