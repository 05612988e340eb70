/// <summary>
/// Resolves a string key to an IResolveResult through one Lookup method.
/// </summary>
internal interface ILookup
{
	IResolveResult Lookup(string key);
}
