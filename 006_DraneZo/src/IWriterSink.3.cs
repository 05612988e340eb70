/// <summary>
/// Sink that accepts text one string at a time.
/// </summary>
internal interface IWriterSink
{
	void Write(string text);
}
