/// <summary>
/// Exposes a single parameterless Commit call.
/// </summary>
internal interface ICommittable
{
	void Commit();
}
