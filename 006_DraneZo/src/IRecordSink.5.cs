/// <summary>
/// Exposes only a Flush call.
/// </summary>
internal interface IRecordSink
{
	void Flush();
}
