/// <summary>
/// Routes an IImageInfo from a sender, either whole or for a start-and-count range.
/// </summary>
internal interface IEventRouter : ILogBase
{
	void Route(object sender, IImageInfo info);

	void RouteRange(object sender, int start, int count, IImageInfo info);
}
