/// <summary>
/// Writes an object of a given Type into an event sink.
/// </summary>
internal interface IReflectionWriter
{
	void WriteObject(IEventSink sink, object value, System.Type type);
}
