/// <summary>
/// Single-method sink that receives each zpp event data object.
/// </summary>
internal interface IEventSink2
{
	void OnEvent(zpp eventData);
}
