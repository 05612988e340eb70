/// <summary>
/// A single parameterless Execute call with no result.
/// </summary>
internal interface IEmptyAction
{
	void Execute();
}
