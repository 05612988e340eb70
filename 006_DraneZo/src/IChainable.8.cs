/// <summary>
/// Link in a chain: evaluates an input into a new result and exposes the next link.
/// </summary>
internal interface IChainable
{
	[ReturnsNew(true)]
	zfb Evaluate(xdl input);

	IChainable GetNext();
}
