/// <summary>
/// A single parameterless Initialize hook with no result.
/// </summary>
internal interface IInitializable
{
	void Initialize();
}
