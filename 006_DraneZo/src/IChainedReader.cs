/// <summary>
/// Resolves an object of a requested type from a style source and services, and is handed the next
/// reader in the chain.
/// </summary>
internal interface IChainedReader {
    object ResolveObject(IStyleSource source, System.Type type, ServiceContainer2 services, IChainedReader next);
}
