/// <summary>
/// Declares a single parameterless Commit operation.
/// </summary>
internal interface ICommitHandler
{
	void Commit();
}
