/// <summary>
/// Maps one float to another through Convert.
/// </summary>
internal interface IScaleConverter2
{
	float Convert(float value);
}
