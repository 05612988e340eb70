/// <summary>
/// Passes an ISubscriber2 to a single Apply call with no result.
/// </summary>
internal interface IPageVisitor
{
	void Apply(ISubscriber2 subscriber);
}
