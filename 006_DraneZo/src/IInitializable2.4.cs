/// <summary>
/// Contract with a single parameterless Initialize step.
/// </summary>
internal interface IInitializable2
{
	void Initialize();
}
