/// <summary>
/// Sink that can be flushed and reset.
/// </summary>
internal interface IRenderSink
{
	void Flush();

	void Reset();
}
