/// <summary>
/// Applies to a diy input to yield zcx, with Apply marked azb(true), and can produce another
/// IChainable through Clone.
/// </summary>
internal interface IChainable
{
	[azb(true)]
	zcx Apply(diy input);

	IChainable Clone();
}
