/// <summary>
/// Contract with a single parameterless IsActive check that returns a bool.
/// </summary>
internal interface IActivatable
{
	bool IsActive();
}
