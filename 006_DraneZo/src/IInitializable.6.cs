/// <summary>
/// Exposes a single parameterless Initialize call.
/// </summary>
internal interface IInitializable
{
	void Initialize();
}
