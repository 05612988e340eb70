/// <summary>
/// Receives an IPathLayout through a single Apply call.
/// </summary>
internal interface IPathConsumer
{
	void Apply(IPathLayout layout);
}
