/// <summary>
/// Resolves a named resource in a session to a string paired with a string list.
/// </summary>
internal interface IResourceResolver2
{
    System.Tuple<string, IStringList> ResolveResource(string name, DocumentSession2 session);
    bool CanResolve(IStringList list, ValueContext context);
}
