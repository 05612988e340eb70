/// <summary>
/// Maps an input float array into a caller-supplied output array and exposes its own float data.
/// </summary>
internal interface IFloatTransform
{
	void Transform(float[] input, float[] output);

	float[] GetData();
}
