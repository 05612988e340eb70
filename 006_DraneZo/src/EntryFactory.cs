/// <summary>
/// Abstract factory that builds an IFontMetrics entry from a resource provider, a builder factory
/// and a session.
/// </summary>
internal abstract class EntryFactory
{
	internal abstract IFontMetrics CreateEntry(ResourceProvider3 provider, IBuilderFactory factory, DocumentSession2 session);
}
