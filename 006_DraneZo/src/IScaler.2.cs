/// <summary>
/// Maps one float to another through a single Scale call.
/// </summary>
internal interface IScaler
{
	float Scale(float value);
}
