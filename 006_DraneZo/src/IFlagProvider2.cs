/// <summary>
/// A single parameterless query that returns whether a flag is set.
/// </summary>
internal interface IFlagProvider2
{
	bool HasFlag();
}
