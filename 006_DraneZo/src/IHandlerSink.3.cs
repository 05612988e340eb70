/// <summary>
/// Receives an AccessContext through a single Handle call with no result.
/// </summary>
internal interface IHandlerSink
{
	void Handle(AccessContext resources);
}
