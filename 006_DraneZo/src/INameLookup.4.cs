/// <summary>
/// Resolves a name to an IAsyncRenderer through a single Lookup method.
/// </summary>
internal interface INameLookup
{
    IAsyncRenderer Lookup(string name);
}
