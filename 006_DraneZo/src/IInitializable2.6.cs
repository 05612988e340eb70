/// <summary>
/// One-step initialization contract with a parameterless Initialize call.
/// </summary>
interface IInitializable2
{
	void Initialize();
}
