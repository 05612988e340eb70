/// <summary>
/// Adds a local name to a stream provider.
/// </summary>
internal interface INamedNode : IStreamProvider2
{
	string GetLocalName();
}
