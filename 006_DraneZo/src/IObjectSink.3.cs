/// <summary>
/// Accepts objects pushed one at a time through Push.
/// </summary>
internal interface IObjectSink
{
	void Push(object item);
}
