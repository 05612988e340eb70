/// <summary>
/// Accepts content filters one at a time through its Enqueue method.
/// </summary>
internal interface IQueueHandler
{
	void Enqueue(IContentFilter filter);
}
