/// <summary>
/// Vector value with row and column offset and value lookup, scaling, magnitude and formatting.
/// </summary>
internal interface IVectorValue
{
	float GetOffset(int row, int column);

	string Format();

	IVectorValue Scale(float factor);

	float GetValue(int row, int column);

	float GetMagnitude();
}
