/// <summary>
/// Resolves a string key under a CreationContext to a string paired with an IStringList, and
/// validates such lists against IDocumentOptions.
/// </summary>
internal interface IKeyResolver {
System.Tuple<string, IStringList> ResolveKey(string p0, CreationContext p1);
bool Validate(IStringList p0, IDocumentOptions p1);
}
