/// <summary>
/// Exposes a single parameterless Initialize step that returns nothing.
/// </summary>
internal interface IInitializable
{
	void Initialize();
}
