/// <summary>
/// Handles a row visitor that the caller passes in.
/// </summary>
internal interface IEventSink2
{
	void Handle(RowVisitor visitor);
}
