/// <summary>
/// Receives two float arrays and returns one result array.
/// </summary>
internal interface IFloatArrayPair
{
	void SetArrays(float[] first, float[] second);

	float[] GetResult();
}
