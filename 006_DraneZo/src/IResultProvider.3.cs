/// <summary>
/// Contract with a single parameterless getter that returns a myl result.
/// </summary>
internal interface IResultProvider
{
	myl GetResult();
}
