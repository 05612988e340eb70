/// <summary>
/// Maps an OpcodeEntry to a ubq value, singly or through ResolveAll.
/// </summary>
internal interface IResolverProvider {
    ubq Resolve(OpcodeEntry entry);
    ubq ResolveAll(OpcodeEntry entry);
}
