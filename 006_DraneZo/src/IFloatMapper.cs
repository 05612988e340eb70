/// <summary>
/// Maps one float value to another float.
/// </summary>
internal interface IFloatMapper
{
	float MapValue(float value);
}
